// Stands in for the Facebook SDK's result interfaces: what a log-in or Graph call answers.
namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }
}
