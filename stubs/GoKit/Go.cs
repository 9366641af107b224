// Stand-in for GoKit's Go (prime31): the tween runner object, made on first use and kept across level loads.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
    private static Go _instance;
    private readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

    public static Go instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("GoKit").AddComponent<Go>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public static void addTween(AbstractGoTween tween)
    {
        instance._tweens.Add(tween);
    }

    public static bool removeTween(AbstractGoTween tween)
    {
        return instance._tweens.Remove(tween);
    }

    public static void killAllTweensWithTarget(object target)
    {
        instance._tweens.RemoveAll(tween => tween.target == target);
    }

    private void Update()
    {
        // A copy: callbacks may add or remove tweens.
        foreach (AbstractGoTween tween in _tweens.ToArray())
        {
            if (_tweens.Contains(tween) && tween.update(Time.deltaTime))
            {
                _tweens.Remove(tween);
            }
        }
    }
}
