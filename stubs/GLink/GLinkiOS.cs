// Stands in for the Naver GLink (Cafe) SDK's GLinkiOS.
public class GLinkiOS
{
}
