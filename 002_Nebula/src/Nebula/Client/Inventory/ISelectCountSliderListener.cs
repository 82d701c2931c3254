namespace Nebula.Client.Inventory
{
    /// <summary>
    /// Told the count chosen on a count slider.
    /// </summary>
    public interface ISelectCountSliderListener
    {
        void OnChanged(int count);
    }
}
