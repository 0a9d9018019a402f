namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Represents the reward a user is given for interacting with ad app that supports a rewarded
    /// ad unit.
    /// </summary>
    public class Reward : System.EventArgs
    {
        /// <summary>
        /// Gets the type of reward as specified by the app.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets the amount of reward as specified by the app.
        /// </summary>
        public double Amount { get; set; }
    }
}
