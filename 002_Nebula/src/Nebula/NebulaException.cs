using System;

namespace Nebula
{
    /// <summary>
    /// An error of the game's own logic.
    /// </summary>
    public class NebulaException : Exception
    {
        public NebulaException(string message) : base(message)
        {
        }
    }
}
