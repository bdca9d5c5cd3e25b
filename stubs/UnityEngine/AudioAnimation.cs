// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener), ParticleSystem and animation
// (Animator, AnimationClip, AnimationEvent, AnimationCurve, Keyframe) — the engine is not available
// here: nothing sounds or draws, but the state and the timing are kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; }
		/// <summary>
		/// Unity gives AudioClip no public constructor; clips come from assets or AudioClip.Create.
		/// Here the host builds them directly with a name and length.
		/// </summary>
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		bool playing, paused;
		double startedAt;

		double Elapsed => (Time.unscaledExact - startedAt) * Math.Abs(pitch);
		public bool isPlaying => playing && !paused && (loop || clip == null || Elapsed < clip.length);
		public void Play() { playing = true; paused = false; startedAt = Time.unscaledExact; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { if (playing) paused = true; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}

	public class ParticleSystem : Component
	{
		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public bool loop { get => ps.looping; set => ps.looping = value; }
			public float duration { get => ps.durationValue; set => ps.durationValue = value; }
			public float startLifetime { get => ps.lifetime; set => ps.lifetime = value; }
		}

		bool looping = true, playing;
		float durationValue = 5f, lifetime = 5f;
		double startedAt;
		public MainModule main => new MainModule(this);
		public bool isPlaying => playing && (looping || Time.timeExact - startedAt < durationValue + lifetime);
		public void Play(bool withChildren = true) { startedAt = Time.timeExact; playing = true; ForChildren(withChildren, p => p.Play(false)); }
		public void Stop(bool withChildren = true) { playing = false; ForChildren(withChildren, p => p.Stop(false)); }
		void ForChildren(bool withChildren, Action<ParticleSystem> act)
		{
			if (!withChildren) return;
			foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) act(p);
		}
	}

	public class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
		/// <summary>
		/// In Unity, AnimationClip.length is read-only and its constructor takes no arguments. Here
		/// the host sets both.
		/// </summary>
		public float length { get; set; }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public AnimationEvent[] events => eventList.ToArray();
		public void AddEvent(AnimationEvent evt) => eventList.Add(evt);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip current;
		double startedAt;
		int nextEvent;

		// Host side: the clip that a trigger starts.
		public void SetClip(string trigger, AnimationClip clip) => clips[trigger] = clip;

		/// <summary>
		/// A trigger name with no clip set for it is silently ignored here, while Unity warns that
		/// the parameter does not exist. A known trigger starts its clip at once, with no state
		/// machine or transition in between.
		/// </summary>
		public void SetTrigger(string name) { if (clips.TryGetValue(name, out var c)) Begin(c); }

		void Begin(AnimationClip clip)
		{
			if (!isActiveAndEnabled) return;
			current = clip;
			startedAt = Time.timeExact;
			nextEvent = 0;
		}

		// Each frame: fire the current clip's events whose time has come, by name on the GameObject's scripts.
		internal static void Tick()
		{
			foreach (var a in Engine.components.OfType<Animator>().ToList())
			{
				if (a.current == null || a.destroyed) continue;
				if (!a.isActiveAndEnabled) { a.current = null; continue; }
				double elapsed = Time.timeExact - a.startedAt;
				var clip = a.current;
				var events = clip.events.OrderBy(e => e.time).ToArray();
				while (a.current == clip && a.nextEvent < events.Length && events[a.nextEvent].time <= elapsed + 1e-6)
				{
					var e = events[a.nextEvent++];
					if (!Engine.SendMessage(a.gameObject, e.functionName, e))
						Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + clip.name + "' has no receiver!");
				}
				// A clip runs once and the animator then idles, so its events never fire again. A
				// Unity clip set to loop would fire them on every cycle.
				if (a.current == clip && elapsed >= clip.length && a.nextEvent >= events.Length) a.current = null;
			}
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		readonly List<Keyframe> list;
		public AnimationCurve(params Keyframe[] keys) { list = keys.OrderBy(k => k.time).ToList(); }

		// Cubic Hermite between keys with flat tangents (as Keyframe(time, value) gives them); clamped outside.
		public float Evaluate(float t)
		{
			if (list.Count == 0) return 0;
			Keyframe first = list[0], last = list[list.Count - 1];
			if (t <= first.time) return first.value;
			if (t >= last.time) return last.value;
			int i = 1;
			while (list[i].time < t) i++;
			Keyframe a = list[i - 1], b = list[i];
			float dt = b.time - a.time;
			if (dt <= 0) return b.value;
			float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (-2 * s3 + 3 * s2) * b.value;
		}
	}
}
