using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The hash the server checks: lowercase hex MD5 of the UTF-8 text.
/// </summary>
public class Md5
{
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(strToEncrypt);
		byte[] hashBytes = MD5.HashData(bytes);
		StringBuilder hashString = new StringBuilder();
		for (int i = 0; i < hashBytes.Length; i++)
		{
			hashString.Append(hashBytes[i].ToString("x2"));
		}
		return hashString.ToString();
	}
}
