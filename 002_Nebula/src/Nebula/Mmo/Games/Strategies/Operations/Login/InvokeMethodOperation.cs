/*
 * Dispatches a method-invocation reply by the name in the Method parameter to a handler registered
 * in the constructor; names with no handler are ignored. Both handlers read their result from
 * parameter 146 and write a line to the debug view only when one exists.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Common;
using Nebula.Test;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Login
{
	public class InvokeMethodOperation : BaseOperationHandler
	{
		/// <summary>
		/// Maps a method name to its reply handler; it is filled once, in the constructor.
		/// </summary>
		readonly Dictionary<string, Action<LoginGame, OperationResponse>> mHandlers;

		public InvokeMethodOperation()
		{
			mHandlers = new Dictionary<string, Action<LoginGame, OperationResponse>>();
			mHandlers.Add("GetNebulaCredits", OnGetNebulaCredits);
			mHandlers.Add("AddNebulaCredits", OnAddNebulaCredits);
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			string method = (string) response.Parameters[(byte)ParameterCode.Method];

			if (mHandlers.ContainsKey(method))
			{
				mHandlers[method].Invoke(game as LoginGame, response);
			}
		}

		void OnGetNebulaCredits(LoginGame game, OperationResponse response)
		{
			int credits = ReturnValue<int>(response);
			
			if (DebugView.Get)
			{
				DebugView.Get.AddString(string.Format("received player nebula credits: {0}", credits));
			}
		}

		void OnAddNebulaCredits(LoginGame game, OperationResponse response)
		{
			bool code = ReturnValue<bool>(response);

			if (code)
			{
				if (DebugView.Get)
				{
					DebugView.Get.AddString("Credits added successfully");
				}
			}
			else
			{
				if(DebugView.Get)
					DebugView.Get.AddString("Some error adding nebula credits to user");
			}
		}

		/// <summary>
		/// Unboxes parameter 146 directly to T, so the boxed type must match T exactly or the cast
		/// throws.
		/// </summary>
		T ReturnValue<T>(OperationResponse response)
		{
			return (T) response.Parameters[(byte)146];
		}
	}
}
