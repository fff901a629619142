/*
 * Shared helpers: a reversible hex encoding with a fixed XOR mask, an inclusive random integer
 * drawn from one shared Random, and splitting a number's text into characters. EnCrypt and DeCrypt
 * are inverses for any string, because each 16-bit char XORed with the mask still fits in four hex
 * digits.
 */
using System;
using System.Globalization;
using System.Text;

/// <summary>
/// 通用方法：数据编码、随机数、数字拆分
/// </summary>
public static class CommonMethod {
	/// <summary>
	/// 编码的掩码
	/// </summary>
	private const int codeMask = 0x5A3C;
	private static Random random = new Random ();

	/// <summary>
	/// 编码：每个字符与掩码异或后写成4位十六进制，内存中的金币和存档的键值都用它
	/// </summary>
	public static string EnCrypt (string str)
	{
		StringBuilder builder = new StringBuilder ();
		foreach (char ch in str) {
			builder.Append ((ch ^ codeMask).ToString ("x4"));
		}
		return builder.ToString ();
	}

	/// <summary>
	/// 解码：EnCrypt的逆运算，每4位十六进制还原一个字符，不足4位的尾部舍去
	/// </summary>
	public static string DeCrypt (string str)
	{
		StringBuilder builder = new StringBuilder ();
		// A 10-character input yields two characters and the last two digits are dropped; a
		// non-hex group makes int.Parse throw.
		for (int i = 0; i + 4 <= str.Length; i += 4) {
			builder.Append ((char)(int.Parse (str.Substring (i, 4), NumberStyles.HexNumber) ^ codeMask));
		}
		return builder.ToString ();
	}

	/// <summary>
	/// 返回min到max之间的随机整数，包含max
	/// </summary>
	public static int RandomInt (int min, int max)
	{
		// The upper bound is raised by one, so RandomInt(0, 998) can return both 0 and 998.
		return random.Next (min, max + 1);
	}

	/// <summary>
	/// 数字按显示拆成单个字符，如5.58为'5' '.' '5' '8'
	/// </summary>
	public static char[] NumberToSingleChar (float number)
	{
		// InvariantCulture keeps the decimal point as '.' whatever the device's locale is.
		return number.ToString (CultureInfo.InvariantCulture).ToCharArray ();
	}
}
