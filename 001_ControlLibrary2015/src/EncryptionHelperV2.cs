/*
 * Encrypts a string under a password and reverses it. Encrypt draws a random salt and IV and
 * stretches the password with PBKDF2 over that salt into an AES key and an HMAC key. It then
 * encrypts the UTF-8 text with AES-CBC and tags salt, IV and ciphertext with HMAC-SHA256,
 * returning Base64 of salt, IV, tag and ciphertext. Decrypt splits that layout, derives both keys
 * again in the same order, checks the tag before decrypting, and throws CryptographicException
 * when the tags differ.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ControlLibrary2015 {
  public static class EncryptionHelperV2  {
    /// <summary>
    /// Serves as the salt length, as each derived key's length and as the HMAC-SHA256 tag length,
    /// all 32 bytes, so the offsets in Decrypt rely on these staying equal.
    /// </summary>
    private const int SALTSIZE = 32;
    private const int IVSIZE = 16;
    /// <summary>
    /// PBKDF2 iteration count; Encrypt and Decrypt must agree on it, or the derived keys differ and
    /// every tag check fails.
    /// </summary>
    private const int ITERATIONS = 100000;

    /// <summary>
    /// Reversibly encrypts a string.
    /// </summary>
    public static string Encrypt(string clearText, string password) {
      byte[] salt = new byte[SALTSIZE];
      byte[] iv = new byte[IVSIZE];

      using(RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider()) {
        rng.GetBytes(salt);
        rng.GetBytes(iv);
      }

      // A fresh salt and IV per call make the same text and password produce different output each
      // time.
      using(Rfc2898DeriveBytes rfcDeriveBytes = new Rfc2898DeriveBytes(password, salt, ITERATIONS)) {
        // Both GetBytes calls read one continuing derived stream: the first 32 bytes become the
        // AES-256 key and the next 32 the HMAC key, so Decrypt must request them in this order.
        byte[] aesKey      = rfcDeriveBytes.GetBytes(SALTSIZE);
        byte[] hmacSHA512Key = rfcDeriveBytes.GetBytes(SALTSIZE);

        byte[] encryptedData;

        using(Aes aes = Aes.Create()) {
          aes.Key = aesKey;
          aes.IV = iv;
          aes.Mode = CipherMode.CBC;
          aes.Padding = PaddingMode.PKCS7;

          // Encrypt data first
          using(MemoryStream memoryStream = new MemoryStream()) {
            using(ICryptoTransform encryptTransform = aes.CreateEncryptor()) {
              using(CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptTransform, CryptoStreamMode.Write)) {
                byte[] bytes = Encoding.UTF8.GetBytes(clearText);
                cryptoStream.Write(bytes, 0, bytes.Length);
              }
            }
            encryptedData = memoryStream.ToArray();
          }

          // Compute hMAC for salt + iv + encrypted text, then output salt + iv + hMac + encryptedtext
          using(HMACSHA256 hmacSHA512 = new HMACSHA256(hmacSHA512Key)) {
            byte[] saltIVEncryptedData = Combine(salt, iv, encryptedData);

            byte[] hMac = hmacSHA512.ComputeHash(saltIVEncryptedData);
            // Layout is salt (32), IV (16), tag (32), then ciphertext; for example "hi" is 2 UTF-8
            // bytes, padded to one 16-byte block, giving 96 bytes and a 128-character Base64
            // string.
            byte[] hMacSaltIVEncryptedData = Combine(salt, iv, hMac, encryptedData);

            return Convert.ToBase64String(hMacSaltIVEncryptedData);
          }
        }
      }
    }

    /// <summary>
    /// Reverses the encryption.
    /// </summary>
    public static string Decrypt(string base64Input, string password) {
      // read back everything
      byte[] hMacSaltIVEncryptedData = Convert.FromBase64String(base64Input);

      byte[] salt = new byte[SALTSIZE];
      byte[] iv   = new byte[IVSIZE];
      byte[] hMac = new byte[SALTSIZE];
      // The ciphertext is whatever follows the 80-byte header; input shorter than 80 bytes makes
      // this size negative and the allocation throws.
      byte[] encryptedData = new byte[(hMacSaltIVEncryptedData.Length - SALTSIZE - IVSIZE - SALTSIZE)];

      Buffer.BlockCopy(hMacSaltIVEncryptedData, 0, salt, 0, SALTSIZE);
      Buffer.BlockCopy(hMacSaltIVEncryptedData, SALTSIZE, iv, 0, IVSIZE);
      Buffer.BlockCopy(hMacSaltIVEncryptedData, (SALTSIZE + IVSIZE), hMac, 0, SALTSIZE);
      Buffer.BlockCopy(hMacSaltIVEncryptedData, (SALTSIZE + IVSIZE + SALTSIZE), encryptedData, 0, encryptedData.Length);

      using(Rfc2898DeriveBytes rfcDeriveBytes = new Rfc2898DeriveBytes(password, salt, ITERATIONS)) {
        byte[] aesKey = rfcDeriveBytes.GetBytes(SALTSIZE);

        // This second GetBytes call yields the HMAC key, matching the order used in Encrypt.
        using(HMACSHA256 hmacSHA512 = new HMACSHA256(rfcDeriveBytes.GetBytes(SALTSIZE))) {
          // check HMAC
          byte[] saltIVCipherText = Combine(salt, iv, encryptedData);
          byte[] computedHMAC = hmacSHA512.ComputeHash(saltIVCipherText);
          // The tag is checked before any decryption, so a wrong password or an altered byte ends
          // here rather than as a padding error.
          if(!FixedTimeEquals(hMac, computedHMAC)) throw new CryptographicException("Data has been tampered with or incorrect password.");
        }

        using(Aes aes = Aes.Create()) {
          aes.Key = aesKey;
          aes.IV = iv;
          aes.Mode = CipherMode.CBC;
          aes.Padding = PaddingMode.PKCS7;

          // Decrypt data
          using(MemoryStream memoryStream = new MemoryStream()) {
            using(ICryptoTransform decryptTransform = aes.CreateDecryptor()) {
              using(CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptTransform, CryptoStreamMode.Write)) {
                cryptoStream.Write(encryptedData, 0, encryptedData.Length);
              }
            }
            return Encoding.UTF8.GetString(memoryStream.ToArray());
          }
        }
      }
    }

    private static byte[] Combine(params byte[][] arrays) {
      // Calculate the total length
      int totalLength = 0;
      foreach(byte[] array in arrays)
        totalLength += array.Length;

      // Create a new array to store all elements
      byte[] result = new byte[totalLength];

      // Copy elements from each array to the result array
      int offset = 0;
      foreach(byte[] array in arrays) {
        Buffer.BlockCopy(array, 0, result, offset, array.Length);
        offset += array.Length;
      }

      return result;
    }

    private static bool FixedTimeEquals(byte[] a, byte[] b) {
      // Seeding diff with the XOR of the lengths makes differing lengths compare unequal; the loop
      // then visits every shared byte without exiting early.
      uint diff = (uint)a.Length ^ (uint)b.Length;
      for(int i = 0; i < a.Length && i < b.Length; i++)
        diff |= (uint)a[i] ^ (uint)b[i];
      return diff == 0;
    }
  }
}
