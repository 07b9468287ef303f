// Stand-in for NGUI: NGUIText, the text helpers (alignment values, colour codes).
using UnityEngine;

public static class NGUIText
{
	public enum Alignment
	{
		Left,
		Center,
		Right,
	}

	// Six hex digits RRGGBB starting at offset.
	public static Color ParseColor24(string text, int offset)
	{
		int r = (HexDigit(text[offset]) << 4) | HexDigit(text[offset + 1]);
		int g = (HexDigit(text[offset + 2]) << 4) | HexDigit(text[offset + 3]);
		int b = (HexDigit(text[offset + 4]) << 4) | HexDigit(text[offset + 5]);
		const float f = 1f / 255f;
		return new Color(f * r, f * g, f * b);
	}

	static int HexDigit(char ch)
	{
		if (ch >= '0' && ch <= '9') return ch - '0';
		if (ch >= 'a' && ch <= 'f') return ch - 'a' + 10;
		if (ch >= 'A' && ch <= 'F') return ch - 'A' + 10;
		return 0xF;
	}
}
