// Stand-in for the Unity engine: Camera projection (no rendering), frustum tests and the screen size.
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Looks along its forward (+z); screen points are pixels from the bottom left, z the distance in front.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public bool orthographic;
		public RenderTexture targetTexture;

		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }

		public static Camera main
		{
			get
			{
				return GameObject.s_All.ToArray().Where(g => g.tag == "MainCamera" && g.inScene && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
			}
		}

		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(p.z), w = h * Screen.width / Screen.height;
			return new Vector3((p.x / w + 1f) * 0.5f * Screen.width, (p.y / h + 1f) * 0.5f * Screen.height, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z), w = h * Screen.width / Screen.height;
			var p = new Vector3((position.x / Screen.width * 2f - 1f) * w, (position.y / Screen.height * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	public static class GeometryUtility
	{
		/// <summary>
		/// Six planes facing into the view volume: left, right, bottom, top, near, far.
		/// </summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			var c = new Vector3[8];
			for (int i = 0; i < 8; i++)
				c[i] = camera.ScreenToWorldPoint(new Vector3((i & 1) * Screen.width, (i >> 1 & 1) * Screen.height, i < 4 ? camera.nearClipPlane : camera.farClipPlane));
			Vector3 middle = (c[0] + c[7]) * 0.5f;
			var planes = new[] { new Plane(c[0], c[2], c[4]), new Plane(c[1], c[3], c[5]), new Plane(c[0], c[1], c[4]), new Plane(c[2], c[3], c[6]), new Plane(c[0], c[1], c[2]), new Plane(c[4], c[5], c[6]) };
			for (int i = 0; i < 6; i++)
				if (planes[i].GetDistanceToPoint(middle) < 0f) planes[i] = new Plane { normal = -planes[i].normal, distance = -planes[i].distance };
			return planes;
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 e = bounds.extents;
			return planes.All(p => p.GetDistanceToPoint(bounds.center + new Vector3(p.normal.x < 0f ? -e.x : e.x, p.normal.y < 0f ? -e.y : e.y, p.normal.z < 0f ? -e.z : e.z)) >= 0f);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// In this stub the screen is a settable 720 by 1280; in Unity, Screen.width and height are
		/// read-only and come from the display.
		/// </summary>
		public static int width = 720, height = 1280;
	}
}
