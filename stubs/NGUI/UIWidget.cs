// Stand-in for the NGUI widget library: UIRect and UIWidget, the base of everything drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	Transform mTrans;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public abstract float alpha { get; set; }

	public UIRect parent { get { return cachedTransform.parent != null ? NGUITools.FindInParents<UIRect>(cachedTransform.parent) : null; } }

	public virtual float finalAlpha
	{
		get
		{
			UIRect p = parent;
			return (p != null) ? p.finalAlpha * alpha : alpha;
		}
	}
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public virtual int minWidth { get { return 2; } }

	public virtual int minHeight { get { return 2; } }

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public int width
	{
		get { return mWidth; }
		set { mWidth = Mathf.Max(value, minWidth); }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = Mathf.Max(value, minHeight); }
	}

	/// <summary>
	/// Unlike NGUI's UIWidget, visibility here ignores clipping by the owning panel; only enabled
	/// state, active hierarchy and combined alpha count.
	/// </summary>
	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; } }

	public void SetDimensions (int w, int h)
	{
		width = w;
		height = h;
	}

	public virtual void MakePixelPerfect ()
	{
		Vector3 pos = cachedTransform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);
		cachedTransform.localPosition = pos;
		Vector3 ls = cachedTransform.localScale;
		cachedTransform.localScale = new Vector3(Mathf.Sign(ls.x), Mathf.Sign(ls.y), 1f);
	}
}
