// Stands in for the Naver GLink (Cafe) SDK's OnSdkStoppedListener: the SDK calls a subclass's onSdkStopped when its page closes.
public class OnSdkStoppedListener
{
}
