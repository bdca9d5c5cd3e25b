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
		public int samples => (int)(length * frequency);
		public int frequency => 44100;
		public int channels => 2;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, spatialBlend, panStereo, minDistance = 1f, maxDistance = 500f;
		public bool loop, mute, playOnAwake = true, ignoreListenerPause, ignoreListenerVolume, bypassEffects;
		public int priority = 128;
		bool playing, paused;
		double startedAt, playedBefore;

		double Elapsed => playedBefore + (paused || !playing ? 0 : (Time.unscaledExact - startedAt) * Math.Abs(pitch));
		public bool isPlaying => playing && !paused && (loop || clip == null || Elapsed < clip.length);
		public float time
		{
			get { if (!playing) return 0; double e = Elapsed; return (float)(clip != null && clip.length > 0 ? (loop ? e % clip.length : Math.Min(e, clip.length)) : e); }
			set { playedBefore = value; startedAt = Time.unscaledExact; }
		}
		public void Play() { playing = true; paused = false; playedBefore = 0; startedAt = Time.unscaledExact; }
		public void PlayDelayed(float delay) => Play();
		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { }
		public void Stop() { playing = false; paused = false; playedBefore = 0; }
		public void Pause() { if (!playing || paused) return; playedBefore = Elapsed; paused = true; }
		public void UnPause() { if (!paused) return; paused = false; startedAt = Time.unscaledExact; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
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
			public Color startColor { get => ps.colorValue; set => ps.colorValue = value; }
			public bool playOnAwake { get => ps.playOnAwakeValue; set => ps.playOnAwakeValue = value; }
		}
		public struct EmitParams { public Vector3 position { get; set; } }

		bool looping = true, playOnAwakeValue = true, playing, paused;
		float durationValue = 5f, lifetime = 5f;
		Color colorValue = Color.white;
		double startedAt;
		public MainModule main => new MainModule(this);
		public bool isPlaying => playing && !paused && (looping || Time.timeExact - startedAt < durationValue + lifetime);
		public bool isStopped => !isPlaying && !paused;
		public bool isPaused => paused;
		public int particleCount => isPlaying ? 1 : 0;
		public void Play(bool withChildren = true) { if (!paused || !playing) startedAt = Time.timeExact; playing = true; paused = false; ForChildren(withChildren, p => p.Play(false)); }
		public void Stop(bool withChildren = true) { playing = false; paused = false; ForChildren(withChildren, p => p.Stop(false)); }
		public void Pause(bool withChildren = true) { paused = playing; ForChildren(withChildren, p => p.Pause(false)); }
		public void Clear(bool withChildren = true) { }
		public void Emit(int count) { }
		public void Emit(EmitParams emitParams, int count) { }
		public bool IsAlive(bool withChildren = true) => isPlaying;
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
		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
		public float length { get; set; }
		public bool isLooping { get; set; }
		public float frameRate { get; set; } = 60f;
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public AnimationEvent[] events { get => eventList.ToArray(); set { eventList.Clear(); eventList.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) => eventList.Add(evt);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		AnimationClip current;
		double startedAt;
		int nextEvent;
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }

		// Host side: the clip that a trigger (or a state name given to Play) starts.
		public void SetClip(string trigger, AnimationClip clip) => clips[trigger] = clip;
		public AnimationClip CurrentClip => current;

		public void SetTrigger(string name) { if (clips.TryGetValue(name, out var c)) Begin(c); else parameters[name] = true; }
		public void ResetTrigger(string name) => parameters.Remove(name);
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
			var c = clips.TryGetValue(stateName, out var byTrigger) ? byTrigger : clips.Values.FirstOrDefault(x => x.name == stateName);
			if (c != null) Begin(c);
		}
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;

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
				double elapsed = (Time.timeExact - a.startedAt) * a.speed;
				var clip = a.current;
				var events = clip.events.OrderBy(e => e.time).ToArray();
				while (a.current == clip && a.nextEvent < events.Length && events[a.nextEvent].time <= elapsed + 1e-6)
				{
					var e = events[a.nextEvent++];
					if (!Engine.SendMessage(a.gameObject, e.functionName, e, SendMessageOptions.DontRequireReceiver))
						Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + clip.name + "' has no receiver!");
				}
				if (a.current == clip && elapsed >= clip.length)
				{
					if (clip.isLooping && clip.length > 0) { a.startedAt += clip.length / Math.Max(a.speed, 1e-6f); a.nextEvent = 0; }
					else if (a.nextEvent >= events.Length) a.current = null;
				}
			}
		}
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	[Serializable]
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
		public Keyframe(float time, float value) : this(time, value, 0, 0) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> list = new List<Keyframe>();
		public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
		public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public Keyframe[] keys { get => list.ToArray(); set => list = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToList(); }
		public int length => list.Count;
		public Keyframe this[int index] => list[index];
		public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
		public int AddKey(Keyframe key) { list.Add(key); list = list.OrderBy(k => k.time).ToList(); return list.IndexOf(key); }
		public void RemoveKey(int index) => list.RemoveAt(index);
		public void MoveKey(int index, Keyframe key) { list[index] = key; list = list.OrderBy(k => k.time).ToList(); }
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
		{
			float slope = t1 != t0 ? (v1 - v0) / (t1 - t0) : 0;
			return new AnimationCurve(new Keyframe(t0, v0, 0, slope), new Keyframe(t1, v1, slope, 0));
		}
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
		public static AnimationCurve Constant(float t0, float t1, float v) => new AnimationCurve(new Keyframe(t0, v), new Keyframe(t1, v));

		// Cubic Hermite between keys with their tangents; clamped outside unless wrapped.
		public float Evaluate(float t)
		{
			if (list.Count == 0) return 0;
			Keyframe first = list[0], last = list[list.Count - 1];
			float span = last.time - first.time;
			if (span > 0 && (t < first.time || t > last.time))
			{
				WrapMode mode = t < first.time ? preWrapMode : postWrapMode;
				if (mode == WrapMode.Loop) t = first.time + Mathf.Repeat(t - first.time, span);
				else if (mode == WrapMode.PingPong) t = first.time + Mathf.PingPong(t - first.time, span);
			}
			if (t <= first.time) return first.value;
			if (t >= last.time) return last.value;
			int i = 1;
			while (list[i].time < t) i++;
			Keyframe a = list[i - 1], b = list[i];
			float dt = b.time - a.time;
			if (dt <= 0) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}
}
