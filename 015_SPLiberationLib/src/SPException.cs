using System;

namespace SPLiberationLib
{
    /// <summary>
    /// Error raised by this library with one of its own messages.
    /// </summary>
    public class SPException : Exception
    {
        public SPException(string message)
            : base(message)
        {
        }
    }
}
