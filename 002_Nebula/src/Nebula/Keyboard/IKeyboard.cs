using UnityEngine;

namespace Nebula.Keyboard
{
    /// <summary>
    /// A key map: handles a pressed key and tells whether it used it.
    /// </summary>
    public interface IKeyboard
    {
        bool OnKeyDown(IKeyboardManager manager, KeyCode code);
    }
}
