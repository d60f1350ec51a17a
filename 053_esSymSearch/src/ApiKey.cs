/*
 * Obtains the key for the lookup service. It first reads an encrypted key cached in the common
 * application data folder and downloads it only when that read yields null or empty text. It then
 * decrypts the key with the RSA key held in this class. Downloaded text is cached only when it is
 * non-empty. OnError deletes the cache so that the next instance fetches the key again, and if any
 * step fails, Key returns the initial field value.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace esSymSearch
{
	internal class ApiKey
	{
		/// <summary>
		/// Replaced only when decryption yields a non-empty string, so a failed read, download or
		/// decrypt leaves Key at this initial value.
		/// </summary>
		private readonly string APIKEY = "YOUR_API_KEY";
		private static readonly string APIKEYURL = "https://downloads.example/data/apikey2.txt";
		private static readonly string ApiKeyPath = string.Format("{0}\\apikey2.bin", ProductPathInfo.ProductPathInfo.ProductCommonApplicationDataPath);
		private static readonly string RSA_PRIVATE = "YOUR_RSA_PRIVATE_KEY_XML";

		internal ApiKey()
		{
			// Read returns null when the file is missing or unreadable, and that null triggers the
			// download below.
			string s = Read();
			if (string.IsNullOrEmpty(s))
			{
				s = Download(APIKEYURL);
			}
			if (!string.IsNullOrEmpty(s))
			{
				string text = Decrypt(s);
				if (!string.IsNullOrEmpty(text))
				{
					APIKEY = text;
				}
			}
		}

		internal string Key => APIKEY;

		/// <summary>
		/// Deleting the cache makes the next ApiKey instance download the key again; a failed
		/// delete is only traced.
		/// </summary>
		internal void OnError()
		{
			try
			{
				File.Delete(ApiKeyPath);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
		}

		/// <summary>
		/// Caches whatever HttpGet returns; Write skips null or empty text, so a failed download
		/// leaves no cache file behind.
		/// </summary>
		private static string Download(string url)
		{
			string result = HttpGet(url);
			Write(result);
			return result;
		}

		private static string Decrypt(string encryptedKey)
		{
			try
			{
				byte[] rgb = Convert.FromBase64String(encryptedKey);
				RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider();
				rSACryptoServiceProvider.FromXmlString(RSA_PRIVATE);
				// Uses PKCS#1 v1.5 padding with OAEP off; bad Base64, a bad key or bad ciphertext
				// is traced and yields null.
				byte[] bytes = rSACryptoServiceProvider.Decrypt(rgb, fOAEP: false);
				return new ASCIIEncoding().GetString(bytes);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
			return null;
		}

		private static string HttpGet(string uri)
		{
			try
			{
				HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(uri);
				obj.AutomaticDecompression = (DecompressionMethods.Deflate | DecompressionMethods.GZip);
				using (HttpWebResponse httpWebResponse = (HttpWebResponse)obj.GetResponse())
				{
					using (Stream stream = httpWebResponse.GetResponseStream())
					{
						using (StreamReader streamReader = new StreamReader(stream))
						{
							return streamReader.ReadToEnd();
						}
					}
				}
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
			return null;
		}

		private static string Read()
		{
			try
			{
				return File.ReadAllText(ApiKeyPath);
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
			return null;
		}

		private static void Write(string encryptedKey)
		{
			try
			{
				if (!string.IsNullOrEmpty(encryptedKey))
				{
					File.WriteAllText(ApiKeyPath, encryptedKey);
				}
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
		}
	}
}
