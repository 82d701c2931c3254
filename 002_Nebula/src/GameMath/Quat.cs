using System.Globalization;

namespace GameMath
{
    /// <summary>
    /// Rotation quaternion of the shared math library.
    /// </summary>
    public struct Quat
    {
        public float x, y, z, w;

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}|{3}", x, y, z, w);
        }
    }
}
