// Stand-in for the NGUI widget library: UIEventListener, the per-object event hub.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);
	public delegate void FloatDelegate (GameObject go, float delta);
	public delegate void VectorDelegate (GameObject go, Vector2 delta);
	public delegate void ObjectDelegate (GameObject go, GameObject draggedObject);
	public delegate void KeyCodeDelegate (GameObject go, KeyCode key);

	public object parameter;

	public VoidDelegate onSubmit;
	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public BoolDelegate onHover;
	public BoolDelegate onPress;
	public BoolDelegate onSelect;
	public FloatDelegate onScroll;
	public VectorDelegate onDrag;
	public ObjectDelegate onDrop;
	public KeyCodeDelegate onKey;

	// The widget camera only reaches objects whose collider is on.
	bool reachable { get { Collider col = GetComponent<Collider>(); return col == null || col.enabled; } }

	void OnSubmit () { if (onSubmit != null && reachable) onSubmit(gameObject); }
	void OnClick () { if (onClick != null && reachable) onClick(gameObject); }
	void OnDoubleClick () { if (onDoubleClick != null && reachable) onDoubleClick(gameObject); }
	void OnHover (bool isOver) { if (onHover != null && reachable) onHover(gameObject, isOver); }
	void OnPress (bool isPressed) { if (onPress != null && reachable) onPress(gameObject, isPressed); }
	void OnSelect (bool selected) { if (onSelect != null && reachable) onSelect(gameObject, selected); }
	void OnScroll (float delta) { if (onScroll != null && reachable) onScroll(gameObject, delta); }
	void OnDrag (Vector2 delta) { if (onDrag != null && reachable) onDrag(gameObject, delta); }
	void OnDrop (GameObject go) { if (onDrop != null && reachable) onDrop(gameObject, go); }
	void OnKey (KeyCode key) { if (onKey != null && reachable) onKey(gameObject, key); }

	public static UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
