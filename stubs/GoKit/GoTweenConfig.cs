// Stand-in for GoKit (prime31): the settings of a tween.
using System;
using System.Collections.Generic;

public class GoTweenConfig
{
    /// <summary>
    /// No ease, delay or loop type here, unlike GoKit's config.
    /// </summary>
    public int iterations = 1;
    public List<AbstractTweenProperty> tweenProperties = new List<AbstractTweenProperty>();
    public Action<AbstractGoTween> onCompleteHandler;

    public GoTweenConfig setIterations(int iterations)
    {
        this.iterations = iterations;
        return this;
    }

    public GoTweenConfig addTweenProperty(AbstractTweenProperty tweenProp)
    {
        tweenProperties.Add(tweenProp);
        return this;
    }

    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
    {
        onCompleteHandler = onComplete;
        return this;
    }
}
