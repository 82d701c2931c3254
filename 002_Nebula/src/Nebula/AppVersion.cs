using System.Linq;

namespace Nebula
{
    /// <summary>
    /// A version of dot-separated numbers, such as 1.4.2.
    /// </summary>
    public class AppVersion
    {
        private readonly int[] mParts;

        private AppVersion(int[] parts)
        {
            mParts = parts;
        }

        /// <summary>Parts that are not numbers count as 0.</summary>
        public static AppVersion FromString(string text)
        {
            return new AppVersion((text ?? string.Empty).Split('.').Select(p => { int n; return int.TryParse(p, out n) ? n : 0; }).ToArray());
        }

        public override string ToString()
        {
            return string.Join(".", mParts.Select(p => p.ToString()).ToArray());
        }
    }
}
