/*
 * A plain Exception subclass that can be built with or without a message.
 */
using System;

namespace PrileRel.Cybercity.Errors
{
    public class CCException : Exception
    {
        public CCException()
        {

        }

        public CCException(string message)
            : base(message)
        {
        }
    }
}
