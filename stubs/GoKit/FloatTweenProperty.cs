// Stand-in for GoKit (prime31): tweens a named float property of the target, linearly.
using System.Reflection;

public sealed class FloatTweenProperty : AbstractTweenProperty
{
    private readonly string _propertyName;
    private readonly float _endValue;
    private readonly bool _isRelative;
    private PropertyInfo _property;
    private float _startValue;
    private float _targetValue;

    public FloatTweenProperty(string propertyName, float endValue, bool isRelative = false)
    {
        _propertyName = propertyName;
        _endValue = endValue;
        _isRelative = isRelative;
    }

    internal override void prepare(object target)
    {
        _property = target.GetType().GetProperty(_propertyName);
        _startValue = (float)_property.GetValue(target);
        _targetValue = _isRelative ? _startValue + _endValue : _endValue;
    }

    internal override void tick(object target, float t)
    {
        _property.SetValue(target, _startValue + (_targetValue - _startValue) * t);
    }
}
