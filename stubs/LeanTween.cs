// Stand-in for LeanTween, the engine's tween library (no registry serves it): delayed calls, and
// scale and local-y tweens with loops, ping-pong and easing, timed over the engine's frames by a
// hidden object, as the library does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Only two ease types exist here; the library's LeanTweenType has many more.
/// </summary>
public enum LeanTweenType { linear, easeInOutCubic }

public class LTDescr
{
    internal GameObject m_target;
    internal float m_time, m_elapsed;
    internal Action<float> m_apply;
    private Action m_onComplete;
    private int m_loops = 1, m_leg;
    private bool m_pingPong;
    private LeanTweenType m_ease;

    public LTDescr setEase(LeanTweenType ease) { m_ease = ease; return this; }
    public LTDescr setLoopCount(int loops) { m_loops = loops; return this; }
    public LTDescr setLoopPingPong() { m_pingPong = true; return this; }
    public LTDescr setOnComplete(Action onComplete) { m_onComplete = onComplete; return this; }

    // Each loop is one leg; with ping-pong every second leg runs back. True once done.
    internal bool Tick(float dt)
    {
        m_elapsed += dt;
        bool legDone = m_elapsed >= m_time;
        float t = legDone ? 1 : m_elapsed / m_time;
        if (m_pingPong && m_leg % 2 == 1)
            t = 1 - t;
        if (m_ease == LeanTweenType.easeInOutCubic)
            t = t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2;
        if (m_apply != null)
            m_apply(t);
        if (!legDone)
            return false;
        m_elapsed -= m_time;
        if (++m_leg < m_loops)
            return false;
        if (m_onComplete != null)
            m_onComplete();
        return true;
    }
}

public static class LeanTween
{
    private static List<LTDescr> s_tweens = new List<LTDescr>();
    private static GameObject s_runner;

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(null, delayTime, null).setOnComplete(callback);
    }

    public static void cancel(GameObject gameObject)
    {
        s_tweens.RemoveAll(tween => tween.m_target == gameObject);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localScale;
        return Add(gameObject, time, t => gameObject.transform.localScale = from + (to - from) * t);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Vector3 from = gameObject.transform.localPosition;
        return Add(gameObject, time, t => gameObject.transform.localPosition = new Vector3(from.x, from.y + (to - from.y) * t, from.z));
    }

    private static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        if (!s_runner)
        {
            s_tweens.Clear();
            s_runner = new GameObject("~LeanTween");
            s_runner.AddComponent<Runner>();
        }
        LTDescr tween = new LTDescr { m_target = target, m_time = time, m_apply = apply };
        s_tweens.Add(tween);
        return tween;
    }

    private class Runner : MonoBehaviour
    {
        void Update()
        {
            foreach (LTDescr tween in s_tweens.ToList())
                if (s_tweens.Contains(tween) && tween.Tick(Time.deltaTime))
                    s_tweens.Remove(tween);
        }
    }
}
