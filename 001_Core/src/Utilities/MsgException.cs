/*
 * Exception that carries a title in Titel alongside its message.
 */
using System;

namespace Core.Utilities
{
    public class MsgException : Exception
    {
        public MsgException(string message, string titel) : base(message)
        {
            Titel = titel;
        }
        public string Titel { get; set; }
    }
}
