/*
 * Carries the data of two modem events: the caller number, a writable answer flag and an optional
 * user object for an incoming call, and the text and index of an incoming message.
 */
using System;


namespace GALDELIX
{
    class IncomingCallParams
    {
        public readonly string PhoneNumber;

        /// <summary>
        /// Starts false and, unlike PhoneNumber, stays writable after construction.
        /// </summary>
        public bool ToTakeCall = false;

        public object UserData;

        public IncomingCallParams(string _PhoneNumber)
        {
            PhoneNumber = _PhoneNumber;
        }

        public IncomingCallParams(string _PhoneNumber, object _UserData)
        {
            PhoneNumber = _PhoneNumber;
            UserData = _UserData;
        }
    }

    class IncomingMessageParams
    {
        public readonly string Message;
        public readonly int Index;

        public IncomingMessageParams(string _Message, int _Index)
        {
            this.Message = _Message;
            this.Index = _Index;
        }
    }
}
