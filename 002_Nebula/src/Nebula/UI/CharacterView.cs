/*
 * Shows one selectable character in the selection list: icon, race logo, name, level derived from
 * experience, race name and home workshop. Initialize stores the character and its selection
 * container and fills the widgets from resources. It then hooks the toggle so that switching it on
 * reports this character to the container. MakeSelected lets the owner select the view from code
 * through the same path.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
using Nebula.Client;
using Game.Space;

namespace Nebula.UI {
    public class CharacterView : MonoBehaviour {
        public Toggle selectionToggle;

        public Image characterIcon;
        public Image raceIcon;

        public Text characterNameText;
        public Text characterLevelText;
        public Text characterRaceText;
        public Text characterWorkshopText;

        public ClientPlayerCharacter character {  get { return m_Character; } }

        private ClientPlayerCharacter m_Character;
        private ISelectionContainer<ClientPlayerCharacter> m_Container;

        /// <summary>
        /// Must run before the toggle is used, because the listener relies on m_Container and
        /// m_Character set here.
        /// </summary>
        public void Initialize(ISelectionContainer<ClientPlayerCharacter> container, ClientPlayerCharacter character) {
            m_Character = character;
            m_Container = container;

            Debug.Log($"set character icon: {m_Character.icon} ".Color("blue"));

            characterIcon.overrideSprite = global::NRes.Get.sprites.CharacterIconSprite(m_Character.icon);
            raceIcon.overrideSprite = global::NRes.Get.sprites.RaceLogo(m_Character.Race);
            characterNameText.text = m_Character.CharacterName;
            // Level is not stored on the character; it is computed from total experience using the
            // leveling table.
            characterLevelText.text = global::NRes.Get.raw.Leveling.LevelForExp(m_Character.Exp).ToString();
            characterRaceText.text = global::NRes.Get.strings.Race(m_Character.Race);
            characterWorkshopText.text = global::NRes.Get.strings.Workshop(m_Character.HomeWorkshop);

            selectionToggle.SetSingleListener((isOn) => {
                // Only an "on" change reports a selection. In a ToggleGroup, the previously
                // selected view gets an "off" change and only unhighlights.
                if (isOn) {
                    Highlight();
                    m_Container.Select(m_Character);
                }
                else {
                    Unhighlight();
                }
            });
        }

        private void Highlight() { }
        private void Unhighlight() { }

        public void MakeSelected() {
            // Setting isOn raises the toggle's value-changed event, so the listener above runs and
            // the container's Select is called as if the user had clicked.
            selectionToggle.isOn = true;
        }
    }
}
