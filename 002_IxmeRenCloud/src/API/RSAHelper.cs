/*
 * Splits a key file into a PEM RSA private key block and the text lines after it. ParseRSAFile
 * puts the key in an RSAKeyInfo, along with the first trailing line as Instance and a test flag
 * from the third line; an empty file sets Succes to false.
 */
using System;
using System.IO;
using System.Linq;

namespace IxmeRen.Cloud.API
{
   public static class RSAHelper
   {

      public static RSAKeyInfo ParseRSAFile(string rsaFile)
      {
         var rsaKey = new RSAKeyInfo();
         var privateKey = "";
         // FileShare.ReadWrite lets the file be read while another process has it open for
         // writing.
         using (var fileStream = File.Open(rsaFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
         {
            using (var streamReader = new StreamReader(fileStream))
            {
               privateKey = streamReader.ReadToEnd();
            }

         }

         if (privateKey != "")
         {
            var info = privateKey.Substring(privateKey.IndexOf("-----END RSA PRIVATE KEY-----") + "-----END RSA PRIVATE KEY-----".Length);
            // The key is the text before the trailing info, so it keeps the end marker.
            rsaKey.RSAKey = privateKey.Substring(0, privateKey.Length - info.Length);
            // Empty entries are dropped, so blank lines are not counted and rsaInfo[2] is the
            // third non-blank line.
            var rsaInfo = info.Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
            var rsaInfoCount = rsaInfo.Count();
            if (rsaInfoCount == 1)
            {
               rsaKey.Instance = rsaInfo[0];
            }
            else if (rsaInfoCount > 1)
            {
               rsaKey.Instance = rsaInfo[0];
               if (rsaInfoCount > 2)
               {
                  // The check ignores case and surrounding spaces, so " Test " sets IsTest.
                  rsaKey.IsTest = rsaInfo[2].Trim().ToLower() == "test";
               }
            }
         }
         else
         {
            rsaKey.Succes = false;
            rsaKey.Message = "Fisierul este gol";
         }

         return rsaKey;
      }

      public class RSAKeyInfo
      {
         public bool IsTest
         {
            get; set;
         }
         public bool Succes { get; set; } = true;
         public string Message { get; set; } = "";

         public string RSAKey { get; set; } = "";
         public string Instance { get; set; } = "";
      }
   }
}
