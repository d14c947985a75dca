/*
 * Turns a text form of encrypted data back into ASCII text using Triple DES, with a fixed key and
 * IV that the constructor builds. Decrypt parses the text into bytes with StringToBytes, runs them
 * through a decrypting CryptoStream and reads the plain bytes back out of the memory stream. If
 * anything throws, it returns its input unchanged.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace OldDataImporter.Calvefen5XAndOlderDataImporter
{
	public class Decryptor
	{
		private readonly byte[] key;
		private readonly byte[] iv;
		readonly ASCIIEncoding Textconverter;

		public Decryptor()
		{
			Textconverter = new System.Text.ASCIIEncoding();
			key = Textconverter.GetBytes("REPLACE_WITH_24_CHAR_KEY");
			iv = Textconverter.GetBytes("IV_PLACE");
		}

		public string Decrypt(String pdata)
		{
			if (pdata == null) pdata = String.Empty;

			if(pdata.Length == 0)
				return pdata; 

			TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();

			try
			{
				byte[] dataStr = StringToBytes(pdata);

				DES.Key = key;
				DES.IV = iv;

				ICryptoTransform DESDecrypt = DES.CreateDecryptor();

				MemoryStream ms = new MemoryStream();

				CryptoStream cs = new CryptoStream(ms, DESDecrypt,
				CryptoStreamMode.Write);
				cs.Write(dataStr, 0, dataStr.Length);
				cs.FlushFinalBlock();

				ms.Position = 0;
				Byte[] decryted = new Byte[Convert.ToInt32(ms.Length - 1) + 1];
				ms.Read(decryted, 0, Convert.ToInt32(ms.Length));

				cs.Close();

				try
				{
					DESDecrypt.Dispose();
					DESDecrypt = null;

					DES.Clear();
					DES = null;

					dataStr = null;

					ms = null;

					cs.Dispose();
					cs = null;
				}
				catch (Exception)
				{
				}

				return Encoding.ASCII.GetString(decryted);
			}
			catch (Exception)
			{
				// Any parse or decryption failure, such as a value above 255 or bad padding,
				// returns the input unchanged instead of throwing.
				return pdata;
			}
		}

		private static byte[] StringToBytes(string source)
		{
			int count = 0;
			// Expects decimal byte values, each followed by '-'. For example, "12-200-" splits to
			// ["12","200",""] and gives a 2-byte array, because the array is sized one less than
			// the piece count and the first empty piece ends the loop.
			source = source.Replace("$", "");
			string[] val = source.Split(Convert.ToChar("-"));
			byte[] abyte = new byte[val.Length - 1];

			foreach (String k in val)
			{
				if (String.IsNullOrEmpty(k))
					break;

				abyte[count] = Convert.ToByte(Convert.ToInt32(k));
				count++;
			}
			return abyte;
		}
		
	}
}
