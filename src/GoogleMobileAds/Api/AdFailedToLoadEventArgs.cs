/*
 * Event payload carrying a Message string that is set after construction.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {
        }

        public string Message { get; set; }
    }
}
