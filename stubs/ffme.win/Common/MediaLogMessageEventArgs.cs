// Stand-in for Unosquare.FFME.Windows (not served here): a message that the player logs.
using System;

namespace Unosquare.FFME.Common
{
    public class MediaLogMessageEventArgs : EventArgs
    {
        public MediaLogMessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
