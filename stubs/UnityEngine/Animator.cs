// A plain stand-in for the Unity engine: an Animator that runs a state machine given as plain
// data (states, bool conditions, clip lengths, clip events and state behaviours), with Unity's names.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A transition: all conditions met (and, when atEnd, the clip over) leads to the state named to.</summary>
	public class AnimatorTransition
	{
		public string to;
		public bool atEnd;
		public Dictionary<string, bool> conditions = new Dictionary<string, bool>();
	}

	public class AnimatorState
	{
		public string name;
		public float length = 1f;
		public bool loop;
		public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
		/// <summary>Clip events: the time in the clip and the method called on the Animator's object.</summary>
		public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
		public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
	}

	/// <summary>The controller as data; the first state is the default.</summary>
	public class RuntimeAnimatorController : Object
	{
		public List<AnimatorState> states = new List<AnimatorState>();
		/// <summary>Transitions taken from any state but the target itself.</summary>
		public List<AnimatorTransition> anyState = new List<AnimatorTransition>();
		public AnimatorState State(string name) { return states.First(s => s.name == name); }
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public bool IsName(string stateName) { return name == stateName; }
	}

	public class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		AnimatorState current;
		float time, lastTime;

		public bool GetBool(string name) { return parameters.TryGetValue(name, out bool v) && v; }
		public void SetBool(string name, bool value) { parameters[name] = value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { name = current == null ? "" : current.name };
		}

		bool Met(AnimatorTransition t, bool ended)
		{
			return (!t.atEnd || ended) && t.conditions.All(c => GetBool(c.Key) == c.Value);
		}

		void Enter(AnimatorState state)
		{
			AnimatorState old = current;
			current = state;
			time = 0f;
			lastTime = -1e-4f;
			if (old != null)
				foreach (StateMachineBehaviour b in old.behaviours)
					b.OnStateExit(this, new AnimatorStateInfo { name = old.name }, 0);
			Engine.Entered(this, state.name);
			foreach (StateMachineBehaviour b in state.behaviours)
				b.OnStateEnter(this, new AnimatorStateInfo { name = state.name }, 0);
		}

		/// <summary>Plays the clip, sends its events, then takes the first transition that is met.</summary>
		internal override void Tick()
		{
			RuntimeAnimatorController c = runtimeAnimatorController;
			if (c == null || speed == 0f) return;
			if (current == null) { Enter(c.states[0]); return; }
			AnimatorState state = current;
			time += Time.deltaTime * speed;
			bool ended = time >= state.length;
			foreach (var e in state.events)
				if ((e.Key > lastTime && e.Key <= time) || (state.loop && ended && e.Key <= time - state.length))
					Engine.Send(gameObject, e.Value);
			if (current != state || destroyed) return;
			if (ended && state.loop) time -= state.length;
			else if (ended) time = state.length;
			lastTime = time;
			AnimatorTransition next = c.anyState.FirstOrDefault(t => t.to != state.name && Met(t, ended))
				?? state.transitions.FirstOrDefault(t => Met(t, ended));
			if (next != null) Enter(c.State(next.to));
		}
	}
}
