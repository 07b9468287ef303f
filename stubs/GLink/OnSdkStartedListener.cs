// Stands in for the Naver GLink (Cafe) SDK's OnSdkStartedListener: the SDK calls a subclass's onSdkStarted when its page opens.
public class OnSdkStartedListener
{
}
