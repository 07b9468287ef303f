/// <summary>
/// Orders true before false: it returns -1 when only first is true, 1 when only second is, and 0
/// otherwise.
/// </summary>
public class DefsCompare
{
	public static int CompareBool(bool first, bool second)
	{
		if( first == true && second == false )
			return -1;
		else if( first == false && second == true )
			return 1;
		
		return 0;
	}

}
