// Stand-in for NGUI (Tasharen Entertainment): exponential spring damping, independent of the frame rate.
using System;
using UnityEngine;

public static class NGUIMath
{
    // Moves from towards to; the remaining gap shrinks by exp(-strength * deltaTime).
    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        float step = 1f - MathF.Exp(-strength * deltaTime);
        return from + (to - from) * step;
    }

    // velocity is the distance still to travel: it shrinks by exp(-strength * deltaTime) and the part
    // taken off is returned as this frame's offset (the offsets of all frames add up to the start velocity).
    public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        float keep = MathF.Exp(-strength * deltaTime);
        Vector3 offset = velocity * (1f - keep);
        velocity = velocity * keep;
        return offset;
    }
}
