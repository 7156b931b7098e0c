// Stand-in for the EZObjectPools plug-in: a pool of objects that the scene makes and lists in ObjectList.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
	public class EZObjectPool : MonoBehaviour
	{
		public List<GameObject> ObjectList = new List<GameObject>();

		/// <summary>Hands out an inactive object of the list, placed at position; false when none is free.</summary>
		public bool TryGetNextObject(Vector3 position, Quaternion rotation, out GameObject obj)
		{
			foreach (var candidate in ObjectList)
				if (!candidate.activeSelf)
				{
					obj = candidate;
					obj.transform.position = position;
					obj.transform.eulerAngles = rotation.eulerAngles;
					return true;
				}
			obj = null;
			return false;
		}
	}
}
