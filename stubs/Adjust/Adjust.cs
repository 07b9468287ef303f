// Stands in for the Adjust SDK's Adjust: no tracking runs, so there is no advertising id.
namespace com.adjust.sdk
{
    public class Adjust
    {
        public static string getAdid()
        {
            return null;
        }
    }
}
