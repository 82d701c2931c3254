/*
 * Keeps the progress views parented under this object and destroys those whose viewCompleted is
 * true.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Nebula.UI
{
	public class ActionProgressLayout : MonoBehaviour
	{
		private readonly List<ActionProgressView> progresses = new List<ActionProgressView>();

		public void Add(ActionProgressView view)
		{
			progresses.Add(view);
			view.transform.SetParent(transform, false);
		}

		public void RemoveCompleted()
		{
			List<int> removeIndex = new List<int>();
			for (int i = 0; i < progresses.Count; i++)
			{
				if (progresses[i].viewCompleted)
				{
					removeIndex.Add(i);
				}
			}

			// Indices are collected in ascending order and removed in descending order, so each
			// RemoveAt does not shift the indices still waiting to be removed.
			removeIndex.Reverse();

			foreach (var index in removeIndex)
			{
				var progress = progresses[index];
				progresses.RemoveAt(index);
				Destroy(progress.gameObject);
			}
		}
	}
}
