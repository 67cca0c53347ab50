// Stand-in for ANAF's OAuth2 sign-in (logincert.anaf.ro/anaf-oauth2/v1/authorize and /token) used by
// ControlLibrary2015.OAUTH2 and ANAF.SPV. A sign-in stand-in on 127.0.0.1 only: one registered client
// (id, secret, redirect URI) whose user may act for the CUIs given; authorize redirects to the
// redirect URI with a one-time code, and the token endpoint is the only place tokens come from
// (authorization_code and refresh_token grants). AnafApi asks it which tokens are valid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs
{
    public class AnafLogin : HttpStub
    {
        private class Grant
        {
            public string AccessToken;
            public string RefreshToken;
            public string RedirectUri;
            public bool Jwt;
        }

        private readonly string _clientId;
        private readonly string _clientSecret;
        private readonly string _redirectUri;
        private readonly string[] _cuis;
        private readonly Dictionary<string, Grant> _codes = new Dictionary<string, Grant>();
        private readonly List<Grant> _grants = new List<Grant>();
        private readonly Random _random = new Random();

        public AnafLogin(int port, string clientId, string clientSecret, string redirectUri, params string[] cuis)
        {
            _clientId = clientId;
            _clientSecret = clientSecret;
            _redirectUri = redirectUri;
            _cuis = cuis;
            Start("http://127.0.0.1:" + port + "/");
        }

        /// <summary>
        /// The CUIs a live access token may act for; null for a token this server did not issue or
        /// that has expired or been replaced by a refresh.
        /// </summary>
        public string[] CuisOf(string accessToken)
        {
            lock (_grants)
                return _grants.Exists(g => g.AccessToken == accessToken) ? _cuis : null;
        }

        /// <summary>
        /// Path and query of the last token request.
        /// </summary>
        public string LastTokenRequest { get; private set; } = "";

        /// <summary>
        /// Lets an access token lapse, as time would; its refresh token stays usable.
        /// </summary>
        public void Expire(string accessToken)
        {
            lock (_grants)
                _grants.ForEach(g => { if (g.AccessToken == accessToken) g.AccessToken = null; });
        }

        protected override void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            if (path == "/anaf-oauth2/v1/authorize" && request.HttpMethod == "GET")
                Authorize(context);
            else if (path == "/anaf-oauth2/v1/token" && request.HttpMethod == "POST")
                Token(context);
            else if (path == new Uri(_redirectUri).AbsolutePath && request.HttpMethod == "GET")
                Reply(context, 200, "text/plain", "Autorizare primita.");
            else
                Reply(context, 404, "text/plain", "Not found");
        }

        /// <summary>
        /// Hands out a code at once, with no sign-in or consent page; an OAuth2 authorization
        /// server (RFC 6749) authenticates the resource owner at this endpoint before it redirects.
        /// </summary>
        private void Authorize(HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            if (query["client_id"] != _clientId)
            {
                Error(context, 400, "invalid_client", "Clientul " + query["client_id"] + " nu este inregistrat.");
                return;
            }
            if (query["response_type"] != "code" || query["redirect_uri"] != _redirectUri)
            {
                Error(context, 400, "invalid_request", "Parametrii response_type sau redirect_uri nu sunt corecti.");
                return;
            }
            string code = NewToken();
            lock (_codes)
                _codes[code] = new Grant { RedirectUri = query["redirect_uri"], Jwt = query["token_content_type"] == "jwt" };
            context.Response.Redirect(_redirectUri + "?code=" + code);
            context.Response.Close();
        }

        private void Token(HttpListenerContext context)
        {
            LastTokenRequest = context.Request.Url.PathAndQuery;
            Dictionary<string, string> form;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                form = ParseForm(reader.ReadToEnd());
            string grantType = Field(form, "grant_type");
            Grant grant;
            if (grantType == "authorization_code")
            {
                if (Field(form, "client_id") != _clientId || Field(form, "client_secret") != _clientSecret)
                {
                    Error(context, 400, "invalid_client", "Datele clientului nu sunt corecte.");
                    return;
                }
                lock (_codes)
                {
                    // A code is good for one exchange only.
                    if (!_codes.TryGetValue(Field(form, "code"), out grant) || grant.RedirectUri != Field(form, "redirect_uri"))
                    {
                        Error(context, 400, "invalid_grant", "Codul de autorizare nu este valid.");
                        return;
                    }
                    _codes.Remove(Field(form, "code"));
                }
                grant.Jwt |= Field(form, "token_content_type") == "jwt";
                grant.RefreshToken = NewToken();
                lock (_grants)
                    _grants.Add(grant);
            }
            else if (grantType == "refresh_token")
            {
                // Client credentials come in the Basic header here, so a wrong pair is 401 (RFC 6749 5.2).
                string basic = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(_clientId + ":" + _clientSecret));
                if (context.Request.Headers["Authorization"] != basic)
                {
                    Error(context, 401, "invalid_client", "Datele clientului nu sunt corecte.");
                    return;
                }
                lock (_grants)
                    grant = _grants.Find(g => g.RefreshToken == Field(form, "refresh_token"));
                if (grant == null)
                {
                    Error(context, 400, "invalid_grant", "Token-ul de refresh nu este valid.");
                    return;
                }
            }
            else
            {
                Error(context, 400, "unsupported_grant_type", "grant_type " + grantType + " nu este suportat.");
                return;
            }
            // Tokens here are not tied to time. expires_in is only reported, and an access token
            // stays good until Expire or a refresh replaces it, whereas an OAuth2 server stops
            // accepting it after expires_in seconds.
            lock (_grants)
                grant.AccessToken = grant.Jwt ? NewJwt() : NewToken();
            Reply(context, 200, "application/json", "{\"access_token\":\"" + grant.AccessToken + "\",\"token_type\":\"Bearer\",\"expires_in\":7776000,\"refresh_token\":\"" + grant.RefreshToken + "\"}");
        }

        private static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : "";
        }

        private string NewToken()
        {
            byte[] bytes = new byte[24];
            lock (_random)
                _random.NextBytes(bytes);
            return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
        }

        private string NewJwt()
        {
            Func<string, string> part = text => Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return part("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + part("{\"client_id\":\"" + _clientId + "\",\"jti\":\"" + NewToken() + "\"}") + ".";
        }

        private static void Error(HttpListenerContext context, int status, string error, string description)
        {
            Reply(context, status, "application/json", "{\"error\":\"" + error + "\",\"error_description\":\"" + description + "\"}");
        }
    }
}
