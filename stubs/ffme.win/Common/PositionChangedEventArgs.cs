// Stand-in for Unosquare.FFME.Windows (not served here): the player's new position.
using System;

namespace Unosquare.FFME.Common
{
    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(TimeSpan position)
        {
            Position = position;
        }

        public TimeSpan Position { get; }
    }
}
