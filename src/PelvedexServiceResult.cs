/// <summary>
/// Empty abstract base for parsed responses from PelvedexServicePlatform.
/// </summary>
public abstract class PelvedexServiceResult
{
    
}  
