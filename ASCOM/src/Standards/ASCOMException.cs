/*
 * Declares an abstract exception base whose three constructors pass message and inner exception
 * straight to ApplicationException.
 */
using System;

namespace ASCOM.Standards
{
    public abstract class ASCOMException : ApplicationException
    {
        public ASCOMException() : base() { }
        public ASCOMException(string message) : base (message) { }
        public ASCOMException(string message, Exception inner) : base (message, inner) { }
    }
}
