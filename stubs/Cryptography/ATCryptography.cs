// Stand-in for the host server's cryptography, with System.Security.Cryptography (AES-256-CBC):
// - ATCryptographyServices encrypts stored secrets (passwords) with a key made at random for this
//   process; each text gets a random IV, so the same text encrypts differently every time. The
//   result is Base64(IV | ciphertext). What one process encrypted only that process decrypts.
// - DecryptNewPassword reads a password change sent by a client: Encrypt2String(old + '\0' + new)
//   (EncryptNewPassword makes it); it gives the new password when "old" is the current password.
// - ATCryptographyBaseServices derives message keys (ATKey: AES key and IV) from a password and
//   a salt with PBKDF2 and decrypts messages with them.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CALBEREL.Atlas.Cryptography
{
  // A symmetric message key: AES key and IV for CBC.
  public class ATKey
  {
    public ATKey(byte[] a_key, byte[] a_iv)
    {
      if (a_key == null || (a_key.Length != 16 && a_key.Length != 24 && a_key.Length != 32))
      {
        throw new ArgumentException("AES key of 16, 24 or 32 bytes expected.", nameof(a_key));
      }
      if (a_iv == null || a_iv.Length != 16)
      {
        throw new ArgumentException("IV of 16 bytes expected.", nameof(a_iv));
      }
      Key = (byte[])a_key.Clone();
      IV = (byte[])a_iv.Clone();
    }

    public byte[] Key { get; private set; }
    public byte[] IV { get; private set; }
  }

  public static class ATCryptographyBaseServices
  {
    private const int Iterations = 10000;

    // Derives a message key from a password and a salt (PBKDF2 with SHA-1, 10000 rounds).
    public static void CreateKey4Message(string a_password, string a_salt, out ATKey a_key)
    {
      if (a_password == null)
      {
        throw new ArgumentNullException(nameof(a_password));
      }
      byte[] salt = Encoding.UTF8.GetBytes(a_salt ?? string.Empty);
      if (salt.Length < 8)
      {
        // PBKDF2 wants at least 8 bytes of salt.
        Array.Resize(ref salt, 8);
      }
      using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(a_password), salt, Iterations))
      {
        a_key = new ATKey(kdf.GetBytes(32), kdf.GetBytes(16));
      }
    }

    // Base64 text (as ASCII bytes) to bytes.
    public static void FromBase64(byte[] a_base64, out byte[] a_bytes)
    {
      if (a_base64 == null)
      {
        throw new ArgumentNullException(nameof(a_base64));
      }
      a_bytes = Convert.FromBase64String(Encoding.ASCII.GetString(a_base64));
    }

    public static void Decrypt(byte[] a_cipher, ATKey a_key, out byte[] a_plain)
    {
      a_plain = Transform(a_cipher, a_key.Key, a_key.IV, false);
    }

    internal static byte[] Transform(byte[] a_data, byte[] a_key, byte[] a_iv, bool a_encrypt)
    {
      if (a_data == null)
      {
        throw new ArgumentNullException(nameof(a_data));
      }
      using (Aes aes = Aes.Create())
      {
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        using (ICryptoTransform transform = a_encrypt ? aes.CreateEncryptor(a_key, a_iv) : aes.CreateDecryptor(a_key, a_iv))
        using (MemoryStream output = new MemoryStream())
        {
          using (CryptoStream stream = new CryptoStream(output, transform, CryptoStreamMode.Write))
          {
            stream.Write(a_data, 0, a_data.Length);
          }
          return output.ToArray();
        }
      }
    }
  }

  public static class ATCryptographyServices
  {
    private static readonly byte[] s_key = NewRandom(32);

    private static byte[] NewRandom(int a_length)
    {
      byte[] bytes = new byte[a_length];
      using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
      {
        rng.GetBytes(bytes);
      }
      return bytes;
    }

    public static string Encrypt2String(string a_text)
    {
      if (a_text == null)
      {
        throw new ArgumentNullException(nameof(a_text));
      }
      byte[] iv = NewRandom(16);
      byte[] cipher = ATCryptographyBaseServices.Transform(Encoding.UTF8.GetBytes(a_text), s_key, iv, true);
      byte[] result = new byte[iv.Length + cipher.Length];
      Buffer.BlockCopy(iv, 0, result, 0, iv.Length);
      Buffer.BlockCopy(cipher, 0, result, iv.Length, cipher.Length);
      return Convert.ToBase64String(result);
    }

    // Throws CryptographicException (or FormatException) for a text this process did not encrypt.
    public static string Decrypt2String(string a_encrypted)
    {
      if (a_encrypted == null)
      {
        throw new ArgumentNullException(nameof(a_encrypted));
      }
      byte[] data = Convert.FromBase64String(a_encrypted);
      if (data.Length < 32)
      {
        throw new CryptographicException("Encrypted text too short.");
      }
      byte[] iv = new byte[16];
      byte[] cipher = new byte[data.Length - 16];
      Buffer.BlockCopy(data, 0, iv, 0, 16);
      Buffer.BlockCopy(data, 16, cipher, 0, cipher.Length);
      return Encoding.UTF8.GetString(ATCryptographyBaseServices.Transform(cipher, s_key, iv, false));
    }

    // The client's side of a password change (see DecryptNewPassword).
    public static string EncryptNewPassword(string a_oldPassword, string a_newPassword)
    {
      return Encrypt2String((a_oldPassword ?? string.Empty) + "\0" + (a_newPassword ?? string.Empty));
    }

    // False when the text cannot be decrypted or the old password in it is not a_currentPassword.
    public static bool DecryptNewPassword(string a_encrypted, string a_currentPassword, out string a_newPassword)
    {
      a_newPassword = null;
      string plain;
      try
      {
        plain = Decrypt2String(a_encrypted);
      }
      catch (Exception)
      {
        return false;
      }
      int separator = plain.IndexOf('\0');
      if (separator < 0)
      {
        return false;
      }
      if (!FixedTimeEquals(plain.Substring(0, separator), a_currentPassword ?? string.Empty))
      {
        return false;
      }
      a_newPassword = plain.Substring(separator + 1);
      return true;
    }

    private static bool FixedTimeEquals(string a, string b)
    {
      int diff = a.Length ^ b.Length;
      for (int i = 0; i < Math.Max(a.Length, b.Length); ++i)
      {
        diff |= (i < a.Length ? a[i] : 0) ^ (i < b.Length ? b[i] : 0);
      }
      return diff == 0;
    }
  }
}
