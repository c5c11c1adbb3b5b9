using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{

    // Ad failed to load event args.
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
        // Gets the message associated with the event.
        public string Message { get; set; }
    }
}
