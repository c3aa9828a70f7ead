// Stand-in for Unity's UnityEngine.Events: a list of listeners called in order.
// It does only what the game's scripts in src/ need.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}

		internal UnityEvent Copy() { return new UnityEvent { listeners = new List<UnityAction>(listeners) }; }
	}
}
