namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Event args passed when an ad failed to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets a message describing why the ad failed to load.
        /// </summary>
        public string Message { get; set; }
    }
}
