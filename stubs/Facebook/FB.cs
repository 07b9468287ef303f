// Stands in for the Facebook SDK's FB: initialises, but stays signed out; log-in and Graph calls answer with an error.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public static class FB
    {
        private const string SignedOut = "Facebook sign-in is not available";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (callback != null)
            {
                // Answers at once with an error and shows no dialog, where the SDK opens its
                // log-in dialog and answers when it closes.
                callback(new FailedResult(SignedOut));
            }
        }

        public static void LogOut()
        {
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            if (callback != null)
            {
                callback(new FailedResult(SignedOut));
            }
        }

        private class FailedResult : ILoginResult, IGraphResult
        {
            public string Error { get; private set; }

            public FailedResult(string error)
            {
                Error = error;
            }
        }
    }
}
