using UnityEngine;

/// <summary>
/// Simple script showing how easy it is to attach new objects to other objects in Unity.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to self.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again returns the current child without creating a new one.
		// Passing null removes the current child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Remove the existing child
			if (mChild != null) Destroy(mChild);

			// Create the new child object
			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				// Set the parent transform and reset the position to be right on top of the parent
				Transform c = mChild.transform;
				// The child is parented first, then its local values are reset, so it sits exactly
				// on the point whatever the prefab's own transform.
				c.parent = t;
				c.localPosition = Vector3.zero;
				c.localRotation = Quaternion.identity;
				c.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
