using System;
using System.Net;
using System.IO;
using System.Web;
using System.Collections.Generic;
using System.Diagnostics;
using Mitano.Common;
using System.Text;
using System.Collections.Specialized;

/// <summary>
/// Handles the MSLive Passport connection.
/// </summary>
public class PassportConnection
{
    /// <summary>
    /// This holds a request before it is built, so the same spec can be turned into a fresh
    /// HttpWebRequest again after Passport sign-in.
    /// </summary>
    protected class InternalWebRequest
    {
        public string Url;
        public string Verb;
        public string Data;
        public string ContentType;
        public NameValueCollection Headers;

        public InternalWebRequest(string verb, string url)
        {
            Url = url;
            Verb = verb;
            Data = null;
            ContentType = null;
            Headers = new NameValueCollection();
        }
    }

    /// <summary>
    /// Holds the auth url.
    /// </summary>
    private Uri _Uri;

    /// <summary>
    /// Holds the cookies.
    /// </summary>
    private CookieContainer _Cookies;

    /// <summary>
    /// Holds the user name.
    /// </summary>
    private string _UserName;

    /// <summary>
    /// Holds the password.
    /// </summary>
    private string _Password;

    /// <summary>
    /// Holds the parameters.
    /// </summary>
    private string _PassportParams;
    private string _PassportLocation;

    /// <summary>
    /// Gets or sets the user's agent string.
    /// </summary>
    public string UserAgent { get; set; }

    /// <summary>
    /// Creates a new instance of the PassportConnection class.
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="password"></param>
    public PassportConnection(string userName, string password)
    {
        _UserName = userName;
        _Password = password;

        // One cookie container is shared by every request from this connection, so cookies set
        // during sign-in travel with later requests.
        _Cookies = new CookieContainer();
        _PassportParams = null;
        _PassportLocation = null;

        // This value is sent as the user agent on every request built by CreateRequest.
        UserAgent = "Microsoft-WebDAV-MiniRedir/6.1.7600";
    }

    /// <summary>
    /// Gets information from SkyDrive.com folder.
    /// </summary>
    /// <param name="url">The WebDAV url in the account folder.</param>
    /// <returns></returns>
    public HttpWebResponse SendRequest(string url)
    {
        return (SendRequest(new InternalWebRequest("GET", url)));
    }

    /// <summary>
    /// Gets information from SkyDrive.com folder. This version allows for chaning the request Verb.
    /// </summary>
    /// <param name="url">The WebDAV url in the account folder.</param>
    /// <param name="verb">The request Verb, typically GET SEARCH MOVE COPY DELETE or something like it.</param>
    /// <returns></returns>
    public HttpWebResponse SendRequest(string url, string verb)
    {
        return (SendRequest(new InternalWebRequest(verb, url)));
    }

    /// <summary>
    /// Encodes the inner xml for a SOAP operation in a full SOAP envelope, and sends it
    /// as a POST request to the specified url, with the appropriate SOAPAction header.
    /// </summary>
    /// <param name="url">The url of the SkyDrive SOAP interface.</param>
    /// <param name="soapAction">The SOAP action header value.</param>
    /// <param name="soapEnvelope">The XML string of the SOAP envelope.</param>
    /// <returns></returns>
    public HttpWebResponse SendSoapRequest(string url, string soapAction, string soapEnvelope)
    {
        InternalWebRequest r = new InternalWebRequest("POST", url);
        r.ContentType = "text/xml; charset=utf-8";
        r.Data = soapEnvelope;
        r.Headers["SOAPAction"] = soapAction;

        return (SendRequest(r));
    }

    /// <summary>
    /// Gets the response data to a string.
    /// </summary>
    /// <param name="resp"></param>
    /// <returns></returns>
    public static string GetResponseData(HttpWebResponse resp)
    {
        // The second argument lets the reader detect the encoding from a byte order mark.
        StreamReader sr = new StreamReader(resp.GetResponseStream(), true);
        string data = sr.ReadToEnd();
        sr.Close();

        return (data);
    }

    /// <summary>
    /// This function is a wrapper around HttpWebRequest. It sets up some parameters that apply
    /// to every request that we send to SkyDrive, and performs some nice error handling.
    /// </summary>
    /// <param name="spec">Specifies the request parameters, including Verb and Url.</param>
    /// <returns></returns>
    protected HttpWebRequest CreateRequest(InternalWebRequest spec)
    {
        HttpWebRequest w = (HttpWebRequest)WebRequest.Create(spec.Url);
        w.Method = spec.Verb;
        // Redirects are not followed, so a challenge response keeps its WWW-Authenticate and
        // Location headers for CheckPassportAuthentication.
        w.AllowAutoRedirect = false;
        w.PreAuthenticate = false;
        w.CookieContainer = _Cookies;
        w.KeepAlive = true;
        w.UserAgent = UserAgent;
        w.Headers.Add("translate", "f");
        foreach (string name in spec.Headers)
        {
            w.Headers.Add(name, spec.Headers[name]);
        }
        if (spec.ContentType != null)
        {
            w.ContentType = spec.ContentType;
        }

        // The body is written here, before the response is requested. ContentType is set above
        // because headers cannot change once the request stream is open.
        if (spec.Data != null)
        {
            StreamWriter sw = new StreamWriter(w.GetRequestStream(), UTF8Encoding.UTF8);
            sw.Write(spec.Data);
            sw.Close();
        }

        return(w);
    }

    /// <summary>
    /// This wraps CreateRequest() using an InternalWebRequest object to handling
    /// MSLive passport authentication porotocols.
    /// </summary>
    /// <param name="reqSpec"></param>
    /// <returns></returns>
    protected HttpWebResponse SendRequest(InternalWebRequest reqSpec)
    {
        // _Uri records the url of the latest request. GetPassportToken sends it as OrgUrl, so it
        // must be set before the challenge is handled.
        _Uri = new Uri(reqSpec.Url);

        try
        {
            HttpWebRequest req = CreateRequest(reqSpec);
            HttpWebResponse resp = SendRequest(req);

            if (CheckPassportAuthentication(resp))
            {
                // The challenge is closed first, or its connection stays taken.
                resp.Close();

                // Passport authentication is required
                string loginUrl = GetPassportLoginUrl();
                string token = GetPassportToken(loginUrl);

                // Current LiveDrive
                req = CreateRequest(reqSpec);
                // For a token "abc" this header reads "Passport1.4 from-PP=abc".
                string head = string.Format("Passport1.4 from-PP={0}", token);
                req.Headers.Add("Authorization", head);

                // The retry is sent directly, so a second challenge is returned to the caller
                // rather than handled again.
                resp = (HttpWebResponse)req.GetResponse();
            }

            return (resp);
        }
        catch (WebException ex)
        {
            // The error response is logged and returned rather than rethrown, so callers receive
            // the non-success HttpWebResponse. Its body has already been read here for the trace.
            // When no response came at all, e.g. the server could not be reached, the error is rethrown.
            Trace.WriteLine(string.Format("WebException: {0}", ex.Message));
            if (ex.Response == null)
                throw;
            StreamReader sr = new StreamReader(ex.Response.GetResponseStream(), true);
            string data = sr.ReadToEnd();
            Trace.WriteLine(data);
            sr.Close();

            return ((HttpWebResponse)ex.Response);
        }
    }

    /// <summary>
    /// The lowest level request method, simply sending the request to the network.
    /// </summary>
    /// <param name="req"></param>
    /// <returns></returns>
    private HttpWebResponse SendRequest(HttpWebRequest req)
    {
        return ((HttpWebResponse)(req.GetResponse()));
    }

    /// <summary>
    /// Check if a 'WWW-Authenticate: Passport1.4 ...' response was received,
    /// and extract the authenticate params for further processing if yes.
    /// </summary>
    /// <param name="resp"></param>
    /// <returns></returns>
    private bool CheckPassportAuthentication(HttpWebResponse resp)
    {
        // Check for 'WWW-Authenticate: Passport1.4 ...'
        string auth = resp.Headers["WWW-Authenticate"];
        // A response with no such header is not a challenge.
        if (auth == null)
            return (false);

        // Everything after the first space is kept. For example, "Passport1.4 a=1,b=2" stores
        // "a=1,b=2", which GetPassportToken appends to its Authorization header.
        int p = auth.IndexOf(' ');
        if (p < 0)
            return (false);

        _PassportParams = auth.Substring(p + 1);

        _PassportLocation = resp.Headers["Location"];

        return (true);
    }

    /// <summary>
    /// Get the passport login URL from SkyDrive, using the 'pprdr' method,
    /// which is published by MSLive Passport.
    /// </summary>
    /// <returns></returns>
    private string GetPassportLoginUrl()
    {
        // This endpoint answers with a PassportURLs header that names the login url; the setting
        // PASSPORT_NEXUS_URL points it at another server.
        string nexus = Environment.GetEnvironmentVariable("PASSPORT_NEXUS_URL") ?? "https://nexus.passport.com/rdr/pprdr.asp";
        HttpWebRequest rq = CreateRequest(new InternalWebRequest("GET", nexus));
        HttpWebResponse rs = SendRequest(rq);

        string h = rs.Headers["PassportURLs"];
        rs.Close();
        if (string.IsNullOrEmpty(h))
            throw new PassportException(PassportException.Reason.Protocol, "Expected header PassportURLs in GetPassportLoginUrl");

        Dictionary<string, string> parms = ParseHeaderParams(h);
        string url;
        parms.TryGetValue("DALogin", out url);
        if (string.IsNullOrEmpty(url))
            throw new PassportException(PassportException.Reason.Protocol, "Expected parameter DALogin in header PassportURLs in GetPassportLoginUrl");
        if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            url = "https://" + url.Substring("http://".Length);
        else if (!url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            url = "https://" + url;

        return (url);
    }

    /// <summary>
    /// Issue one more request to the value of DALogin from the GetPassportLoginUrl method,
    /// sending again the 'Authorization: Passport1.4 ...' header, using the auth params originally
    /// recived, as well as the user's username and password.
    /// </summary>
    /// <param name="loginUrl"></param>
    /// <returns></returns>
    private string GetPassportToken(string loginUrl)
    {
        // The user name and password are url-encoded, so a comma or equals sign in them cannot
        // split the header into extra fields.
        string authFmt = "Passport1.4 sign-in={0},pwd={1},OrgVerb=OPTIONS,OrgUrl={2},{3}";
        string auth = string.Format(authFmt,
            HttpUtility.UrlEncode(_UserName),
            HttpUtility.UrlEncode(_Password),
            _Uri.ToString(),
            _PassportParams);

        InternalWebRequest req = new InternalWebRequest("GET", loginUrl);
        req.Headers["Authorization"] = auth;

        HttpWebResponse resp;
        try
        {
            resp = SendRequest(CreateRequest(req));
        }
        catch (WebException ex)
        {
            // A 401 from the login url becomes an Authentication failure. Any other web error is
            // rethrown unchanged, as is one that brought no response at all.
            resp = (HttpWebResponse)ex.Response;
            if (resp == null)
                throw;
            resp.Close();

            if (resp.StatusCode == HttpStatusCode.Unauthorized)
                throw new PassportException(PassportException.Reason.Authentication,
                    "Authentication did not succeed in GetPassportToken. Wrong user name or password.");
            else
                throw;
        }

        string h = resp.Headers["Authentication-Info"];
        resp.Close();
        if (string.IsNullOrEmpty(h))
            throw new PassportException(PassportException.Reason.Protocol, "Expected header Authentication-Info in GetPassportToken");

        // The scheme word before the first space is dropped, then the comma-separated pairs are
        // parsed.
        Dictionary<string, string> parms = ParseHeaderParams(Useful.SubstringAfter(h, ' '));
        string status;
        parms.TryGetValue("da-status", out status);
        if (string.IsNullOrEmpty(status))
            throw new PassportException(PassportException.Reason.Protocol,
                "Expected parameter da-status in header Authentication-Info in GetPassportToken");
        // Only the exact value "success" is accepted. Any other status is reported as an
        // authentication failure.
        if (status != "success")
            throw new PassportException(PassportException.Reason.Authentication,
                "Authentication did not succeed in GetPassportToken: " + status);
        string token;
        parms.TryGetValue("from-PP", out token);
        if (string.IsNullOrEmpty(token))
            throw new PassportException(PassportException.Reason.Protocol,
                "Expected parameter from-PP in header Authentication-Info in GetPassportToken");

        return (token);
    }

    /// <summary>
    /// Parses a header value such as PassportURLs or Authentication-Info into a dictionary
    /// of key/value pairs.
    /// </summary>
    /// <param name="header">The header string.</param>
    /// <returns>The dictionary containing the key/value pairs.</returns>
    private static Dictionary<string, string> ParseHeaderParams(string header)
    {
        Dictionary<string, string> parms = new Dictionary<string, string>();

        // Parts without "=" are skipped, and a repeated key keeps its last value. Keys and values
        // are trimmed, then url-decoded, so "a=1, b=x%3Dy" gives a = "1" and b = "x=y".
        foreach (string arg in header.Split(','))
        {
            int p = arg.IndexOf('=');
            if (p >= 0)
                parms[HttpUtility.UrlDecode(arg.Substring(0, p).Trim())] = HttpUtility.UrlDecode(arg.Substring(p + 1).Trim());
        }

        return (parms);
    }
}
