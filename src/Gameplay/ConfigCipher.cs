/*
 * Turns strings into Base64 ciphertext and back using Rijndael, with a 32-byte key and a 16-byte
 * IV derived by PBKDF2 (Rfc2898DeriveBytes) from a fixed password and salt. Text is encoded as
 * UTF-16 before encryption and decoded the same way after decryption. The component publishes
 * itself as the static Instance in Awake. XorString is a separate static helper that changes every
 * other character.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Gameplay
{
	public sealed class ConfigCipher : MonoBehaviour
	{
		private static ConfigCipher instance = null;
		private static string _Password = "PASSWORD_PLACEHOLDER";
		private static uint _EncSpecialCharacter = 0;
		private static byte[] _Salt = new byte[16];

		#region Unity SETGET
		public static ConfigCipher Instance
		{
			get{ return instance; }
		}
		#endregion

		#region Unity METHODS
		void Awake()
		{
			instance = this;
		}
		#endregion

		#region ENCRYPTIN METHODS
		public string Encrypt( string text ) {
			byte[] value = Encoding.Unicode.GetBytes( text );
			
			Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes( _Password, _Salt );
			
			// The key must be read before the IV because both come from one PBKDF2 stream.
			// Reversing the order changes both values and breaks decryption of existing data.
			byte[] encryptedValue = Encrypt( value, pdb.GetBytes( 32 ), pdb.GetBytes( 16 ) );
			return Convert.ToBase64String( encryptedValue );
		}
		
		public string Decrypt( string text )
		{
			byte[] encryptedValue = Convert.FromBase64String( text );
			
			Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes( _Password, _Salt );
			
			byte[] value = Decrypt( encryptedValue, pdb.GetBytes( 32 ), pdb.GetBytes( 16 ) );
			return Encoding.Unicode.GetString( value );
		}

		public static string XorString(string b64String)
		{
			char[] characters = b64String.ToCharArray();
			
			// Only even indices (0, 2, 4, ...) are changed; odd characters pass through untouched.
			for( int i = 0; i < characters.Length; i += 2 ) {
				characters[ i ] = Convert.ToChar( characters[ i ] ^ _EncSpecialCharacter );
			}
			
			return new string( characters );
		}

		#endregion

		#region PRIVATE Methods
		private static byte[] Encrypt( byte[] clearText, byte[] Key, byte[] IV )
		{
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = null;
			
			try {
				Rijndael kv = Rijndael.Create();
				
				kv.Key = Key;
				kv.IV = IV;
				
				cs = new CryptoStream( ms, kv.CreateEncryptor(), CryptoStreamMode.Write );
				
				cs.Write( clearText, 0, clearText.Length );
				cs.FlushFinalBlock();
				
				return ms.ToArray();
			} catch {
				return null;
			} finally {
				cs.Close();
			}
		}
		private static byte[] Decrypt(byte[] encryptedText, byte[] Key, byte[] IV)
		{
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = null;
			
			try {
				Rijndael kv = Rijndael.Create();
				
				kv.Key = Key;
				kv.IV = IV;
				
				cs = new CryptoStream( ms, kv.CreateDecryptor(), CryptoStreamMode.Write );
				
				cs.Write( encryptedText, 0, encryptedText.Length );
				cs.FlushFinalBlock();
				
				return ms.ToArray();
			} catch {
				return null;
			} finally {
				cs.Close();
			}
		}

		#endregion
	}
}
