/*
 * On Start, shows the character selection panel if the main canvas exists and starts a coroutine.
 * The coroutine waits until the select-character game reaches its connected state, then requests
 * the character list with the login game's reference ID and login every two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nebula;
using Nebula.Client;

public class SelectCharacterLevelLogic : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (CorRequestCharacters ());

		if (Game.Space.Singleton<Nebula.UI.MainCanvas>.Get)
		{
			Game.Space.Singleton<Nebula.UI.MainCanvas>.Get.Show (Nebula.UI.CanvasPanelType.SelectCharacterView, null, null);
		}
	}

	System.Collections.IEnumerator CorRequestCharacters ()
	{
		while (Game.Space.Singleton<MmoEngine>.Get.SelectCharacterGame.CurrentStrategy != GameState.SelectCharacterConnected)
		{
			yield return null;
		}

		Debug.Log (string.Format ("get characters request").Color ("green"));

		// The loop and the coroutine end once the state leaves SelectCharacterConnected.
		while (Game.Space.Singleton<MmoEngine>.Get.SelectCharacterGame.CurrentStrategy == GameState.SelectCharacterConnected)
		{
			Nebula.Mmo.Games.SelectCharacterGame.GetCharacters (Game.Space.Singleton<MmoEngine>.Get.LoginGame.GameRefId,
				Game.Space.Singleton<MmoEngine>.Get.LoginGame.login);
			
			yield return new WaitForSeconds(2);
		}
	}
}
