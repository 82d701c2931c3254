/*
 * Builds the coalition action buttons for the player's role in their guild and, where it applies,
 * for a selected member. UpdateActions hides every button when there is no guild. When the current
 * character is not a member it requests guild data and hides them too; otherwise it dispatches to
 * the owner, moderator or plain-member builder. Each builder fills slots through a running index
 * and DeactivateFrom hides the rest. The buttons are rebuilt on enable, on SetMember and on race
 * command events while a member is selected, since the admiral option depends on race command
 * data.
 */
using UnityEngine;
using Nebula;
using Nebula.Client.Guilds ;
using Nebula.UI ;
using Nebula.Mmo.Games ;

namespace Nebula.UI
{
	public class MyCoalitionActions : BaseActions
	{
		/// <summary>
		/// The member picked in the coalition list; while it is null only actions for the player's
		/// own standing are built.
		/// </summary>
		private GuildMember mMember = null ;

		private void OnEnable()
		{
			Events.RaceCommandsReceived += Events_RaceCommandsReceived ;
			UpdateActions() ;
		}

		private void OnDisable()
		{
			Events.RaceCommandsReceived -= Events_RaceCommandsReceived ;
		}

		private void Events_RaceCommandsReceived()
		{
			if ( mMember != null )
			{
				UpdateActions() ;
			}
		}

		public void SetMember( GuildMember member )
		{
			mMember = member ;

			UpdateActions() ;
		}

		public void UpdateActions()
		{
			bool hasGuild = GameData.instance.guildExists ;
			if ( !hasGuild )
			{
				DeactivateFrom( 0 ) ;
				return ;
			}

			Guild guild = GameData.instance.guild ;
			if ( !guild.IsMember( SelectCharacterGame.selectedCharacterID ) )
			{
				// The stored guild does not list the current character, so guild data is requested
				// and every button stays hidden until it arrives.
				SelectCharacterGame.Instance().GetGuild( 0 ) ;

				DeactivateFrom( 0 ) ;
				return ;
			}

			if ( guild.IsOwner( SelectCharacterGame.selectedCharacterID ) )
			{
				UpdateAdministratorActions() ;
			}
			else if ( guild.IsModerator( SelectCharacterGame.selectedCharacterID ) )
			{
				UpdateModeratorActions() ;
			}
			else 
			{
				UpdateMemberActions() ;
			}
		}

		/// <summary>
		/// Owner actions: delete, then a public or private switch that depends on the current
		/// state. For another selected member the owner also gets kick, a promote or demote between
		/// soldier and moderator, and a make-admiral option. For example, in an open guild with a
		/// selected soldier, moderators allowed and no admiral rights, the slots are delete, make
		/// private, kick, make officer, and slots 4 on are hidden.
		/// </summary>
		private void UpdateAdministratorActions()
		{
			Guild guild = GameData.instance.guild ;

			int actionIndex = 0 ;
			SetButton( actionIndex ++, HudUtils.instance.mStrResDeleteCoalition, () =>
			{
				SelectCharacterGame.Instance().DeleteGuild() ;
			}) ;
			if (guild.opened)
			{
				SetButton( actionIndex ++, HudUtils.instance.mStrCoalitionMakePrivate, () =>
				{
					SelectCharacterGame.Instance().CloseGuild() ;
				}) ;
			}
			else
			{
				SetButton( actionIndex ++, HudUtils.instance.mStrCoalitionMakePublic, () =>
				{
					SelectCharacterGame.Instance().OpenGuild() ;
				}) ;
			}

			// The owner's own row gets no member actions.
			if ( mMember != null && mMember.characterID != SelectCharacterGame.selectedCharacterID )
			{
				SetButton( actionIndex ++, HudUtils.instance.mStrCoalitionKickMember, () =>
				{
					// The lambda reads mMember when it is clicked; SetMember rebuilds the buttons,
					// so this is the member shown.
					SelectCharacterGame.Instance().KickGuildMember( mMember );
				}) ;

				if ( mMember.guildStatus == (int) ServerClientCommon.GuildMemberStatus.Soldier )
				{
					if ( GameData.instance.guild.addingModeratorsAllowed )
					{
						SetButton( actionIndex ++, HudUtils.instance.mStrCoalitionMakeOfficier, () =>
						{
							SelectCharacterGame.Instance().ChangeGuildMemberStatus( mMember, ServerClientCommon.GuildMemberStatus.Moderator );
						}) ;
					}
				}
				else if ( mMember.guildStatus == (int) ServerClientCommon.GuildMemberStatus.Moderator )
				{
					SetButton( actionIndex ++, HudUtils.instance.mStrCoalitionMakeSoldier, () =>
					{
						SelectCharacterGame.Instance().ChangeGuildMemberStatus( mMember, ServerClientCommon.GuildMemberStatus.Soldier );
					}) ;
				}

				// Needs the player to be race commander and an admiral slot to be free, and the
				// member must not already be commander or admiral.
				if ( GameData.instance.iAmIsRaceCommander && GameData.instance.hasSlotForAdmiral && !GameData.instance.IsCommanderOrAdmiral( mMember.characterID ) )
				{
					SetButton( actionIndex ++, HudUtils.instance.mStrCoalitionMakeAdmiral, () =>
					{
						SelectCharacterGame.Instance().MakeAdmiral( mMember ) ;
					}) ;
				}
			}

			DeactivateFrom( actionIndex ) ;
		}

		/// <summary>
		/// True only when the player is race commander and the race command still lacks its first
		/// or second admiral.
		/// </summary>
		private bool canSetAdmiral
		{
			get
			{
				if ( iAmIsRaceCommander )
				{
					// No null check is needed here because iAmIsRaceCommander has already
					// confirmed a command exists for the player's race.
					Nebula.Client.RaceCommand.RaceCommand rc = GameData.instance.raceCommands.GetCommand( NetworkGame.playerRace ) ;
					if ( !rc.hasFirstAdmiral || !rc.hasSecondAdmiral )
					{
						return true ;
					}
				}

				return false ;
			}
		}

		/// <summary>
		/// True only when race commands are loaded, the player's race has a command with a
		/// commander, and that commander's character id matches the selected character.
		/// </summary>
		private bool iAmIsRaceCommander
		{
			get
			{
				if ( GameData.instance.raceCommands != null && GameData.instance.raceCommands.HasCommand( NetworkGame.playerRace ) )
				{
					Nebula.Client.RaceCommand.RaceCommand rc = GameData.instance.raceCommands.GetCommand( NetworkGame.playerRace ) ;
					if ( rc.hasCommander )
					{
						Nebula.Client.RaceCommand.RaceCommandMember commander = rc.GetCommander() ;
						if ( commander != null )
						{
							return commander.characterID == SelectCharacterGame.selectedCharacterID ;
						}
					}
				}
					
				return false ;
			}
		}

		/// <summary>
		/// Moderator actions: the public or private switch and exit, plus kick and a promote option
		/// only for another member who is a soldier, so moderators cannot act on other moderators
		/// or the owner.
		/// </summary>
		private void UpdateModeratorActions()
		{
			Guild guild = GameData.instance.guild ;

			int actionIndex = 0 ;
			if ( guild.opened )
			{
				SetButton( actionIndex++, HudUtils.instance.mStrCoalitionMakePrivate, () =>
				{
					SelectCharacterGame.Instance().CloseGuild() ;
				}) ;
			}
			else
			{
				SetButton( actionIndex++, HudUtils.instance.mStrCoalitionMakePublic, () =>
				{
					SelectCharacterGame.Instance().OpenGuild() ;
				}) ;
			}

			SetButton( actionIndex ++, HudUtils.instance.mStrCoalitionExit, () =>
			{
				SelectCharacterGame.Instance().ExitGuild() ;
			}) ;

			if ( mMember != null && mMember.characterID != SelectCharacterGame.selectedCharacterID && mMember.guildStatus == (int) ServerClientCommon.GuildMemberStatus.Soldier )
			{
				SetButton( actionIndex ++, HudUtils.instance.mStrCoalitionKickMember, () =>
				{
					SelectCharacterGame.Instance().KickGuildMember( mMember );
				}) ;

				if ( GameData.instance.guild.addingModeratorsAllowed )
				{
					SetButton( actionIndex ++, HudUtils.instance.mStrCoalitionMakeOfficier, () =>
					{
						SelectCharacterGame.Instance().ChangeGuildMemberStatus( mMember, ServerClientCommon.GuildMemberStatus.Moderator );
					}) ;
				}
			}

			DeactivateFrom( actionIndex ) ;
		}

		/// <summary>
		/// A plain member can only leave the coalition.
		/// </summary>
		private void UpdateMemberActions()
		{
			Guild guild = GameData.instance.guild ;

			int actionIndex = 0 ;
			SetButton( actionIndex ++, HudUtils.instance.mStrCoalitionExit, () =>
			{
				SelectCharacterGame.Instance().ExitGuild() ;
			}) ;

			DeactivateFrom( actionIndex ) ;
		}
	}
}
