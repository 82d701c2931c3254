/*
 * Shows a timed progress bar that fires a callback once elapsed time reaches a chosen fraction of
 * the duration, then closes itself when the full duration passes. Create packs the arguments into
 * a DataObject for MainCanvas.Show. Setup accepts that object, resets the timer and flags, and
 * enables the per-frame Update. viewCompleted becomes true only after both the callback and the
 * timer have finished.
 */
using System;
using Game.Space;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class ActionProgressView : BaseView
	{
		public class DataObject
		{
			public Action CompleteAction;
			public string ActionText;
			public float Duration;
			/// <summary>
			/// Each instance gets a fresh GUID string when it is constructed.
			/// </summary>
			public string id = Guid.NewGuid().ToString();

			/// <summary>
			/// Процент таймера, после которого необходимо выполнить действие
			/// </summary>
			public float percentOfAction = 1;
		}

		public Slider Slider;

		public Text ActionText;

		DataObject data;
		private float timer = 0;

		private bool started = false;

		public static void Create(string text, float duration, float percentOfAction, Action completeAction)
		{
			DataObject dataObject = new DataObject()
			{
				ActionText = text,
				CompleteAction = completeAction,
				Duration = duration,
				percentOfAction = percentOfAction
			};
			MainCanvas.Get.Show(CanvasPanelType.ActionProgressView, dataObject, null);
		}

		public override void Setup(object objData)
		{
			base.Setup(objData);

			// Missing or foreign data closes the panel instead of running without a timer.
			if (objData == null)
			{
				MainCanvas.Get.Destroy(CanvasPanelType.ActionProgressView);
				return;
			}

			if (!(objData is DataObject))
			{
				MainCanvas.Get.Destroy(CanvasPanelType.ActionProgressView);
				return;
			}

			data = objData as DataObject;

			Slider.value = 0;

			if (string.IsNullOrEmpty(data.ActionText))
			{
				ActionText.text = string.Empty;
			}
			else
			{
				ActionText.text = data.ActionText;
			}
			timerCompleted = false;
			actionCompleted = false;
			timer = 0;
			started = true;
		}

		public bool actionCompleted { get; private set; }

		public bool timerCompleted { get; private set; }

		private void CheckForAction(float intimer)
		{
			// The fraction is clamped to 0..1, so percentOfAction 0.5 with Duration 4 fires the
			// callback once timer reaches 2, and values above 1 fire at the end.
			float percentOfAction = Mathf.Clamp01(data.percentOfAction);
			if (intimer >= percentOfAction * data.Duration)
			{
				// This flag stops the callback from firing again on every later frame.
				if (!actionCompleted)
				{
					actionCompleted = true;
					if (data.CompleteAction != null)
						data.CompleteAction();
				}
			}
		}

		public bool viewCompleted
		{
			get
			{
				return timerCompleted && actionCompleted;
			}
		}

		// Update is called once per frame
		private void Update()
		{
			if (!started)
				return;

			timer += Time.deltaTime;
			Slider.value = Mathf.Clamp01(timer / data.Duration);
			// CheckForAction runs before the completion test, so on the final frame the callback
			// fires before the panel is destroyed.
			CheckForAction(timer);

			if (timer >= data.Duration)
			{
				timerCompleted = true;
				started = false;
				MainCanvas.Get.Destroy(CanvasPanelType.ActionProgressView);
			}
		}
	}
}
