/*
 * Maps string keys to bool flags and starts out empty.
 */
using System.Collections.Generic;

public class mfBundleAssetFileValue
{
	public Dictionary<string, bool> data = new Dictionary<string, bool>();
}
