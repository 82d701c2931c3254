using Game.Space;
using Nebula.Client;
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
    /// <summary>
    /// The character screen: one row for each character the select-character server sent last
    /// (rebuilt whenever a newer list arrives), the server's selected one marked. Turning on
    /// another row asks the server to select it; delete asks first and removes the marked
    /// character; create goes to the race, workshop and name steps; play enters the game.
    /// </summary>
    public class SelectCharacterView : BaseView, ISelectionContainer<ClientPlayerCharacter>
    {
        public GameObject characterViewPrefab;
        public Transform content;
        public Button createButton;
        public Button deleteButton;
        public Button playButton;

        private ClientPlayerCharactersContainer m_Shown;
        private ClientPlayerCharacter m_Marked;

        public override void Setup(object objData)
        {
            createButton.SetSingleListener(OnCreateButton);
            deleteButton.SetSingleListener(OnDeleteButton);
            playButton.SetSingleListener(() => Singleton<MmoEngine>.Get.EnterGame());
        }

        void Update()
        {
            var characters = SelectCharacterGame.Instance().PlayerCharacters;
            if (characters != null && characters != m_Shown)
            {
                ShowCharacters(characters);
            }
        }

        private void ShowCharacters(ClientPlayerCharactersContainer characters)
        {
            m_Shown = characters;
            m_Marked = null;
            foreach (var view in content.GetComponentsInChildren<CharacterView>())
            {
                view.transform.SetParent(null, false);
                Destroy(view.gameObject);
            }
            foreach (var character in characters.Characters)
            {
                var obj = Instantiate(characterViewPrefab);
                obj.transform.SetParent(content, false);
                var view = obj.GetComponentInChildren<CharacterView>();
                view.Initialize(this, character);
                view.selectionToggle.group = content.GetComponent<ToggleGroup>();
                if (character.CharacterId == characters.SelectedCharacterId)
                {
                    view.MakeSelected();
                }
            }
        }

        /// <summary>
        /// Called by a row whose toggle turns on; a character other than the server's selection
        /// is sent to the server, whose reply marks it.
        /// </summary>
        public void Select(ClientPlayerCharacter character)
        {
            m_Marked = character;
            if (character.CharacterId != SelectCharacterGame.selectedCharacterID)
            {
                SelectCharacterGame.SelectCharacter(Singleton<MmoEngine>.Get.LoginGame.GameRefId, character.CharacterId);
            }
        }

        void OnDeleteButton()
        {
            var character = m_Marked;
            if (character == null)
            {
                return;
            }
            MessageBoxView.CreaseSimpleTwoButton(this.ResourceString("delete_character"),
                string.Format(this.ResourceString("delete_character_question"), character.CharacterName),
                this.ResourceString("yes"), () => SelectCharacterGame.DeleteCharacter(Singleton<MmoEngine>.Get.LoginGame.GameRefId, character.CharacterId),
                this.ResourceString("no"), () => { });
        }

        /// <summary>The ship shown beside the list hides while the race, workshop and name are chosen.</summary>
        void OnCreateButton()
        {
            if (SelectCharacterShip.mModel != null)
            {
                SelectCharacterShip.mModel.SetActive(false);
            }
            Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.SelectCharacterView);
            Singleton<MainCanvas>.Get.Show(CanvasPanelType.SelectRaceView);
        }
    }
}
