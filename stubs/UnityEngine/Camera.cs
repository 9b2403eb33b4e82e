// Stand-in for the Unity engine (UnityEngine): Camera with a plain perspective/orthographic projection and view frustum.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		[SerializeField] float m_Aspect = -1f;

		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0f ? pixelWidth / pixelHeight : 1f); }
			set { m_Aspect = value; }
		}
		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in All())
				{
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				// With no camera tagged MainCamera this stub falls back to the first active,
				// enabled camera, while Unity returns null.
				return first;
			}
		}
		public static Camera[] allCameras { get { return new List<Camera>(All()).ToArray(); } }
		static IEnumerable<Camera> All()
		{
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					Camera cam = c as Camera;
					if (cam != null && cam.enabled && !cam.m_Destroyed) yield return cam;
				}
			}
		}

		float HalfHeightAt(float z) { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 v = Quaternion.Inverse(t.rotation) * (position - t.position);
			float h = HalfHeightAt(v.z);
			if (Mathf.Abs(h) < 1e-12f) h = 1e-12f;
			return new Vector3(0.5f + v.x / (2f * h * aspect), 0.5f + v.y / (2f * h), v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Transform t = transform;
			float h = HalfHeightAt(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return t.position + t.rotation * local;
		}
		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		// Bounds against the view frustum: outside only when all eight corners are beyond the same plane.
		internal bool Sees(Bounds b)
		{
			Transform t = transform;
			Quaternion inverse = Quaternion.Inverse(t.rotation);
			float tanY = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			int[] outside = new int[6];
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = b.center + Vector3.Scale(b.extents, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
				Vector3 v = inverse * (corner - t.position);
				float h = orthographic ? orthographicSize : v.z * tanY, w = h * aspect;
				if (v.x > w) outside[0]++;
				if (v.x < -w) outside[1]++;
				if (v.y > h) outside[2]++;
				if (v.y < -h) outside[3]++;
				if (v.z < nearClipPlane) outside[4]++;
				if (v.z > farClipPlane) outside[5]++;
			}
			foreach (int count in outside) if (count == 8) return false;
			return true;
		}
	}
}
