// Stands in for Google Play Games' PlayGamesClientConfiguration: the options a sign-in asks for.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public bool IsRequestingAuthCode { get; private set; }
        public bool IsForcingRefresh { get; private set; }

        public class Builder
        {
            private bool requestAuthCode;
            private bool forceRefresh;

            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                requestAuthCode = true;
                this.forceRefresh = forceRefresh;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { IsRequestingAuthCode = requestAuthCode, IsForcingRefresh = forceRefresh };
            }
        }
    }
}
