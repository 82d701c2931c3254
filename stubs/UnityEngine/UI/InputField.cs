// Engine stand-in: InputField holds its text (filtered by its validation and limit), raises its events, and is
// focused while selected, taking the text typed (Input.inputString). Nothing is drawn; the text is shown in
// textComponent when one is set.
using System;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }

        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }

        public Text textComponent;
        public CharacterValidation characterValidation = CharacterValidation.None;
        public int characterLimit;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        private string textValue = "";
        [NonSerialized] private bool focused;

        /// <summary>The old name of onValueChanged.</summary>
        public OnChangeEvent onValueChange => onValueChanged;

        public bool isFocused => focused;

        /// <summary>Setting keeps only the characters the validation allows, up to the limit; a new value raises onValueChanged.</summary>
        public string text
        {
            get { return textValue; }
            set
            {
                string v = Filter(value ?? "");
                if (v == textValue) return;
                textValue = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }

        public void ActivateInputField()
        {
            if (isActiveAndEnabled && IsInteractable()) focused = true;
        }

        /// <summary>Ends the edit: the field loses focus and raises onEndEdit.</summary>
        public void DeactivateInputField()
        {
            if (!focused) return;
            focused = false;
            onEndEdit.Invoke(textValue);
        }

        public override void OnSelect(BaseEventData eventData) => ActivateInputField();
        public override void OnDeselect(BaseEventData eventData) => DeactivateInputField();
        public virtual void OnPointerClick(PointerEventData eventData) => ActivateInputField();
        private void OnDisable() => DeactivateInputField();

        /// <summary>While focused, the characters typed this frame (Input.inputString) go into the text; a backspace deletes the last one.</summary>
        private void LateUpdate()
        {
            if (!focused) return;
            foreach (char c in Input.inputString) text = c == '\b' ? textValue.Substring(0, Math.Max(0, textValue.Length - 1)) : textValue + c;
        }

        private string Filter(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                if (characterLimit > 0 && sb.Length >= characterLimit) break;
                char v = characterValidation == CharacterValidation.None ? c : Validate(sb.ToString(), c);
                if (v != '\0') sb.Append(v);
            }
            return sb.ToString();
        }

        /// <summary>The character to append after the text so far, or '\0' when the validation refuses it.</summary>
        private char Validate(string t, char c)
        {
            char prev = t.Length > 0 ? t[t.Length - 1] : ' ';
            bool ascii = c < 128;
            switch (characterValidation)
            {
                case CharacterValidation.Integer:
                    return (c >= '0' && c <= '9') || (c == '-' && t.Length == 0) ? c : '\0';
                case CharacterValidation.Decimal:
                    return (c >= '0' && c <= '9') || (c == '-' && t.Length == 0) || (c == '.' && !t.Contains(".")) ? c : '\0';
                case CharacterValidation.Alphanumeric:
                    return ascii && char.IsLetterOrDigit(c) ? c : '\0';
                case CharacterValidation.Name:
                    if (char.IsLetter(c)) return prev == ' ' ? char.ToUpperInvariant(c) : char.ToLowerInvariant(c);
                    if (c == '\'') return prev != ' ' && prev != '\'' && !t.Contains("'") ? c : '\0';
                    if (c == ' ') return t.Length > 0 && prev != ' ' && prev != '\'' ? c : '\0';
                    return '\0';
                case CharacterValidation.EmailAddress:
                    if (ascii && char.IsLetterOrDigit(c)) return c;
                    if (c == '@') return t.Contains("@") ? '\0' : c;
                    if (c == '.') return t.Length > 0 && prev != '.' ? c : '\0';
                    return "!#$%&'*+-/=?^_`{|}~".IndexOf(c) >= 0 ? c : '\0';
            }
            return c;
        }
    }
}
