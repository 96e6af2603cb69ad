// Stand-in for the Unity engine (UnityEngine): named clips that advance each frame and send their events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2 }

	internal class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode = WrapMode.Once;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		/// <summary>
		/// Name and length come in as arguments, whereas Unity's AnimationClip has a parameterless
		/// constructor and a read-only length.
		/// </summary>
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }

		/// <summary>
		/// Takes the function name and time directly, where Unity's AddEvent takes an
		/// AnimationEvent object.
		/// </summary>
		public void AddEvent(string function, float time) { events.Add(new AnimationEvent { functionName = function, time = time }); }
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time;
		public float speed = 1;
		public float length { get { return clip.length; } }
		internal bool playing;
	}

	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		Queue<string> queued = new Queue<string>();

		internal override void AfterClone()
		{
			base.AfterClone();
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> p in states)
				copy[p.Key] = new AnimationState { clip = p.Value.clip, name = p.Value.name, speed = p.Value.speed };
			states = copy;
			queued = new Queue<string>();
		}

		public void AddClip(AnimationClip c, string name)
		{
			states[name] = new AnimationState { clip = c, name = name };
			if (clip == null) clip = c;
		}

		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }

		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

		public System.Collections.IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null || !gameObject.activeInHierarchy) return false;
			foreach (AnimationState o in states.Values) if (o != s && o.playing) { o.playing = false; o.time = 0; }
			queued.Clear();
			s.playing = true;
			return true;
		}

		/// <summary>
		/// Returns nothing, while Unity's PlayQueued returns the AnimationState it queues.
		/// </summary>
		public void PlayQueued(string name)
		{
			if (isPlaying) queued.Enqueue(name);
			else Play(name);
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0; }
			queued.Clear();
		}

		internal void Advance(float dt)
		{
			AnimationState s = null;
			foreach (AnimationState o in states.Values) if (o.playing) { s = o; break; }
			if (s == null) return;
			float from = s.time, to = s.time + dt * s.speed;
			s.time = to;
			foreach (AnimationEvent e in s.clip.events.ToArray())
			{
				bool passed = s.speed >= 0 ? (e.time > from && e.time <= to) || (from == 0 && e.time == 0) : (e.time < from && e.time >= to);
				if (passed && s.playing) gameObject.SendMessage(e.functionName);
			}
			if (!s.playing) return;
			bool ended = s.speed >= 0 ? s.time >= s.clip.length : s.time <= 0;
			if (!ended) return;
			if (s.clip.wrapMode == WrapMode.Loop) { s.time = s.speed >= 0 ? s.time - s.clip.length : s.time + s.clip.length; return; }
			s.playing = false;
			s.time = 0;
			if (queued.Count > 0) Play(queued.Dequeue());
		}
	}

	public class Animator : Behaviour { }
}
