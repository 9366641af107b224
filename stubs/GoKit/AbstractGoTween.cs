// Stand-in for GoKit (prime31): a small working tween runner, only what SoundHandler uses.
public abstract class AbstractGoTween
{
    public object target { get; protected set; }

    // Advances the tween by deltaTime; true once it has finished (Go then drops it).
    internal abstract bool update(float deltaTime);
}
