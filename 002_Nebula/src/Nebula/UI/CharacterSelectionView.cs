/*
 * Runs the character picker panel. Setup checks the passed Data, wires the close and select
 * buttons, and starts a coroutine that posts the game reference to the characters web endpoint. It
 * then builds one CharacterView per returned character inside a shared ToggleGroup. Each view
 * reports a chosen character back through ISelectionContainer.Select, which stores it in
 * m_SelectedCharacter. The select button hands that stored character to Data.selectAction and then
 * destroys the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Nebula.Client;
using UnityEngine;
using UnityEngine.UI;
using Game.Space;

namespace Nebula.UI
{
    /// <summary>
    /// Acts as the selection container for its CharacterView children; m_SelectedCharacter stays
    /// null until a toggle is switched on.
    /// </summary>
    public class CharacterSelectionView : BaseView, ISelectionContainer<ClientPlayerCharacter> {
        public Button closeButton;
        public GameObject characterViewPrefab;
        public Button selectButton;
        public Text errorText;
        public Transform content;
        private readonly List<CharacterView> m_Views = new List<CharacterView>();
        private ClientPlayerCharactersContainer m_Characters;
        private ClientPlayerCharacter m_SelectedCharacter;
        private Data m_Data;


        /// <summary>
        /// Setup payload; selectAction receives the chosen character when the select button is
        /// pressed.
        /// </summary>
        public class Data {
            public Action<ClientPlayerCharacter> selectAction;
        }

        public override void Setup(object objData) {
            ClearError();

            // Only an exact Data instance is accepted; a null or a different type shows an error
            // and skips the character request, but the buttons below are still wired.
            if (objData == null || objData.GetType() != typeof(Data)) {
                SetError(global::NRes.Get.strings.Get("unexpected_event").Color("orange"));
                Debug.Log($"ivanlid setup data at CharacterSelectionView. Exit.".Color("red"));
            }
            else {
                m_Data = objData as Data;
                StartCoroutine(CorRequestCharacters());
            }

            closeButton.SetSingleListener(() => {
                NebulaApplication.instance.ui.Destroy(CanvasPanelType.CharacterSelection);
            });

            selectButton.SetSingleListener(() => {
                // Null-conditional calls let the button work even when Setup got bad data. The
                // selected character may be null if no toggle was ever switched on.
                m_Data?.selectAction?.Invoke(m_SelectedCharacter);
                NebulaApplication.instance.ui.Destroy(CanvasPanelType.CharacterSelection);
            });
        }

        private IEnumerator CorRequestCharacters() {
            WaitView.Create(2f, 2f);

            ClearError();
            // Views left from an earlier request are destroyed and the tracking list is emptied,
            // so calling Setup again does not duplicate rows.
            DeleteAllCharacterViews();

            m_Views.Clear();

            var form = new WWWForm();
            form.AddField("game_ref", NebulaApplication.instance.loginGame.GameRefId);

            var www = new WWW(NebulaApplication.instance.webLinks.getCharactersUri, form);
            yield return www;

            while (!www.isDone) {
                yield return new WaitForSeconds(1f);
            }

            // On a request error no views are built, and the wait view is still destroyed below.
            if (www.error != null) {
                SetError(global::NRes.Get.strings.Get("unexpected_event").Color("orange"));
            }
            else {
                // The response text is parsed by the container; null entries in its list are
                // logged and skipped.
                m_Characters = new ClientPlayerCharactersContainer(www.text);
                foreach (var chr in m_Characters.Characters) {
                    if (chr == null) {
                        UnityEngine.Debug.Log("here character null".Color("orange"));
                        continue;
                    }

                    var obj = Instantiate(characterViewPrefab);
                    obj.transform.SetParent(content, false);

                    var view = obj.GetComponentInChildren<CharacterView>();
                    view.Initialize(this, chr);
                    // Putting every row's toggle into the content's ToggleGroup keeps only one
                    // character selected at a time.
                    view.GetComponentInChildren<Toggle>().group = content.GetComponent<ToggleGroup>();
                    m_Views.Add(view);
                }

                // Preselects the character whose id matches SelectedCharacterId in the response.
                // Turning its toggle on fires the view's listener, which stores that character
                // here through Select. If no id matches, nothing is selected.
                foreach (var view in m_Views) {
                    if (view.character.CharacterId == m_Characters.SelectedCharacterId) {
                        view.MakeSelected();
                        break;
                    }
                }
            }

            WaitView.Destroy();
        }

        private void DeleteAllCharacterViews() {
            var comp = content.gameObject.GetComponentsInChildren<CharacterView>();
            foreach (var view in comp) {
                Destroy(view.gameObject);
            }
        }

        private void SetError(string msg) {
            errorText.text = msg;
        }

        private void ClearError() {
            errorText.text = string.Empty;
        }

        /// <summary>
        /// Called by CharacterView when its toggle turns on; the last call wins.
        /// </summary>
        public void Select(ClientPlayerCharacter obj) {
            m_SelectedCharacter = obj;
        }
    }
}
