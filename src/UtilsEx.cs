using System;
using System.Text;

/// <summary>
/// Text conversions for the data sent to the services.
/// </summary>
public class UtilsEx
{
	/// <summary>
	/// The UTF-8 bytes of the text, in Base64.
	/// </summary>
	public static string ConvertStringToBase64(string text)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
	}

	/// <summary>
	/// The bytes written as hexadecimal digits (two a byte, spaces and angle brackets ignored), in
	/// Base64.
	/// </summary>
	public static string ConvertHexStringToBase64(string hex)
	{
		string digits = hex.Replace(" ", "").Replace("<", "").Replace(">", "");
		return Convert.ToBase64String(Convert.FromHexString(digits));
	}
}
