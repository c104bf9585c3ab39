using PlatformSDK;

namespace NorvaBex.GameClient
{
    /// <summary>
    /// The game's analytics: events go to the tracking service behind the channel SDK, marked
    /// with the account once it is known.
    /// </summary>
    public class GameAnalytics
    {
        private static GameAnalytics _instance;

        private string account = "";

        public static GameAnalytics GetInstance()
        {
            if (_instance == null)
            {
                _instance = new GameAnalytics();
            }
            return _instance;
        }

        public void Event(string eventId)
        {
            ChannelSDK.Track(eventId, account);
        }

        public void SetAccount(string account)
        {
            this.account = account;
        }
    }
}
