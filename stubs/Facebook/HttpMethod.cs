// Stands in for the Facebook SDK's HttpMethod: the verb of a Graph call.
namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET
    }
}
