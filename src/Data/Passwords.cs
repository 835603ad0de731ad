using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Fentevan.Data
{
	/// <summary>
	/// Generates random passwords and stores passwords as Base64 of a 20-byte hash followed by its
	/// salt. New hashes use PBKDF2-SHA256 with a 16-byte salt, and a salt of the SHA-1 length
	/// selects the single-pass SHA-1 path, so both formats validate through the same code.
	/// </summary>
	public static class Passwords
	{
		const string PasswordOptions = "abcdefgijkmnopqrstwxyz23456789";
		// Passwords stored with a salt of this length were hashed with a single SHA-1 pass; they are still read.
		const int Sha1SaltLength = 7;
		const int HashIterations = 100000;
		static readonly RandomNumberGenerator PasswordGenerator = new RNGCryptoServiceProvider();

		public static bool ValidatePassword(string password, string attempted)
		{
			// The first 20 bytes are the hash and the rest is the salt. Rehashing the attempt with
			// that salt must reproduce the stored string exactly.
			var saltBytes = Convert.FromBase64String(password).Skip(20).ToArray();
			var encryptedAttempt = EncryptPasswordCore(attempted, saltBytes);
			return encryptedAttempt == password;
		}

		public static string GeneratePassword(int length)
		{
			var retval = "";
			while (retval.Length < length)
			{
				retval += PasswordOptions[NextIndex(PasswordOptions.Length)];
			}
			return retval;
		}

		static int NextIndex(int max)
		{
			var buffer = new byte[1];
			// Rejection sampling avoids modulo bias. With the 30-character set the limit is 240,
			// so bytes 240 to 255 are redrawn and each index gets 8 byte values.
			var limit = 256 - 256 % max;
			do
			{
				PasswordGenerator.GetBytes(buffer);
			}
			while (buffer[0] >= limit);
			return buffer[0] % max;
		}

		public static string EncryptPassword(string password)
		{
			return EncryptPasswordCore(password, GenerateSalt());
		}

		static byte[] GenerateSalt()
		{
			var salt = new byte[16];
			PasswordGenerator.GetBytes(salt);
			return salt;
		}

		static string EncryptPasswordCore(string password, byte[] salt)
		{
			byte[] hash;
			if (salt.Length == Sha1SaltLength)
			{
				// This path encodes the password as ASCII, while the PBKDF2 path uses UTF-8.
				var pwd = Encoding.ASCII.GetBytes(password).Concat(salt).ToArray();
				var sha1 = new SHA1CryptoServiceProvider();
				hash = sha1.ComputeHash(pwd);
			}
			else
			{
				using (var pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), salt, HashIterations, HashAlgorithmName.SHA256))
				{
					hash = pbkdf2.GetBytes(20);
				}
			}
			return Convert.ToBase64String(hash.Concat(salt).ToArray());
		}
	}
}
