using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A zombie's way to the car: points on the ground, the last one its place at the car. A point
/// counts as reached within arriveDistance, or once the zombie has walked past it.
/// </summary>
public class ZombiePathHelper
{
	public Vector3 targetPos;
	public float arriveDistance = 0.4f;

	private List<Vector3> pathPoints = new List<Vector3>();
	private int index = 0;
	private Vector3 lastPos;

	public bool isArriveTarget(Vector3 pos)
	{
		Vector3 toTarget = targetPos - pos;
		toTarget.y = 0;
		if (toTarget.sqrMagnitude <= arriveDistance * arriveDistance)
		{
			return true;
		}

		Vector3 segment = targetPos - lastPos;
		segment.y = 0;
		return segment.sqrMagnitude > 0 && Vector3.Dot(toTarget, segment) <= 0;
	}

	public bool isFinish()
	{
		return index >= pathPoints.Count - 1;
	}

	public void setPath(List<Vector3> points, Vector3 startPos)
	{
		pathPoints.Clear();
		pathPoints.AddRange(points);
		index = 0;
		lastPos = startPos;
		targetPos = pathPoints.Count > 0 ? pathPoints[0] : startPos;
	}

	public void setToNext()
	{
		if (index < pathPoints.Count - 1)
		{
			lastPos = targetPos;
			index++;
			targetPos = pathPoints[index];
		}
	}
}
