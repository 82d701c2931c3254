/*
 * Shows the command members and statistics of the race chosen in the inspector. The view is
 * rebuilt on enable and on both race commands and race stats events, and each event runs the same
 * full rebuild. Slots get status numbers 1 for commander and 2 and 3 for the admirals, which
 * RaceCommandMemberView turns into label and colour.
 */
using Common ;
using Game.Space ;
using UnityEngine ;
using UnityEngine.UI ;
using Nebula ;
using Nebula.Client.RaceCommand ;
using Nebula.Client.Races ;

namespace Nebula.UI
{
	public class RaceView : MonoBehaviour
	{
		public Race race ;

		public RaceCommandMemberView commanderView = null ;
		public RaceCommandMemberView admiral1View = null ;
		public RaceCommandMemberView admiral2View = null ;
		public RaceStatView raceStatView = null ;

		private void OnEnable()
		{
			Events.RaceCommandsReceived += Events_RaceCommandsReceived ;
			Events.RaceStatsReceived += Events_RaceStatsReceived ;

			UpdateViews() ;
		}

		private void OnDisable()
		{
			Events.RaceCommandsReceived -= Events_RaceCommandsReceived ;
			Events.RaceStatsReceived -= Events_RaceStatsReceived ;
		}

		private void Events_RaceCommandsReceived()
		{
			UpdateViews() ;
		}

		private void Events_RaceStatsReceived()
		{
			UpdateViews() ;
		}

		private void UpdateViews()
		{
			RaceCommand command = GameData.instance.raceCommands.GetCommand( race ) ;
			if ( command == null )
			{
				// With no command for this race, all three slots show as empty while keeping their
				// status labels.
				ResetCommandView() ;
			}
			else
			{
				commanderView.SetMember( 1, command.GetCommander() ) ;
				admiral1View.SetMember( 2, command.GetFirstAdmiral() ) ;
				admiral2View.SetMember( 3, command.GetSecondAdmiral() ) ;
			}

			RaceStat raceStat = GameData.instance.raceStats.GetStat( race ) ;
			raceStatView.SetRaceStat( raceStat ) ;
		}

		private bool NoCommand( RaceCommand command )
		{
			return command == null ;
		}

		private void ResetCommandView()
		{
			commanderView.SetMember( 1, null ) ;
			admiral1View.SetMember( 2, null ) ;
			admiral2View.SetMember( 3, null ) ;
		}
	}
}
