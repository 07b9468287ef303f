// Stand-in for Unity's engine (UnityEngine): TextAsset, a text file asset.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		string m_text = "";

		public string text
		{
			get { return m_text; }
		}
	}
}
