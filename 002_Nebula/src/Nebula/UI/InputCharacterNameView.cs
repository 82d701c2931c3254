/*
 * Takes a new character name from the player and reacts to the server's creation result. Setup
 * wires the input, create and close controls using the race, workshop and icon passed in
 * CreateData. The create button opens a wait view and sends the creation request. While this view
 * is enabled, it listens for the CharacterCreate event. On success the handler moves to character
 * selection and tears down the workshop panel; on failure it shows an error.
 */
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Space = Game.Space;

namespace Nebula.UI
{
    public class InputCharacterNameView : BaseView
    {
        public class CreateData
        {
            public Race race;
            public Workshop workshop;
            public int icon;
        }
        
        public Text errorText;
        public InputField nameInputField;
        public Button createButton;
        public Button closeButton;
        
        /// <summary>
        /// objData is cast with as, so anything that is not a CreateData gives null, and createData
        /// is only read when Create is pressed with a non-empty name.
        /// </summary>
        public override void Setup(object objData)
        {
            var createData = objData as CreateData;

            errorText.text = string.Empty;
            // Limits the input to letters and digits, so only emptiness has to be checked on
            // Create.
            nameInputField.characterValidation = InputField.CharacterValidation.Alphanumeric;
            // Removing earlier listeners first keeps repeated Setup calls from stacking handlers;
            // the same is done for both buttons.
            nameInputField.onValueChange.RemoveAllListeners();
            nameInputField.onValueChange.AddListener((text) => { errorText.text = string.Empty; });

            createButton.onClick.RemoveAllListeners();
            createButton.onClick.AddListener(() =>
            {
                var srcName = nameInputField.text;

                if (string.IsNullOrEmpty(srcName))
                {
                    errorText.text = this.ResourceString("err_empty_name");
                }
                else
                {
                    // The wait view is removed by Events_CharacterCreate, so it stays up until the
                    // server answers or its own timeout ends it.
                    WaitView.Create(() => { }, 10f, 10);
                    SelectCharacterGame.CreateCharacter(Space.Singleton<MmoEngine>.Get.LoginGame.GameRefId, createData.race, createData.workshop, nameInputField.text, createData.icon);
                }
            });

            closeButton.onClick.RemoveAllListeners();
            closeButton.onClick.AddListener(() =>
            {
                Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.InputCharacterName);
            });
        }

        /// <summary>
        /// The subscription exists only while the view is enabled, so a result that arrives while
        /// it is disabled is not handled here.
        /// </summary>
        private void OnEnable()
        {
            Events.CharacterCreate += Events_CharacterCreate;
        }

        private void OnDisable()
        {
            Events.CharacterCreate -= Events_CharacterCreate;
        }

        private void Events_CharacterCreate(ReturnCode status, object info)
        {
            // The wait view is destroyed first, whatever the result, so an error is never left
            // hidden behind it.
            Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.WaitView);

            if (status == ReturnCode.Ok)
            {
                // Brings back the ship model on the character selection screen, if one exists,
                // before that screen is shown.
                if (SelectCharacterShip.mModel != null)
                {
                    SelectCharacterShip.mModel.SetActive(true);
                }

                Space.Singleton<MainCanvas>.Get.Show(CanvasPanelType.SelectCharacterView);

                // The workshop's model is destroyed through its view before the panel itself is
                // destroyed; otherwise that cleanup call could not reach it.
                var obj = Space.Singleton<MainCanvas>.Get.GetView(CanvasPanelType.SelectWorkshopView);
                
                if (obj)
                {
                    obj.GetComponentInChildren<SelectWorkshopView>().DestroyModel();
                }
                
                Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.SelectWorkshopView);
                Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.InputCharacterName);
            }
            else if (status == ReturnCode.DuplicateName)
            {
                // info is inserted into the localized duplicate-name message with ToString, so it
                // must be non-null for this status.
                errorText.text = string.Format(this.ResourceString("err_duplicate_name"), info.ToString());
            }
            else
            {
                errorText.text = this.ResourceString("err_unknown");
            }
        }
    }
}
