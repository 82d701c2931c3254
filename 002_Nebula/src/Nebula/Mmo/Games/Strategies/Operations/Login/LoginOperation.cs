/*
 * Turns a successful login reply into a LoggedUser and raises the login response event with that
 * user and the login return code. A failed return code only logs the code and the debug message. A
 * missing social id becomes an empty string. After the event, the whole parameter set is converted
 * to a Hashtable and logged.
 */
using System.Collections;
using ExitGames.Client.Photon;
using Common;
using Nebula.Login;
using ServerClientCommon;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.Login
{
	public class LoginOperation : BaseOperationHandler
	{
		public LoginOperation()
		{
			
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
		    if (response.ReturnCode != (short)Common.ReturnCode.Ok)
		    {
                Debug.LogErrorFormat("error, return code = {0}, debug message = {1}", (Common.ReturnCode)response.ReturnCode, response.DebugMessage);

		        //login failed for some reason
                return;
		    }
		    
            // The code arrives as a boxed int, so it is unboxed to int before the enum cast.
            var loginCode = (LoginReturnCode)(int)response.Parameters[(byte)ParameterCode.LoginReturnCode];
		    string login = (string)response.Parameters[(byte)ParameterCode.Login];
			var gameRef = (string)response.Parameters[(byte)ParameterCode.GameRef];
			// The as cast yields null instead of throwing when the id is absent or not a string;
			// the check below replaces that null with an empty string.
			var facebookId = response.Parameters[(byte)ParameterCode.FacebookId] as string;
			if (facebookId == null)
				facebookId = string.Empty;
			var vkontakteId = response.Parameters[(byte)ParameterCode.VkontakteId] as string;
			if (vkontakteId == null)
				vkontakteId = string.Empty;
			// The LoginMethod parameter is unboxed as a byte before it becomes a LoginMethod.
			var method = (Common.LoginMethod)(byte)response.Parameters[(byte)ParameterCode.LoginMethod];
		    var user = new LoggedUser();
			user.SetLogin(login);
		    user.SetGameRef(gameRef);
			user.SetMethod(method);
			user.SetFacebookId(facebookId);
			user.SetVkontakteId(vkontakteId);
            UnityEvents.EvtLoginResponse(user, loginCode);

            Debug.Log(string.Format("login operation with code = {0}", loginCode).Color("blue"));

            Hashtable hash = (response.Parameters).toHash();

            Debug.Log(string.Format("Login response -> {0}",hash.ToStringBuilder().ToString()).Color("yellow"));
		}

		

		
		
	}
}
