/// <summary>
/// How an mfObjectPool is filled: initSize copies at first, and when all are in use, increasementSize
/// more if increasement is set (otherwise Spawn gives null).
/// </summary>
public class ObjectPoolData
{
	public int initSize = 1;
	public bool increasement = true;
	public int increasementSize = 1;

	public ObjectPoolData()
	{
	}

	public ObjectPoolData(int initSize, bool increasement, int increasementSize)
	{
		this.initSize = initSize;
		this.increasement = increasement;
		this.increasementSize = increasementSize;
	}
}
