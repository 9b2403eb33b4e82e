// Stand-in for the NGUI widget library: UIGrid and UIScrollView, child layout and scrolling.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	void Start () { Reposition(); }

	public List<Transform> GetChildList ()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public void Reposition ()
	{
		int x = 0;
		int y = 0;
		foreach (Transform t in GetChildList())
		{
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);
			// Only x advances, so every active child lands on one row or column; NGUI's UIGrid can
			// wrap after maxPerLine cells.
			++x;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	Vector3 mStartPos;
	bool mStarted = false;

	void Awake () { Remember(); }

	void Remember ()
	{
		if (mStarted) return;
		mStarted = true;
		mStartPos = transform.localPosition;
	}

	public void ResetPosition ()
	{
		Remember();
		transform.localPosition = mStartPos;
	}
}
