/*
 * Holds one short message as six separate string properties with no parsing, validation or
 * defaults, so each starts as null until set.
 */
using System;

namespace QuabeLor.Core.Hardware.Communication.SMS
{
    public class ShortMessage
    {
        string index;
        string status;
        string sender;
        string alphabet;
        string sent;
        string message;

        public string Index
        {
            get { return index; }
            set { index = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public string Sender
        {
            get { return sender; }
            set { sender = value; }
        }

        public string Alphabet
        {
            get { return alphabet; }
            set { alphabet = value; }
        }

        public string Sent
        {
            get { return sent; }
            set { sent = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }
    }

    /// <summary>
    /// Adds no members of its own, so it behaves exactly as a List of ShortMessage, including
    /// accepting null entries and duplicates.
    /// </summary>
    public class ShortMessageCollection : System.Collections.Generic.List<ShortMessage>
    {
    }
}
