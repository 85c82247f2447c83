/*
 * Symmetric text encryption and Base64 helpers. SecetEncrypt turns a string into UTF-8 bytes,
 * encrypts them with Rijndael in CBC mode with PKCS7 padding and returns Base64, and SecetDecrypt
 * reverses those steps with the same key and IV. Any exception inside either try block makes the
 * method return string.Empty instead of throwing.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Share
{
	public static class Const_Secret
	{
		public static string SecetEncrypt(string Input, byte[] key, byte[] vi)
		{
			RijndaelManaged encrypt = new RijndaelManaged();    
			encrypt.KeySize = 256;    
			encrypt.BlockSize = 128;    
			encrypt.Mode = CipherMode.CBC;     
			encrypt.Padding = PaddingMode.PKCS7;
			// Key and IV are assigned outside the try, so a key or an IV whose length Rijndael
			// rejects throws to the caller. The IV must be 16 bytes to match BlockSize 128.
			encrypt.Key = key;    
			encrypt.IV = vi;                         

			try 
			{
				ICryptoTransform encryptor = encrypt.CreateEncryptor(encrypt.Key, encrypt.IV);
				byte[] encrypted = null;

				using (MemoryStream encryptStream = new MemoryStream()) 
				{
					// The inner using must end before ToArray, because disposing the CryptoStream
					// writes the final padded block; reading the MemoryStream earlier would miss
					// the last block.
					using (CryptoStream encryptor2 = new CryptoStream(encryptStream, encryptor, CryptoStreamMode.Write))
					{
						byte[] encryptPacket = System.Text.Encoding.UTF8.GetBytes(Input);
						encryptor2.Write(encryptPacket, 0, encryptPacket.Length);
					}

					encrypted = encryptStream.ToArray();
				}

				return Convert.ToBase64String(encrypted);
			} 
			catch (Exception) 
			{
				return string.Empty;
			}
		}

		public static string SecetDecrypt(string Input, byte[] key, byte[] vi)
		{
			RijndaelManaged decrypt = new RijndaelManaged();    
			decrypt.KeySize = 256;     
			decrypt.BlockSize = 128;     
			decrypt.Mode = CipherMode.CBC;     
			decrypt.Padding = PaddingMode.PKCS7;
			decrypt.Key = key;    
			decrypt.IV = vi;                            
			
			try 
			{
				ICryptoTransform decryptor = decrypt.CreateDecryptor();
				byte[] decrypted = null;

				using (MemoryStream decryptStream = new MemoryStream())
				{
					// Malformed Base64, or a padding check that fails when this CryptoStream is
					// disposed, throws inside the try, so the method returns string.Empty.
					using (CryptoStream decryptor2 = new CryptoStream(decryptStream, decryptor, CryptoStreamMode.Write)) 
					{
						byte[] decryptpacket = Convert.FromBase64String(Input);
						decryptor2.Write(decryptpacket, 0, decryptpacket.Length);
					}

					decrypted = decryptStream.ToArray(); 
				}

				return System.Text.Encoding.UTF8.GetString(decrypted);
			} 
			catch (Exception) 
			{
				return string.Empty; 
			}
		}


		/// <summary>
		/// Turns the text into bytes with the given encoding, or with UTF-8 when it is null, then
		/// into Base64.
		/// </summary>
		public static string Base64Encoding(string EncodingText, Encoding oEncoding=null)
		{
			if(null == oEncoding)
				oEncoding = Encoding.UTF8;

			byte[] inputStr = oEncoding.GetBytes(EncodingText);
			return Convert.ToBase64String(inputStr);
		}

		public static string Base64Decoding(string DecodingText, Encoding oEncoding=null)
		{
			if(null == oEncoding)
				oEncoding = Encoding.UTF8;

			byte[] decbuff = Convert.FromBase64String(DecodingText);
			return oEncoding.GetString(decbuff);
		}

		public static string Base64Encoding(byte[] EncodingText, Encoding oEncoding=null)
		{
			if(null == oEncoding)
				oEncoding = Encoding.UTF8;
			return Convert.ToBase64String(EncodingText);
		}
		
		public static string Base64Decoding(byte[] DecodingText,Encoding oEncoding=null)
		{			
			if(null == oEncoding)
				oEncoding = Encoding.UTF8;
			return oEncoding.GetString(DecodingText);
		}
	}
}
