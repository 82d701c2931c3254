/*
 * Drives the commander election panel. When enabled, it polls election info every 60 seconds,
 * listens for election-info and candidate events, and asks for the candidate list and this
 * player's candidate and vote status. Each election-info update sets the phase text, restarts a
 * local countdown, and refreshes the register button and candidate list. The candidate list is
 * synced by diffing GameData's candidate dictionary against the existing CandidateView rows.
 * Disabling unsubscribes and stops polling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.Client.Election;
using Common;
using System;
using Nebula.Mmo.Games;

namespace Nebula.UI
{
    public class ElectionView : MonoBehaviour
    {
        public Text electionStatusText;
        public Text timerText;
        public Button registerButton;
        public GameObject candidatesSection;
        public Transform content;
        public GameObject candidateViewPrefab;

        /// <summary>
        /// Seconds between election-info requests made by the polling coroutine.
        /// </summary>
        private const float UPDATE_ELECTION_INFO_INTERVAL = 60f;
        /// <summary>
        /// Seconds between refreshes of the countdown text while the countdown runs.
        /// </summary>
        private const float UPDATE_TEXT_INTERVAL = 1f;

        /// <summary>
        /// Registration requirements: the guild owner must be at least level 15 and have at least
        /// 500 credits.
        /// </summary>
        private const int MIN_CANDIDATE_LEVEL = 15;
        private const int MIN_CANDIDATE_CREDITS = 500;

        /// <summary>
        /// Seconds left until the next phase boundary. It is set from server times on each info
        /// update and counted down each frame in Update.
        /// </summary>
        private float mInnerTimer;

        /// <summary>
        /// Scratch list rebuilt on every candidate sync; kept as a field so the list object is
        /// reused rather than reallocated.
        /// </summary>
        private readonly List<ObjectChange<CommanderCandidate>> mChanges = new List<ObjectChange<CommanderCandidate>>();
        private readonly List<CandidateView> mViews = new List<CandidateView>();

        private void OnEnable()
        {
            // The polling starts before the handlers are subscribed. The GetElectionInfo request
            // goes out at once, while the handlers are attached later in this method.
            StartCoroutine(CorUpdateElectionInfo());

            Events.ElectionInfoUpdated += Events_ElectionInfoUpdated;
            Events.CandidatesUpdated += Events_CandidatesUpdated;

            // get election candidates
            SelectCharacterGame.Instance().GetCandidates();
            SelectCharacterGame.Instance().CheckICandidate();
            SelectCharacterGame.Instance().CheckIVoted();
        }

        private void OnDisable()
        {
            Events.ElectionInfoUpdated -= Events_ElectionInfoUpdated;
            Events.CandidatesUpdated -= Events_CandidatesUpdated;

            // The poll coroutine restarts itself, so it has to be stopped here or it would keep
            // going after the panel is disabled.
            StopAllCoroutines();
        }

        /// <summary>
        /// Each pass sends one request, waits 60 seconds, then starts a fresh copy of itself rather
        /// than looping.
        /// </summary>
        private IEnumerator CorUpdateElectionInfo()
        {
            SelectCharacterGame.Instance().GetElectionInfo();

            yield return new WaitForSeconds(UPDATE_ELECTION_INFO_INTERVAL);

            StartCoroutine(CorUpdateElectionInfo());
        }

        private void Events_CandidatesUpdated()
        {
            UpdateCandidates();
        }

        /// <summary>
        /// Runs whenever election info arrives. It rebuilds all phase-dependent UI from GameData's
        /// current election state.
        /// </summary>
        private void Events_ElectionInfoUpdated()
        {
            ElectionInfo electionInfo = GameData.instance.election;

            electionStatusText.text = GetElectionStatusText(electionInfo);

            mInnerTimer = GetStartTimer(electionInfo);

            UpdateTimerText();
            UpdateRegisterButtonVisibility();
            UpdateCandidates();

        }

        /// <summary>
        /// Hidden for a player who is already a candidate. Otherwise it is shown only if the player
        /// meets every requirement and registration is currently open.
        /// </summary>
        private void UpdateRegisterButtonVisibility() {
            var electionInfo = GameData.instance.election;

            if (electionInfo.myElectionStatus.candidate)
            {
                registerButton.DeactivateSelf();
            }
            else if (playerCanRegisterAsCandidate) {
                if (electionInfo.registrationStarted) {
                    registerButton.ActivateSelf();
                } else {
                    registerButton.DeactivateSelf();
                }
            } else {
                registerButton.DeactivateSelf();
            }
        }

        public void OnRegisterButton()
        {
            SelectCharacterGame.Instance().AdSelfAsCandidate();
        }
        /// <summary>
        /// Candidates are shown during registration and during voting, and the section is hidden
        /// between elections.
        /// </summary>
        private void UpdateCandidates()
        {
            if (votingStarted || registrationStarted) {
                candidatesSection.ActivateSelf();
                UpdateCandidateList();
            } else {
                candidatesSection.DeactivateSelf();
            }            
        }

        private bool playerCanRegisterAsCandidate {
            get {
                // All four conditions must hold. For example, a level 15 guild owner with 499
                // credits fails the last check, while 500 credits passes because it is not below
                // the minimum.
                return GameData.instance.guildExists
                    && GameData.instance.guild.IsOwner(SelectCharacterGame.selectedCharacterID)
                    && NetworkGame.player.character.level >= MIN_CANDIDATE_LEVEL
                    && !(GameData.instance.store.credits < MIN_CANDIDATE_CREDITS);
            }
        }

        private bool votingStarted {
            get { return GameData.instance.election.votingStarted; }
        }

        private bool registrationStarted {
            get { return GameData.instance.election.registrationStarted; }
        }

        private string GetElectionStatusText(ElectionInfo electionInfo)
        {
            // Voting is checked before registration, so if both flags were set the voting text
            // would win. The same order is used in GetStartTimer and GetTimerText.
            if (electionInfo.votingStarted)
            {
                return this.ResourceString("s_voting_started");
            }
            else if (electionInfo.registrationStarted)
            {
                return this.ResourceString("s_registering_started");
            }
            else
            {
                return this.ResourceString("s_voting_closed");
            }
        }

        /// <summary>
        /// Counts seconds from now to the end of the current phase. Voting counts to voteEndTime,
        /// registration counts to voteStartTime, and otherwise it counts to registrationStartTime.
        /// For example, if voteStartTime is 90000 seconds after now during registration, the result
        /// is 90000. A past boundary gives a negative value, which Update never counts down.
        /// </summary>
        private int GetStartTimer(ElectionInfo electionInfo)
        {
            if (electionInfo.votingStarted)
            {
                return electionInfo.voteEndTime - CommonUtils.SecondsFrom1970();
            }
            else if (electionInfo.registrationStarted)
            {
                return electionInfo.voteStartTime - CommonUtils.SecondsFrom1970();
            }

            return electionInfo.registrationStartTime - CommonUtils.SecondsFrom1970();
        }

        private string GetTimerText(ElectionInfo electionInfo)
        {
            if (electionInfo.votingStarted)
            {
                return this.ResourceString("s_to_end_voting");
            }
            else if (electionInfo.registrationStarted)
            {
                return this.ResourceString("s_to_end_registration");
            }
            else
            {
                return this.ResourceString("s_to_start_registration");
            }
        }

        private void UpdateTimerText()
        {
            // Only whole days are passed to the format string. 200000 seconds is 2.31 days, so it
            // displays as 2, and anything under 86400 seconds displays as 0.
            TimeSpan t = TimeSpan.FromSeconds(mInnerTimer);
            timerText.text = string.Format(GetTimerText(GameData.instance.election), t.Days);
        }

        private float mUpdateTextTimer = UPDATE_TEXT_INTERVAL;

        private void Update()
        {
            // The countdown and the text refresh stop once the timer reaches zero, so the text
            // keeps its last value until the next info update.
            if (mInnerTimer > 0)
            {
                mInnerTimer -= Time.deltaTime;

                mUpdateTextTimer -= Time.deltaTime;
                if (mUpdateTextTimer <= 0)
                {
                    UpdateTimerText();
                    mUpdateTextTimer = UPDATE_TEXT_INTERVAL;
                }
            }
        }

        /// <summary>
        /// Diffs the server candidate dictionary, keyed by characterID, against the existing rows.
        /// Candidates that already have a row are marked UPDATE, candidates without one get a
        /// change with no explicit type, and rows whose candidate is gone are marked REMOVE. The
        /// whole list is built before any view is changed.
        /// </summary>
        private void UpdateCandidateList()
        {
            Debug.Log($"number of candidates when update: {GameData.instance.candidates.candidates.Count}".Color("green"));
            mChanges.Clear();

            foreach (var candidate in GameData.instance.candidates.candidates) {
                if (HasView(candidate.Value)) {
                    mChanges.Add(new ObjectChange<CommanderCandidate>() { ChangeType = ChangeType.UPDATE, TargetObject = candidate.Value });
                } else {
                    mChanges.Add(new ObjectChange<CommanderCandidate>() { TargetObject = candidate.Value });
                }
            }

            foreach (var candView in mViews)
            {
                // Removals are collected in this pass and applied later in HandleChanges. This
                // keeps mViews from being modified while it is being enumerated.
                if (NoSuchCandidate(candView.candidate))
                {
                    mChanges.Add(new ObjectChange<CommanderCandidate>() { ChangeType = ChangeType.REMOVE, TargetObject = candView.candidate });
                }
            }

            HandleChanges();
        }

        private void HandleChanges()
        {
            foreach (var change in mChanges)
            {
                switch (change.ChangeType)
                {
                    case ChangeType.UPDATE:
                        UpdateCandidateView(change.TargetObject);
                        break;
                    case ChangeType.ADD:
                        AddCandidateView(change.TargetObject);
                        break;
                    case ChangeType.REMOVE:
                        RemoveCandidateView(change.TargetObject);
                        break;
                }
            }
        }

        private void AddCandidateView(CommanderCandidate candidate)
        {
            // The CandidateView component must be on the prefab's root object, since GetComponent
            // does not search children.
            var obj = Instantiate(candidateViewPrefab);
            var view = obj.GetComponent<CandidateView>();

            // Passing false keeps the prefab's local layout values instead of keeping its world
            // position under the new parent.
            obj.transform.SetParent(content, false);
            view.SetMember(candidate);

            mViews.Add(view);
        }

        private void RemoveCandidateView(CommanderCandidate candidate)
        {
            // Rows are matched by characterID; if no row matches, nothing is removed or destroyed.
            var index = mViews.FindIndex((v) => {
                return v.IsSame(candidate);
            });

            if (index >= 0) {
                var view = mViews[index];
                mViews.RemoveAt(index);
                Destroy(view.gameObject);
            }
        }

        private void UpdateCandidateView(CommanderCandidate candidate)
        {
            var view = mViews.Find((v) => {
                return v.IsSame(candidate);
            });

            // Unity's object truth test treats a missing or destroyed row as false. Refreshing the
            // row also rechecks its vote button.
            if (view) {
                view.SetMember(candidate);
            }
        }

        /// <summary>
        /// Linear search over the rows, so a full sync costs about candidates times rows
        /// comparisons.
        /// </summary>
        private bool HasView(CommanderCandidate candidate)
        {
            return mViews.Find((v) => {
                return v.IsSame(candidate);
            }) != null;
        }

        private bool NoSuchCandidate(CommanderCandidate candidate)
        {
            return !GameData.instance.candidates.candidates.ContainsKey(candidate.characterID);
        }
    }
}
