namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to moving items from the station to the bank: handled as the reply of the other way,
	/// the bank (param 136) and the station hold (param Info) replace the client's.
	/// </summary>
	public class MoveFromStationToBankOperation : MoveFromBankToStationOperation
	{
	}
}
