/*
 * Scrolls the chapter root sideways one 1280-unit page at a time: move2last and move2next set a
 * target, and Update eases toward it over moveTime along curve.
 */
using UnityEngine;

public class UIChapterList : MonoInstance<UIChapterList>
{
	public int chapterCount = 4;
	public Transform transformRoot;
    public float moveTime = 1f;
	
	public AnimationCurve curve;

	private float endPos;
	private bool isMoving;
	private float startPos;
	private float timeFlag;

	public bool move2last ()
	{
		if (this.isMoving)
		{
			return false;
		}
		// The first page sits at x 0, so any position above -0.001 counts as already being there.
		if (this.transformRoot.localPosition.x > -0.001f)
		{
			return false;
		}
		this.startPos = this.transformRoot.localPosition.x;
		this.endPos = this.startPos + 1280;
		this.isMoving = true;
		this.timeFlag = 0;
		return true;
	}

	public bool move2next ()
	{
		if (this.isMoving)
		{
			return false;
		}
		// With chapterCount 9 the last page is at -10240; the small tolerance keeps float drift
		// from allowing one more move.
		if (this.transformRoot.localPosition.x < -(this.chapterCount - 1) * 1280 + 0.001f)
		{
			return false;
		}
		this.startPos = this.transformRoot.localPosition.x;
		this.endPos = this.startPos - 1280;
		this.isMoving = true;
		this.timeFlag = 0;
		return true;
	}

	public void showChapter (int index)
	{
		this.transformRoot.localPosition = new Vector3(-(index * 1280), 0, 0);
	}

	private void Start ()
	{
		this.transformRoot = base.transform;
	}

	private void Update ()
	{
		if (this.isMoving)
		{
			this.timeFlag += Time.deltaTime;
			if (this.timeFlag > this.moveTime)
			{
				// Clamping to moveTime makes the final frame land exactly on the end of curve.
				this.timeFlag = this.moveTime;
				this.isMoving = false;
			}
			this.transformRoot.localPosition = new Vector3(Mathf.Lerp(this.startPos, this.endPos, this.curve.Evaluate(this.timeFlag / this.moveTime)), 0, 0);
		}
	}
}
