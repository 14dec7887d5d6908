/*
 * The framework's own exception, thrown where a setup step was skipped.
 */
using System;

namespace Raldetra.Utils.Exceptions
{
    public class RaldetraException : Exception
    {
        public RaldetraException(string message) : base(message)
        {
        }
    }
}
