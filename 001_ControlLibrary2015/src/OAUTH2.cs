/*
 * Obtains and refreshes OAuth2 access tokens for ANAF.SPV using HttpWebRequest. GetAccesToken
 * sends a GET to the authorization URL, follows redirects and reads the authorization code from
 * the final redirect query. On the non-IsNetCore path it also attaches a client certificate. It
 * then hands the code to GetAccesTokenFromCodeAsync, which POSTs it to the token URL.
 * RefreshAccesTokenAsync POSTs a refresh token with Basic client credentials. None of these
 * methods throws on failure: each returns a Token with IsValid false and ErrorMessage set, and the
 * overloads without endpoint parameters read credentials and URLs from ANAF.SPV.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace ControlLibrary2015
{
public static class OAUTH2
    {
        /// <summary>
        /// Returned by every token method here for success and failure alike, so IsValid and
        /// ErrorMessage carry the outcome instead of exceptions.
        /// </summary>
        public class Token
        {
            /// <summary>
            /// Set by GetAccesToken to the client certificate sent with the authorization request,
            /// or null when none was added.
            /// </summary>
            public X509Certificate2 SelectedCertificate { get; set; }
            [JsonProperty("access_token")]
            public string AccessToken { get; set; }

            [JsonProperty("token_type")]
            public string TokenType { get; set; }

            /// <summary>
            /// Lifetime in seconds as sent by the server; GetAccesTokenFromCodeAsync adds it to the
            /// current time to get ExpirationDate.
            /// </summary>
            [JsonProperty("expires_in")]
            public int ExpiresIn { get; set; }

            [JsonProperty("refresh_token")]
            public string RefreshToken { get; set; }

            /// <summary>
            /// Local time computed when a code is exchanged; e.g. an expires_in of 3600 received at
            /// 10:00 gives 11:00.
            /// </summary>
            public DateTime ExpirationDate { get; set; }

            /// <summary>
            /// Defaults to true so a Token deserialized from a token response counts as valid; each
            /// method first creates its own failure token with this set to false.
            /// </summary>
            public bool IsValid { get; set; } = true;

            public string ErrorMessage { get; set; } = "";
        }

        /// <summary>
        /// Shape of an OAuth2 error body; Newtonsoft.Json matches names case-insensitively, so an
        /// error_description key fills Error_Description, which is the only property read.
        /// </summary>
        private class Oauth2Error
        {
            public string Error { get; set; }
            public string Error_Description { get; set; }
        }


        /// <summary>
        /// Uses the ANAF.SPV settings for every endpoint and credential.
        /// </summary>
        public static async Task<Token> GetAccesToken(bool isJWT = false)
        {
            return await GetAccesToken(ANAF.SPV.client_id, ANAF.SPV.client_secret, ANAF.SPV.redirect_url, ANAF.SPV.authorizationURL, ANAF.SPV.tokenURL, isJWT);
        }
        public static async Task<Token> GetAccesToken(string client_id, string client_secret, string redirect_url, string authorizationUrl, string token_url, bool isJWT = false)
        {
            NETCore.PrintMessage("GetAccesTokenAsync");
            Token token = new Token();
            // Starts invalid so every early return below reports failure without further changes.
            token.IsValid = false;
            try
            {
                // Builds the authorization-code request; redirect_url is URL-encoded because it is
                // itself a URL placed inside this query string.
                string authorizationUri = authorizationUrl + "?response_type=code&client_id=" + client_id + "&redirect_uri=" + HttpUtility.UrlEncode(redirect_url);
                if (isJWT == true)
                {
                    // Asks for a JWT-formatted token; the same isJWT flag is passed on so the code
                    // exchange sends it again to the token URL.
                    authorizationUri += "&token_content_type=jwt";
                }
                var request = (HttpWebRequest)WebRequest.Create(authorizationUri);
                // Accepts the server certificate only when TLS validation reported no policy
                // errors.
                request.ServerCertificateValidationCallback = (sender, certificate, chain, policyErrors) => policyErrors == SslPolicyErrors.None;
                // ANAF.SPV.Timeout is in seconds, since HttpWebRequest.Timeout takes milliseconds;
                // e.g. 30 becomes 30000.
                request.Timeout = ControlLibrary2015.ANAF.SPV.Timeout * 1000;
                request.KeepAlive = true;
                request.Method = "GET";
                // Redirects are followed so ResponseUri ends at redirect_url carrying the code or
                // error in its query; the cookie container keeps cookies set along the redirect
                // chain.
                request.AllowAutoRedirect = true;
                request.CookieContainer = new CookieContainer();
                // A client certificate is chosen and attached only when IsNetCore is false;
                // otherwise the request carries none and SelectedCertificate ends up null.
                if (!Functions.IsNetCore())
                {
                    var x509Certificate2Ex = new X509Certificate.X509Certificate2Ex();
                    x509Certificate2Ex.GetCertificate(false, false, false);
                    // An invalid result from the certificate picker ends the flow with a
                    // cancellation message before any request is sent.
                    if (!x509Certificate2Ex.IsValid)
                    {
                        token.ErrorMessage = "Operatia a fost anulata.";
                        return token;
                    }
                    request.ClientCertificates.Add(x509Certificate2Ex.SelectedCertificate);
                }
                HttpWebResponse response = null;
                try
                {
                    // Both branches yield the same response; they differ only in whether the
                    // thread blocks while waiting.
                    if (Functions.IsNetCore())
                    {
                        response = (HttpWebResponse)await request.GetResponseAsync();
                    }
                    else
                    {
                        response = (HttpWebResponse)request.GetResponse();
                    }

                }
                catch (Exception ex)
                {
                    // Any failure here, including HTTP error statuses that HttpWebRequest raises
                    // as WebException, becomes an error token wrapping the full exception message.
                    token.IsValid = false;
                    token.ErrorMessage = "Eroare generare cod de acces SPV." + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
                    return token;
                }
                // The outcome is judged from the final redirected URI's query, not from the body;
                // access_denied is reported as the certificate not being enrolled.
                if (response.ResponseUri.Query.Contains("access_denied"))
                {
                    token.IsValid = false;
                    token.ErrorMessage = "Certificatul nu este inrolat in SPV pentru transmiterea EFactura. Incercati mai tarziu sau luati legatura cu ANAF.";
                    return token;
                }
                // Without a code, the body is treated as a JSON OAuth2 error. An unparseable body
                // is logged and returned verbatim as the message, and an error without a
                // description gets a generic troubleshooting text.
                if (response.ResponseUri.Query.Contains("code=") == false)
                {
                    token.IsValid = false;
                    string json = new StreamReader(response.GetResponseStream()).ReadToEnd();
                    Oauth2Error oauth2Error = null;
                    try
                    {
                        oauth2Error = JsonConvert.DeserializeObject<Oauth2Error>(json);

                    }
                    catch (Exception)
                    {
                        Functions.AddToLogAsync("Eroare la preluarea tokenului de acces la preluarea codului de autorizare." + Environment.NewLine + json);
                        token.ErrorMessage = json;
                        return token;
                    }
                    if (Functions.IsNullOrEmpty(oauth2Error?.Error_Description))
                    {
                        token.ErrorMessage = @"Eroare la preluarea codului de autorizare." + Environment.NewLine +
                       "Cauze posibile" +
                       "1. Antivirusul blocheaza legatura programului cu site-ul ANAF." + Environment.NewLine +
                       "Solutie: dezactivati temporar antivirusul sau adaugati programul in lista de exceptii." + Environment.NewLine +
                       "2. Certificatul nu este configurat pentru transmiterea EFactura." + Environment.NewLine +
                       "Solutie: luati legatura cu ANAF.";
                    }
                    else
                    {
                        token.ErrorMessage = oauth2Error?.Error_Description;
                    }
                    return token;
                }
                // Removes the leading ?code= from the query and passes the rest as the code; e.g.
                // ?code=abc123 yields abc123. The exchange replaces token, so its IsValid and
                // ErrorMessage become the result.
                token = await GetAccesTokenFromCodeAsync(response.ResponseUri.Query.Replace("?code=", "").Trim(), client_id, client_secret, redirect_url, isJWT, token_url);
                // Set after the exchange because the exchange returns a new Token object that
                // would not carry it otherwise.
                token.SelectedCertificate = request.ClientCertificates.Count > 0 ? (X509Certificate2)request.ClientCertificates[0] : null;
                response.Close();
                return token;
            }
            catch (Exception ex)
            {
                // Catches anything not handled above, e.g. an invalid URI rejected by
                // WebRequest.Create.
                token.IsValid = false;
                token.ErrorMessage = Functions.GetFullErrorMessage(ex, true);
            }
            return token;
        }
        /// <summary>
        /// Synchronous wrapper that blocks on Result; it uses the ANAF.SPV credentials and, through
        /// the null token_url default, ANAF.SPV.tokenURL.
        /// </summary>
        public static Token GetAccesTokenFromCode(string code, bool isJWT = false)
        {
            return GetAccesTokenFromCodeAsync(code, ANAF.SPV.client_id, ANAF.SPV.client_secret, ANAF.SPV.redirect_url, isJWT).Result;
        }
        public static async Task<Token> GetAccesTokenFromCodeAsync(string code, bool isJWT = false)
        {
            return await GetAccesTokenFromCodeAsync(code, ANAF.SPV.client_id, ANAF.SPV.client_secret, ANAF.SPV.redirect_url, isJWT);
        }
        /// <summary>
        /// Exchanges an authorization code for a token at token_url (default: the ANAF token URI).
        /// </summary>
        public static async Task<Token> GetAccesTokenFromCodeAsync(string code, string client_id, string client_secret, string redirect_url, bool isJWT = false, string token_url = null)
        {
            // Form body for the authorization_code grant; redirect_uri is encoded the same way as
            // in the authorization request.
            string data = "grant_type=authorization_code&code=" + code + "&client_id=" + client_id + "&client_secret=" + client_secret + "&redirect_uri=" + HttpUtility.UrlEncode(redirect_url);
            if (isJWT == true)
            {
                data += "&token_content_type=jwt";
            }
            string uri = token_url ?? ANAF.SPV.tokenURL;
            Token token = new Token();
            token.IsValid = false;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.ServerCertificateValidationCallback = (sender, certificate, chain, policyErrors) => policyErrors == SslPolicyErrors.None;
                request.Timeout = ControlLibrary2015.ANAF.SPV.Timeout * 1000;
                request.KeepAlive = true;
                request.Method = "POST";
                request.AllowAutoRedirect = true;
                request.ContentType = "application/x-www-form-urlencoded";
                request.CookieContainer = new CookieContainer();
                // The body is written before the response is requested; a connection failure while
                // opening the request stream lands in the outer catch.
                Stream stream = request.GetRequestStream();
                byte[] bytes = Encoding.UTF8.GetBytes(data);
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
                HttpWebResponse response = null;
                try
                {
                    if (Functions.IsNetCore())
                    {
                        response = (HttpWebResponse)await request.GetResponseAsync();
                    }
                    else
                    {
                        response = (HttpWebResponse)request.GetResponse();
                    }
                }
                catch (WebException wex) when ((wex.Response as HttpWebResponse)?.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    response = (HttpWebResponse)wex.Response;
                }
                string json; using (StreamReader sr = new StreamReader(response.GetResponseStream())) json = sr.ReadToEnd();
                // A 400 means the grant was rejected; the message falls back to a generic text
                // when the body has no error_description or is not JSON.
                if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                {
                    token.IsValid = false;
                    Oauth2Error oauth2Error = null;
                    try
                    {
                        oauth2Error = JsonConvert.DeserializeObject<Oauth2Error>(json);
                    }
                    catch (Exception)
                    {
                        Functions.AddToLogAsync("Eroare la preluarea tokenului de acces dupa preluarea codului de autorizare" + Environment.NewLine + json);
                    }
                    token.ErrorMessage = oauth2Error?.Error_Description ?? "A aparut o eroare la preluarea token-ului de acces.";
                    return token;
                }
                try
                {
                    // Deserialization replaces the invalid starter token, so a successful parse
                    // yields IsValid true from the property default.
                    token = JsonConvert.DeserializeObject<Token>(json);
                    token.ExpirationDate = DateTime.Now.AddSeconds(token.ExpiresIn);
                }
                catch (Exception ex)
                {
                    token.IsValid = false;
                    token.ErrorMessage = Functions.GetFullErrorMessage(ex, true);
                }
            }
            catch (Exception ex)
            {
                token.IsValid = false;
                token.ErrorMessage = Functions.GetFullErrorMessage(ex, true);
            }
            return token;
        }
        public static async Task<Token> RefreshAccesTokenAsync(string client_id, string client_secret, string refreshToken, string refreshTokenUrl = null)
        {
            Token token = new Token();
            token.IsValid = false;
            try
            {
                HttpWebRequest request = null;
                HttpWebResponse response = null;
                // The token endpoint defaults to ANAF.SPV.tokenURL when no refresh URL is given.
                request = (HttpWebRequest)WebRequest.Create(refreshTokenUrl ?? ANAF.SPV.tokenURL);
                request.ServerCertificateValidationCallback = (sender, certificate, chain, policyErrors) => policyErrors == SslPolicyErrors.None;
                request.Timeout = ControlLibrary2015.ANAF.SPV.Timeout * 1000;
                request.KeepAlive = true;
                request.Method = "POST";
                request.AllowAutoRedirect = true;
                request.ContentType = "application/x-www-form-urlencoded";
                request.CookieContainer = new CookieContainer();
                // Client credentials travel in a Basic header here rather than in the form body;
                // e.g. client_id a and secret b give "a:b", encoded as YTpi.
                string authInfo = client_id + ":" + client_secret;
                byte[] authInfoBase64 = System.Text.Encoding.ASCII.GetBytes(authInfo);
                request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(authInfoBase64));
                string data = "refresh_token=" + refreshToken + "&grant_type=refresh_token";
                Stream stream = request.GetRequestStream();
                byte[] bytes = Encoding.UTF8.GetBytes(data);
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
                try
                {
                    if (Functions.IsNetCore())
                    {
                        response = (HttpWebResponse)await request.GetResponseAsync();
                    }
                    else
                    {
                        response = (HttpWebResponse)request.GetResponse();
                    }
                }
                catch (WebException wex)
                {
                    // Every WebException is turned into its attached response so the status switch
                    // below can interpret the error code.
                    response = (HttpWebResponse)wex.Response;
                }
                string json; using (StreamReader sr = new StreamReader(response.GetResponseStream())) json = sr.ReadToEnd();
                switch (response.StatusCode)
                {
                    // 401 and 400 both carry an OAuth2 error body and share the same handling.
                    case System.Net.HttpStatusCode.Unauthorized:
                    case System.Net.HttpStatusCode.BadRequest:
                        token.IsValid = false;
                        Oauth2Error oauth2Error = null;
                        try
                        {
                            oauth2Error = JsonConvert.DeserializeObject<Oauth2Error>(json);
                        }
                        catch (Exception)
                        {
                            Functions.AddToLogAsync("Eroare la actualizarea tokenului de acces." + Environment.NewLine + json);
                        }
                        token.ErrorMessage = oauth2Error?.Error_Description ?? "A aparut o eroare la actualizarea token-ului de acces.";
                        break;
                    // A 404 gets a fixed message, and its body is not parsed.
                    case System.Net.HttpStatusCode.NotFound:
                        token.ErrorMessage = "Token-ul de refresh nu este valid.";
                        break;
                    default:
                        // Any other status, including errors other than 400, 401 and 404, is parsed as
                        // a token. ExpirationDate is not set on this path.
                        try
                        {
                            token = JsonConvert.DeserializeObject<Token>(json);
                        }
                        catch (Exception ex)
                        {
                            token.IsValid = false;
                            token.ErrorMessage = Functions.GetFullErrorMessage(ex, true);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                token.IsValid = false;
                token.ErrorMessage = Functions.GetFullErrorMessage(ex, true);
            }
            return token;
        }
        /// <summary>
        /// Applies the same rule as the inline lambdas: the server certificate passes only when
        /// there are no SSL policy errors.
        /// </summary>
        private static bool CertificateValidationCallBack(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
