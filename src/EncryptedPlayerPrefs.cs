using UnityEngine;
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// PlayerPrefs whose keys and values a player cannot read or change by editing the stored prefs.
/// The key is stored as a salted SHA256 hash, the value XOR-ed with a keystream derived from the
/// salt and the key, in Base64, followed by a salted hash check. A missing entry, an entry whose
/// check fails or one of the other type reads as 0.
/// </summary>
public static class EncryptedPlayerPrefs {

	const string sul = "Litatko-7f3c91d2-Sul-e58a04b6";

	const char typInt = 'i';
	const char typFloat = 'f';
	const char oddelovac = ':';

	public static void SetInt(string klic, int hodnota)
	{
		Uloz(klic, typInt, hodnota);
	}

	public static int GetInt(string klic)
	{
		int hodnota;
		if(Nacti(klic, typInt, out hodnota))
		{
			return hodnota;
		}
		return 0;
	}

	/// <summary>
	/// The float is stored by its bits, so it reads back exactly.
	/// </summary>
	public static void SetFloat(string klic, float hodnota)
	{
		Uloz(klic, typFloat, BitConverter.SingleToInt32Bits(hodnota));
	}

	public static float GetFloat(string klic)
	{
		int bity;
		if(Nacti(klic, typFloat, out bity))
		{
			return BitConverter.Int32BitsToSingle(bity);
		}
		return 0f;
	}

	public static void DeleteKey(string klic)
	{
		PlayerPrefs.DeleteKey(ZakodujKlic(klic));
	}

	static void Uloz(string klic, char typ, int hodnota)
	{
		string text = typ + hodnota.ToString(CultureInfo.InvariantCulture);
		byte[] data = Xor(Encoding.UTF8.GetBytes(text), klic);

		PlayerPrefs.SetString(ZakodujKlic(klic), Convert.ToBase64String(data) + oddelovac + Kontrola(klic, text));
	}

	static bool Nacti(string klic, char typ, out int hodnota)
	{
		hodnota = 0;

		string ulozeno = PlayerPrefs.GetString(ZakodujKlic(klic));
		if(string.IsNullOrEmpty(ulozeno))
		{
			return false;
		}

		int i = ulozeno.IndexOf(oddelovac);
		if(i < 0)
		{
			return false;
		}

		string text;
		try
		{
			text = Encoding.UTF8.GetString(Xor(Convert.FromBase64String(ulozeno.Substring(0, i)), klic));
		}
		catch(FormatException)
		{
			return false;
		}

		// A changed value, a value copied from another key or a changed check all fail here.
		if(!string.Equals(ulozeno.Substring(i + 1), Kontrola(klic, text), StringComparison.Ordinal))
		{
			return false;
		}

		if(text.Length < 2 || text[0] != typ)
		{
			return false;
		}

		return int.TryParse(text.Substring(1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out hodnota);
	}

	static string ZakodujKlic(string klic)
	{
		return Hex(Hash(sul + oddelovac + klic));
	}

	static string Kontrola(string klic, string text)
	{
		return Hex(Hash(klic + oddelovac + text + oddelovac + sul));
	}

	/// <summary>
	/// XOR with a keystream of SHA256 blocks of salt, key and block number; applying it twice gives
	/// the input back.
	/// </summary>
	static byte[] Xor(byte[] data, string klic)
	{
		byte[] vysledek = new byte[data.Length];
		byte[] blok = null;

		for(int i = 0; i < data.Length; i++)
		{
			if(i % 32 == 0)
			{
				blok = Hash(klic + oddelovac + sul + oddelovac + (i / 32).ToString(CultureInfo.InvariantCulture));
			}
			vysledek[i] = (byte)(data[i] ^ blok[i % 32]);
		}
		return vysledek;
	}

	static byte[] Hash(string text)
	{
		return SHA256.HashData(Encoding.UTF8.GetBytes(text));
	}

	static string Hex(byte[] data)
	{
		return Convert.ToHexString(data).ToLowerInvariant();
	}
}
