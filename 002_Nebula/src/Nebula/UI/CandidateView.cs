/*
 * Shows one election candidate as a row with race sprite, login, guild name and vote count, plus a
 * vote button. SetMember copies the candidate's data into the UI and then decides whether the vote
 * button is visible. That same check, AllowVote, is run again when the button is pressed.
 */
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.Client.Election;

namespace Nebula.UI
{
    public class CandidateView : MonoBehaviour
    {
        public Image raceImage;
        public Text nameText;
        public Text guildText;
        public Text voicesText;
        public Button voteButton;

        public CommanderCandidate candidate { get { return mCandidate; } }

        private CommanderCandidate mCandidate;

        /// <summary>
        /// Can be called repeatedly on the same row: each call replaces the stored candidate,
        /// rewrites every text and re-evaluates the vote button.
        /// </summary>
        public void SetMember(CommanderCandidate candidate)
        {
            mCandidate = candidate;

            raceImage.overrideSprite = global::NRes.Get.sprites.RaceSprite(candidate.race);

            nameText.text = candidate.login;
            guildText.text = candidate.guildName;
            voicesText.text = candidate.voices.ToString();

            SetButton();
        }

        /// <summary>
        /// Rows are matched by characterID, not by reference, so a fresh candidate object from a
        /// later update still matches its existing row.
        /// </summary>
        public bool IsSame(CommanderCandidate otherCandidate)
        {
            return candidate.characterID == otherCandidate.characterID;
        }

        public void OnVoteButton() {
            // The button's visibility was decided when SetMember last ran, so the state is checked
            // again in case voting ended or this player already voted.
            if(AllowVote()) {
                Nebula.Mmo.Games.SelectCharacterGame.Instance().Vote(mCandidate.characterID);
            }           
        }

        private void SetButton() {
            if(AllowVote()) {
                voteButton.ActivateSelf();
            } else {
                voteButton.DeactivateSelf();
            }
        }

        /// <summary>
        /// Voting is allowed only while the voting phase is open and the player's election status
        /// shows no vote cast yet.
        /// </summary>
        private bool AllowVote() {
            return !GameData.instance.election.myElectionStatus.voted && GameData.instance.election.votingStarted;
        }
    }
}
