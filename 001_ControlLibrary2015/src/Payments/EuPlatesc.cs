/*
 * Builds a signed payment request for the euplatesc.ro gateway from the order and customer
 * properties, posts it as a form, and returns the payment URL the gateway sends back.
 * GetPaymentLink collects the fields in a dictionary and copies the seven signed fields into a
 * two-column array. EuPlatescHASH turns that array and the merchant KEY into the fp_hash field,
 * and only then are the unsigned customer fields added. GenerateNonce supplies the random nonce
 * that is signed with the other fields. Errors from the HTTP exchange come back as a string
 * starting with "Eroare:", so callers must check that prefix to tell a URL from an error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;

namespace ControlLibrary2015.Payments
{
    public class EuPlatesc
    {
        /// <summary>
        /// KEY must be a hex string, because GetPaymentLink parses it two characters per byte into
        /// the HMAC key.
        /// </summary>
        public EuPlatesc(string mid,string key)
        {
            MID = mid;
            KEY = key;
        }
        public string MID { get; internal set; }
        public string KEY { get; internal set; }
        /// <summary>
        /// Sent to the gateway exactly as given and signed in that form, so the caller decides how
        /// the amount is formatted.
        /// </summary>
        public string Valoare { get; set; } = "0.00";
        public string Factura { get; set; } = "";
        public string Descriere { get; set; } = "";
        public string Nume { get; set; } = "";
        public string Prenume { get; set; } = "";
        public string Firma { get; set; } = "";
        public string Oras { get; set; } = "";
        public string Adresa { get; set; } = "";
        public string Email { get; set; } = "";
        public string Telefon { get; set; } = "";
        /// <summary>
        /// Blocks on the HTTP call through .Result, so the calling thread waits for the gateway.
        /// </summary>
        public string GetPaymentLink()
        {
            // Add throws on a repeated key, so each form field name may appear only once here.
            var MD = new Dictionary<string, string>();
            MD.Add("amount", Valoare);
            MD.Add("curr", "RON");
            MD.Add("invoice_id", Factura);
            MD.Add("order_desc", Descriere);
            MD.Add("merch_id", MID);
            // UTC timestamp for the signed fields.
            MD.Add("timestamp", DateTime.UtcNow.ToString("yyyyMMddHHmmss"));
            MD.Add("nonce", GenerateNonce());
            // The hash covers these values in this order, so reordering, adding or removing a row
            // changes fp_hash.
            var adata = new string[,] {
            { "amount", MD["amount"].ToString() },
            { "curr", MD["curr"].ToString() },
            { "invoice_id", MD["invoice_id"].ToString() },
            { "order_desc", MD["order_desc"].ToString() },
            { "merch_id", MD["merch_id"].ToString() },
            { "timestamp", MD["timestamp"].ToString() },
            { "nonce", MD["nonce"].ToString() } };

            var objHash = new EuPlatescHASH();
            // Must run after timestamp and nonce are set; the customer fields added after it are
            // not part of the signature.
            MD.Add("fp_hash", objHash.GetFP_HASH(KEY, adata));
            MD.Add("fname", Prenume);
            MD.Add("lname", Nume);
            MD.Add("company", Firma);
            MD.Add("city", Oras);
            MD.Add("add", Adresa);
            MD.Add("phone", Telefon);
            MD.Add("email", Email);
            MD.Add("generate_epid", "1");

            try
            {
                // ServicePointManager settings are process-wide, so these lines also affect every
                // later connection the process makes.
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                var client = new HttpClient();
                var content = new FormUrlEncodedContent(MD);
                var RequestResult = client.PostAsync(Properties.Settings.Default.ControlLibrary2015_ro_euplatesc_secure_tranzactd, content).Result.Content.ReadAsStringAsync().Result;
                // A body containing "testing_phase" maps to a fixed message. Any other body is
                // parsed as JSON, and only its URL is returned while CartID is ignored.
                if (RequestResult.Contains("testing_phase"))
                {
                    return "Eroare:Modulul de plati online nu a fost inca activat. Va rugam sa contactati euplatesc.ro!";
                }
                else
                {
                    var serializer = new JavaScriptSerializer();
                    return serializer.Deserialize<EuPlatescResponse>(RequestResult).URL;
                }
            }
            catch (Exception ex)
            {
                return "Eroare:" + ex.Message;
            }
        }

        /// <summary>
        /// Each round runs SHA1 over four random non-negative integers followed by "|" and extra.
        /// The 20-byte digest is 28 Base64 characters; removing '=', '/' and '+' leaves at most 27,
        /// so two rounds are usually needed. The result has only letters and digits.
        /// </summary>
        public static string GenerateNonce(string extra = "")
        {
            var nonce = "";
            using (var challange = SHA1.Create())
            using (var rnd = RandomNumberGenerator.Create())
            {
                var sb = new StringBuilder(1024);
                var buffer = new byte[4];
                while (nonce.Length < 32)
                {
                    // Clears the builder so each round hashes fresh random numbers rather than a
                    // growing string.
                    sb.Length = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        rnd.GetBytes(buffer);
                        // Masking with int.MaxValue clears the sign bit, so every number is
                        // written without a minus sign.
                        sb.Append(BitConverter.ToInt32(buffer, 0) & int.MaxValue);
                    }
                    sb.Append("|").Append(extra);
                    nonce += Convert.ToBase64String(challange.ComputeHash(Encoding.ASCII.GetBytes(sb.ToString()))).Replace("=", "").Replace("/", "").Replace("+", "");
                }
                // Cuts the concatenated rounds down to exactly 32 characters.
                nonce = nonce.Substring(0, 32);
            }
            return nonce;
        }
    }

    /// <summary>
    /// Computes fp_hash by building one string from the values. Each value is trimmed; null, blank
    /// or "\0" becomes "-", and anything else becomes its UTF-8 byte count followed by the value.
    /// For example, "RON" gives "3RON", an empty invoice gives "-", and "ă" gives "2ă". That string
    /// is hashed with HMAC-MD5 under the key bytes.
    /// </summary>
    internal class EuPlatescHASH
    {
        /// <summary>
        /// This overload signs every element of a one-dimensional array in order.
        /// </summary>
        public string GetFP_HASH(byte[] keyAsHexaByteArray, string[] adata)
            {
                var builder = new StringBuilder();
                foreach (string value in adata)
                {
                    if (value == null)
                    {
                        builder.Append("-".ToString());
                        continue;
                    }
                    if (value.Trim().Length == 0 || value.Trim().Equals("\0"))
                    {
                        builder.Append("-".ToString());
                        continue;
                    }
                    builder.Append(Encoding.UTF8.GetByteCount(value.Trim()));
                    builder.Append(value.Trim().ToString());
                }
                MemoryStream dataAfterConcat = new MemoryStream(Encoding.UTF8.GetBytes(builder.ToString()));
                HMACMD5 cryptoProvider = new HMACMD5()
                {
                    Key = keyAsHexaByteArray
                };
                // ByteArrayToString yields lowercase hex; ToUpper turns the 16-byte MD5 result
                // into 32 uppercase hex characters.
                return ByteArrayToString(cryptoProvider.ComputeHash(dataAfterConcat)).ToUpper();
            }
            public string GetFP_HASH(string keyAsHexaString, string[] adata)
            {
                return GetFP_HASH(StringToByteArray(keyAsHexaString), adata);
            }

            /// <summary>
            /// Only column 1 (the values) is signed; the field names in column 0 are ignored. For a
            /// two-column array, Length / 2 equals the row count.
            /// </summary>
            public string GetFP_HASH(byte[] keyAsHexaByteArray, string[,] adata)
            {
                var builder = new StringBuilder();
                for (int i = 0; i < adata.Length / 2; i++)
                {
                    var value = adata[i, 1];
                    if (value == null)
                    {
                        builder.Append("-".ToString());
                        continue;
                    }
                    if (value.Trim().Length == 0 || value.Trim().Equals("\0"))
                    {
                        builder.Append("-".ToString());
                        continue;
                    }
                    builder.Append(Encoding.UTF8.GetByteCount(value.Trim()));
                    builder.Append(value.Trim().ToString());
                }
                MemoryStream dataAfterConcat = new MemoryStream(Encoding.UTF8.GetBytes(builder.ToString()));
                HMACMD5 cryptoProvider = new HMACMD5()
                {
                    Key = keyAsHexaByteArray
                };
                return ByteArrayToString(cryptoProvider.ComputeHash(dataAfterConcat)).ToUpper();
            }
            public string GetFP_HASH(string keyAsHexaString, string[,] adata)
            {
                return GetFP_HASH(StringToByteArray(keyAsHexaString), adata);
            }

            /// <summary>
            /// Parses two hex characters per byte, so "0aFF" gives {0x0A, 0xFF}. A trailing odd
            /// character is dropped, and non-hex characters make byte.Parse throw.
            /// </summary>
            public static byte[] StringToByteArray(string hex)
            {
                return Enumerable.Range(0, hex.Length / 2)
                                 .Select(x => byte.Parse(hex.Substring(2 * x, 2), NumberStyles.HexNumber))
                                 .ToArray();
            }
            public static string ByteArrayToString(byte[] hex)
            {
                StringBuilder Result = new StringBuilder();

                foreach (byte x in hex)
                {
                    Result.Append(x.ToString("x2").ToLower());
                }
                return Result.ToString();
            }
            /// <summary>
            /// Produces a readable "{ index: value }" listing, one line per element; the hash is
            /// not built from it.
            /// </summary>
            public static String ArrayToString(string[] data)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("{");
                int index = 0;
                foreach (var str in data)
                {
                    sb.AppendLine(" " + index.ToString() + ": " + str);
                    index += 1;
                }
                sb.Append("}");
                return sb.ToString();
            }
            /// <summary>
            /// Same listing for a two-column array, writing name and value on each line.
            /// </summary>
            public static String ArrayToString(string[,] data)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("{");
                for (int i = 0; i < data.Length / 2; i++)
                {
                    var key = data[i, 0];
                    var value = data[i, 1];
                    sb.AppendLine(" " + key + ": " + value);
                }
                sb.Append("}");
                return sb.ToString();
            }
    }

    /// <summary>
    /// JavaScriptSerializer fills these properties by matching their names against the gateway's
    /// JSON keys.
    /// </summary>
    public class EuPlatescResponse
    {
        public string CartID { get; set; }
        public string URL { get; set; }
    }
}
