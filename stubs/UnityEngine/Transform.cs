// Stand-in for Unity's Transform: local position, rotation and scale, with a child following its
// parent's position, z rotation and scale. Euler angles read back between 0 and 360, as Unity gives them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localEuler;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get; private set; }
		public Transform root => parent == null ? this : parent.root;

		/// <summary>With worldPositionStays the world position is kept; rotation and scale keep their local values.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			var world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			if (worldPositionStays) position = world;
		}

		public Transform Find(string n) => children.Find(c => c.gameObject.name == n);

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		float WorldZ => parent == null ? localEuler.z : parent.WorldZ + localEuler.z;

		public Vector3 position
		{
			get
			{
				if (parent == null) return localPosition;
				var s = parent.lossyScale;
				var p = Rotate(new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z), parent.WorldZ);
				return parent.position + p;
			}
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				var s = parent.lossyScale;
				var p = Rotate(value - parent.position, -parent.WorldZ);
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Vector3 eulerAngles
		{
			get
			{
				var e = parent == null ? localEuler : parent.eulerAngles + localEuler;
				return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
			}
			set => localEuler = parent == null ? value : value - parent.eulerAngles;
		}

		public Vector3 right => Rotate(new Vector3(1, 0, 0), WorldZ);

		static float Wrap(float a) => ((a % 360f) + 360f) % 360f;

		static Vector3 Rotate(Vector3 v, float degrees)
		{
			float r = degrees * Mathf.Deg2Rad;
			float c = Mathf.Cos(r), s = Mathf.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}
}
