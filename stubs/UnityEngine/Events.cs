// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent and UnityAction), the
// UnityEngine.EventSystems names the scripts import, and UnityEngine.Serialization.
using System.Collections.Generic;

namespace UnityEngine.Events {

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);

public abstract class UnityEventBase {
	internal List<System.Delegate> calls = new List<System.Delegate>();

	protected void Call(System.Action<System.Delegate> invoke) {
		foreach (var d in calls.ToArray()) invoke(d);
	}
}

public class UnityEvent : UnityEventBase {
	public void AddListener(UnityAction call) { calls.Add(call); }
	public void Invoke() { Call(d => ((UnityAction)d)()); }
}

public abstract class UnityEvent<T0> : UnityEventBase {
	public void AddListener(UnityAction<T0> call) { calls.Add(call); }
	public void Invoke(T0 arg0) { Call(d => ((UnityAction<T0>)d)(arg0)); }
}
}

namespace UnityEngine.EventSystems {

/// <summary>
/// Empty here, whereas Unity's UIBehaviour declares protected virtual Awake, OnEnable, IsActive and
/// similar callbacks for subclasses to override.
/// </summary>
public class UIBehaviour : MonoBehaviour {
}
}

namespace UnityEngine.Serialization {

[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
public class FormerlySerializedAsAttribute : System.Attribute {
	public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
	public string oldName { get; }
}
}
