namespace Nebula.Resources
{
    /// <summary>
    /// The game's localized strings, read from DataClient/Strings in the user's language on first use.
    /// </summary>
    public class StringCache : IStringCache
    {
        private StringResource mResource;

        public string Get(string key)
        {
            if (mResource == null)
            {
                mResource = new StringResource();
                mResource.LoadStrings();
            }
            return mResource.Get(key);
        }

        /// <summary>Forgets the strings, so a changed language is read on the next use.</summary>
        public void Clear()
        {
            mResource = null;
        }
    }
}
