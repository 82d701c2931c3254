/*
 * A wait panel that runs a callback after a delay and removes itself after a longer global
 * timeout. Create shows the panel with a WaitAction, and Setup queues that action and resets the
 * global timer to its deletingTimeout. Each Update advances every action, runs and drops the ones
 * that have expired, and destroys the panel once the global timer reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Nebula.UI
{
	/// <summary>
	/// 等待操作界面
	/// </summary>
	public class WaitView : BaseView
	{
		const float GLOBAL_TIMEOUT = 10f;

		/// <summary>
		/// 等待操作
		/// </summary>
		public class WaitAction
		{
			public Action action;
			public float timeout;
			float mTimer;
			public float deletingTimeout = GLOBAL_TIMEOUT;

			/// <summary>
			/// Adds up frame time and reports expiry once the total reaches timeout, so a timeout
			/// of 0 expires on the first Update.
			/// </summary>
			public bool Advance(float deltaTime)
			{
				mTimer += deltaTime;
				return mTimer >= timeout;
			}
		}

		readonly List<WaitAction> mActions = new List<WaitAction>();
		readonly List<int> mExpireIndices = new List<int>();

		/// <summary>
		/// 全局超时计时器：若超出某个时间仍未删除界面，自动删除
		/// </summary>
		float mGlobalTimeoutTimer = GLOBAL_TIMEOUT;

		public override void Setup(object objData)
		{
			if (objData == null) return;
			// Only an exact WaitAction is accepted. Null or any other type leaves the panel with
			// no action and the default 10-second global timer.
			if (objData.GetType() != typeof(WaitAction)) return;
			var actionA = objData as WaitAction;
			mActions.Add(actionA);
			mGlobalTimeoutTimer = actionA.deletingTimeout;
		}

		void Update()
		{
			if (mExpireIndices.Count > 0)
			{
				mExpireIndices.Clear();
			}

			for (int i = 0; i < mActions.Count; i++)
			{
				var expire = mActions[i].Advance(Time.deltaTime);
				if (expire) mExpireIndices.Add(i);

			}

			// Indices are collected in ascending order and removed from the end, so the earlier
			// indices stay valid. Each action is removed from the list before it runs.
			for (int j = mExpireIndices.Count - 1; j >= 0; j--)
			{
				var index = mExpireIndices[j];
				var wait = mActions[index];
				mActions.RemoveAt(index);
				if (wait.action != null)
				{
					wait.action();
				}
			}

			//全局超时处理
			mGlobalTimeoutTimer -= Time.deltaTime;
			if (mGlobalTimeoutTimer <= 0)
			{
				MainCanvas.Get.Destroy(CanvasPanelType.WaitView);
			}
		}

		/// <summary>
		/// 创建：处理网络请求时调用
		/// </summary>
		/// <param name="action"></param>
		/// <param name="timeout">超时时间</param>
		/// <param name="deletingTimeout">该界面最长存在时间</param>
		public static void Create(Action action, float timeout, float deletingTimeout = GLOBAL_TIMEOUT)
		{
			// For example, Create(cb, 2f) runs cb after about 2 seconds, while the panel stays
			// until 10 seconds pass or Destroy is called.
			MainCanvas.Get.Show(CanvasPanelType.WaitView, new WaitAction()
			{
				action = action,
				timeout = timeout,
				deletingTimeout = deletingTimeout,
			});
		}

		public static void Create(float timeout, float deletingTimeout = GLOBAL_TIMEOUT)
		{
			Create(() => { }, timeout, deletingTimeout);
		}

		public static void Destroy()
		{
			MainCanvas.Get.Destroy(CanvasPanelType.WaitView);
		}
	}

}
