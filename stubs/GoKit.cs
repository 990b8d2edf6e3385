// Stand-in for GoKit (tween library): real tweens on Transforms, run each frame by a hidden runner object.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GoEaseType { Linear, SineOut, BackIn }
public enum GoLoopType { RestartFromBeginning, PingPong }
public enum GoShakeType { Position }

/// <summary>
/// Starts tweens; its hidden instance advances them every frame by scaled time.
/// </summary>
public class Go : MonoBehaviour
{
	private static Go s_Instance;
	private static List<GoTween> s_Tweens = new List<GoTween>();

	public static GoTween to(Transform target, float duration, GoTweenConfig config)
	{
		if (!s_Instance)
		{
			// The host destroys everything between runs: start over with a new runner.
			s_Tweens.Clear();
			s_Instance = new GameObject("GoKit").AddComponent<Go>();
		}
		GoTween tween = new GoTween(target, duration, config);
		s_Tweens.Add(tween);
		return tween;
	}

	private void Update()
	{
		foreach (GoTween tween in s_Tweens.ToArray())
		{
			if (tween.m_Target)
			{
				tween.Tick(Time.deltaTime);
			}
		}
		s_Tweens.RemoveAll(t => t.m_Finished || !t.m_Target);
	}
}

/// <summary>
/// A path through every node, in straight pieces of equal share.
/// </summary>
public class GoSpline
{
	private Vector3[] m_Nodes;

	public GoSpline(Vector3[] nodes, bool useStraightLines)
	{
		m_Nodes = nodes;
	}

	internal Vector3 At(float t)
	{
		float f = t * (m_Nodes.Length - 1);
		int i = Math.Clamp((int)Math.Floor(f), 0, m_Nodes.Length - 2);
		return m_Nodes[i] + (f - i) * (m_Nodes[i + 1] - m_Nodes[i]);
	}
}

/// <summary>
/// What a tween does: each property reads its start values from the target when a tween starts.
/// </summary>
public class GoTweenConfig
{
	internal List<Func<Transform, Action<float>>> m_Props = new List<Func<Transform, Action<float>>>();
	internal GoEaseType m_Ease;
	internal int m_Iterations = 1;
	internal float m_Delay;
	internal Action<AbstractGoTween> m_OnComplete;
	public GoLoopType loopType;

	public GoTweenConfig setEaseType(GoEaseType ease) { m_Ease = ease; return this; }
	public GoTweenConfig setIterations(int iterations) { m_Iterations = iterations; return this; }
	public GoTweenConfig setDelay(float delay) { m_Delay = delay; return this; }
	public GoTweenConfig onComplete(Action<AbstractGoTween> action) { m_OnComplete = action; return this; }

	public GoTweenConfig position(Vector3 end, bool relative)
	{
		return Add(tr => { Vector3 a = tr.position, b = relative ? a + end : end; return t => tr.position = a + t * (b - a); });
	}

	public GoTweenConfig rotation(Vector3 eulers, bool relative)
	{
		return Add(tr => { Vector3 a = tr.eulerAngles, b = relative ? a + eulers : eulers; return t => tr.eulerAngles = a + t * (b - a); });
	}

	public GoTweenConfig scale(float end, bool relative)
	{
		return Add(tr => { Vector3 a = tr.localScale, b = relative ? end * a : new Vector3(end, end, end); return t => tr.localScale = a + t * (b - a); });
	}

	public GoTweenConfig positionPath(GoSpline path)
	{
		return Add(tr => t => tr.position = path.At(t));
	}

	public GoTweenConfig shake(Vector3 amount, GoShakeType type, int frameMod, bool useLocal)
	{
		return Add(tr =>
		{
			Vector3 a = useLocal ? tr.localPosition : tr.position;
			int frame = 0;
			return t =>
			{
				if (t < 1 && frame++ % frameMod != 0)
				{
					return;
				}
				// Offsets shrink with t and vanish at the end.
				float k = 1 - t;
				Vector3 p = a + new Vector3(UnityEngine.Random.Range(-1f, 1f) * amount.x * k, UnityEngine.Random.Range(-1f, 1f) * amount.y * k, UnityEngine.Random.Range(-1f, 1f) * amount.z * k);
				if (useLocal) tr.localPosition = p; else tr.position = p;
			};
		});
	}

	private GoTweenConfig Add(Func<Transform, Action<float>> prop)
	{
		m_Props.Add(prop);
		return this;
	}
}

/// <summary>
/// Base of tweens, as onComplete hands them out.
/// </summary>
public abstract class AbstractGoTween
{
}

/// <summary>
/// One running tween of a Transform.
/// </summary>
public class GoTween : AbstractGoTween
{
	internal Transform m_Target;
	internal bool m_Finished;
	private GoTweenConfig m_Config;
	private float m_Duration, m_Delay, m_Time;
	private bool m_Paused;
	private List<Action<float>> m_Setters;

	internal GoTween(Transform target, float duration, GoTweenConfig config)
	{
		m_Target = target;
		m_Duration = duration;
		m_Config = config;
		m_Delay = config.m_Delay;
	}

	internal void Tick(float dt)
	{
		if (m_Paused)
		{
			return;
		}
		if (m_Delay > 0)
		{
			m_Delay -= dt;
			if (m_Delay > 0)
			{
				return;
			}
			dt = -m_Delay;
		}
		m_Time += dt;
		int i = (int)(m_Time / m_Duration);
		if (m_Config.m_Iterations > 0 && i >= m_Config.m_Iterations)
		{
			complete();
		}
		else
		{
			Apply(i, m_Time / m_Duration - i);
		}
	}

	private void Apply(int iteration, float t)
	{
		if (m_Setters == null)
		{
			m_Setters = m_Config.m_Props.ConvertAll(p => p(m_Target));
		}
		if (m_Config.loopType == GoLoopType.PingPong && iteration % 2 == 1)
		{
			t = 1 - t;
		}
		switch (m_Config.m_Ease)
		{
			case GoEaseType.SineOut: t = MathF.Sin(t * MathF.PI / 2); break;
			case GoEaseType.BackIn: t = t * t * (t + 1.70158f * (t - 1)); break;
		}
		foreach (Action<float> setter in m_Setters)
		{
			setter(t);
		}
	}

	/// <summary>
	/// End values, then finished and onComplete; an endless tween jumps to the end of its iteration and runs on.
	/// </summary>
	public void complete()
	{
		if (m_Finished)
		{
			return;
		}
		int i = (int)(m_Time / m_Duration);
		if (m_Config.m_Iterations < 0)
		{
			Apply(i, 1);
			m_Time = (i + 1) * m_Duration;
			return;
		}
		Apply(m_Config.m_Iterations - 1, 1);
		m_Finished = true;
		if (m_Config.m_OnComplete != null)
		{
			m_Config.m_OnComplete(this);
		}
	}

	public void destroy() { m_Finished = true; }
	public void play() { m_Paused = false; }
	public void pause() { m_Paused = true; }

	public void restart(bool skipDelay)
	{
		m_Time = 0;
		m_Delay = skipDelay ? 0 : m_Config.m_Delay;
		Apply(0, 0);
	}
}
