// Stand-in for GoKit (prime31): runs its config's properties from their start values to their end values over
// duration, iterations times, then calls the onComplete callbacks.
using System;

public class GoTween : AbstractGoTween
{
    private readonly float _duration;
    private readonly GoTweenConfig _config;
    private readonly Action<AbstractGoTween> _onComplete;
    private bool _started;
    private float _elapsed;
    private int _iteration;

    public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
    {
        this.target = target;
        _duration = duration;
        _config = config;
        _onComplete = onComplete;
    }

    internal override bool update(float deltaTime)
    {
        if (!_started)
        {
            _started = true;
            foreach (AbstractTweenProperty property in _config.tweenProperties)
            {
                property.prepare(target);
            }
        }
        _elapsed += deltaTime;
        float t = _duration > 0f ? Math.Min(_elapsed / _duration, 1f) : 1f;
        foreach (AbstractTweenProperty property in _config.tweenProperties)
        {
            property.tick(target, t);
        }
        if (t < 1f)
        {
            return false;
        }
        // An iterations value of -1 ends after one run here, though GoKit loops forever on it;
        // each further run restarts from the start values.
        if (++_iteration < _config.iterations)
        {
            _elapsed = 0f;
            return false;
        }
        _config.onCompleteHandler?.Invoke(this);
        _onComplete?.Invoke(this);
        return true;
    }
}
