using Nebula.Mmo.Games.Strategies;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Events{
	/*
	 * For custom event all data must be in 99 param code and can contaion hash table
	*/
	public class BaseGenericEvent : BaseEventHandler {
		public BaseGenericEvent() {
		}

		/// <summary>
		/// Casts directly, so a Data value that is not a Hashtable throws, while null yields null.
		/// </summary>
		protected Hashtable Properties(EventData eventData){
			return (Hashtable)eventData.Parameters [Common.ParameterCode.Data.toByte()];
		}

		protected object Data(EventData eventData){
			return eventData.Parameters [(byte)Common.ParameterCode.Data];
		}
	}
}
