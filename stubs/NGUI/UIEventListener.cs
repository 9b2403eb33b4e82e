// Stand-in for the NGUI widget library: UIEventListener, the per-object event hub.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);
	public delegate void VectorDelegate (GameObject go, Vector2 delta);
	public delegate void ObjectDelegate (GameObject go, GameObject draggedObject);

	public VoidDelegate onClick;
	public BoolDelegate onHover;
	public BoolDelegate onPress;
	public BoolDelegate onSelect;
	public VectorDelegate onDrag;
	public ObjectDelegate onDrop;

	// The widget camera only reaches objects whose collider is on; the release of a press goes to the pressed object.
	bool reachable { get { Collider col = GetComponent<Collider>(); return col == null || col.enabled; } }

	void OnClick () { if (onClick != null && reachable) onClick(gameObject); }
	void OnHover (bool isOver) { if (onHover != null && reachable) onHover(gameObject, isOver); }
	void OnPress (bool isPressed) { if (onPress != null && (reachable || !isPressed)) onPress(gameObject, isPressed); }
	void OnSelect (bool selected) { if (onSelect != null && reachable) onSelect(gameObject, selected); }
	void OnDrag (Vector2 delta) { if (onDrag != null && reachable) onDrag(gameObject, delta); }
	void OnDrop (GameObject go) { if (onDrop != null && reachable) onDrop(gameObject, go); }

	public static UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
