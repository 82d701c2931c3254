/*
 * After the base handler runs, an Ok reply's string under parameter 136 is parsed by
 * AppVersion.FromString and passed to the engine singleton. Other return codes are logged and
 * dropped.
 */
namespace Nebula.Mmo.Games.Strategies.Operations.Master
{
	public class GetServerVersionOperation : BaseOperationHandler
	{
		public GetServerVersionOperation()
		{

		}

		public override void Handle(BaseGame game, ExitGames.Client.Photon.OperationResponse response)
		{
			base.Handle(game, response);

			if (response.ReturnCode != (short)Common.ReturnCode.Ok)
			{
				UnityEngine.Debug.LogErrorFormat("error, return code = {0}, debug message = {1}", (Common.ReturnCode)response.ReturnCode, response.DebugMessage);
				return;
			}

			var value = response.Parameters[(byte)136] as string;

			MmoEngine.Get.OnServerVersionReceived(AppVersion.FromString(value));
		}
	}
}
