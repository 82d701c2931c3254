/*
 * Handles the create-coalition form. On the create button, the name and description are trimmed
 * and cut to length, written back into the input fields, and sent to the game. If the trimmed name
 * is empty, a message box is shown instead. Disabling the form clears both fields.
 */
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 649

namespace Nebula.UI
{
    public class CreateCoalitionView : MonoBehaviour
    {
        public InputField nameField;
        public InputField descriptionField;

        private string mGuildName;
        private string mGuildDescription;

        /// <summary>
        /// Clears the inputs whenever the form is hidden, so it always reopens empty.
        /// </summary>
        private void OnDisable()
        {
            nameField.text = string.Empty;
            descriptionField.text = string.Empty;
        }

        public void OnCreateButton()
        {
            bool nameValid = false;

            // Both values are read and cleaned even when the name turns out invalid, so the fields
            // show the trimmed text either way.
            mGuildName = ReadGuildName(out nameValid);
            mGuildDescription = ReadGuildDescription();

            if (nameValid)
            {
                SelectCharacterGame.Instance().CreateGuild(mGuildName, mGuildDescription);
            }
            else {
                MessageBoxView.CreateSimple(string.Empty, "Name of coalition must be non empty", "Ok", () => { });
            }
        }

        /// <summary>
        /// Trims the name and then caps it at 140 characters; for example, "  Star  " becomes
        /// "Star". A name that is empty or only whitespace sets nameValid to false, but an empty
        /// string is still returned.
        /// </summary>
        private string ReadGuildName(out bool nameValid) {
            nameValid = true;

            mGuildName = nameField.text.Trim();

            if (string.IsNullOrEmpty(mGuildName))
            {
                nameValid = false;
            }

            if (mGuildName.Length > 140)
            {
                mGuildName = mGuildName.Substring(0, 140);
            }

            // Writing the cleaned name back shows the player exactly what will be submitted.
            nameField.text = mGuildName;

            return mGuildName;
        }

        /// <summary>
        /// Description is only trimmed and capped at 1000 characters; an empty description is
        /// allowed.
        /// </summary>
        private string ReadGuildDescription() {
            mGuildDescription = descriptionField.text.Trim();

            if (mGuildDescription.Length > 1000)
            {
                mGuildDescription = mGuildDescription.Substring(0, 1000);
            }

            descriptionField.text = mGuildDescription;

            return mGuildDescription;
        }
    }
}
