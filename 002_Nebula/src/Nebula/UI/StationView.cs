/*
 * A view whose close button handler does nothing when clicked.
 */
namespace Nebula.UI
{
    public class StationView : BaseView
    {
        public void OnCloseButtonClicked()
        {
        }
    }
}
