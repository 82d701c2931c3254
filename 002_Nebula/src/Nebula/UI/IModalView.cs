using Nebula.Keyboard;

namespace Nebula.UI
{
    /// <summary>
    /// A panel that takes keyboard commands while it is on top.
    /// </summary>
    public interface IModalView
    {
        void OnCommand(KeyboardCommand command);
    }
}
