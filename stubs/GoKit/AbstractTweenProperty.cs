// Stand-in for GoKit (prime31): a tweened value of a target.
public abstract class AbstractTweenProperty
{
    // Called when the tween starts: reads the start value.
    internal abstract void prepare(object target);

    // Sets the value for the tween's progress t (0..1).
    internal abstract void tick(object target, float t);
}
