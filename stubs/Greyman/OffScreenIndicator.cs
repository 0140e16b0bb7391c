// Stand-in for the Greyman off-screen indicator kit, written from its callers: it keeps the targets
// it tracks; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Greyman
{
	public class OffScreenIndicator : MonoBehaviour
	{
		public List<Transform> targets = new List<Transform>();

		public void AddIndicator(Transform target, int indicatorID)
		{
			targets.Add(target);
		}

		public void RemoveIndicator(Transform target)
		{
			targets.Remove(target);
		}
	}
}
