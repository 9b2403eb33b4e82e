using UnityEngine;

/// <summary>
/// Base for objects that a factory hands out and takes back.
/// </summary>
public class ObjectBase : MonoBehaviour
{
	public virtual void show()
	{
		gameObject.SetActive(true);
	}
}
