// Stands in for the Facebook SDK's AccessToken: there is none while signed out.
namespace Facebook.Unity
{
    public class AccessToken
    {
        public string UserId { get; private set; }
        public string TokenString { get; private set; }

        public static AccessToken CurrentAccessToken
        {
            get { return null; }
        }
    }
}
