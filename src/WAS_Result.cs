/// <summary>
/// Web API errno values the client branches on. errno 0 is success, so every value here is
/// nonzero.
/// </summary>
public enum WAS_Result : uint
{
	WR_Account_NF = 1,
	WR_Ban_Get_Outcount2,
	WR_Ban_Unlimited,
	WR_Ban_Period_Semipermanent,
	WR_Ban_Sleep,
	WR_Platform_Need_2nd_Account,
}
