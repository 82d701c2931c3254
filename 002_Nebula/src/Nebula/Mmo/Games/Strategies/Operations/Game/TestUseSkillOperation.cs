/*
 * Logs an orange bold header, then every key and value in the Result payload, one line each, as a
 * debug trace of a skill-use reply.
 */
using System.Collections;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
	public class TestUseSkillOperation : BaseGenericOperation
	{
		public TestUseSkillOperation()
		{
		}

		public override void Handle(BaseGame game, ExitGames.Client.Photon.OperationResponse response)
		{
			HandleOperation((NetworkGame)game, response);
		}

		private void HandleOperation(NetworkGame game, ExitGames.Client.Photon.OperationResponse response)
		{
			UnityEngine.Debug.Log("TestUseSkill()".Color("orange").Bold());

			foreach (System.Collections.DictionaryEntry pair in Result(response))
			{
				UnityEngine.Debug.Log(string.Format("{0}:{1}", pair.Key, pair.Value));
			}
		}

	}
}
