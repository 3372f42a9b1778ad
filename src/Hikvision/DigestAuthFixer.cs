using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace IP_Utility.Hikvision
{
    // HTTP Digest 認證 (Hikvision ISAPI, Uniview LAPI): 先送一次, 401 時依 WWW-Authenticate 重送
    public class DigestAuthFixer
    {
        readonly string _host;
        readonly string _user;
        readonly string _password;

        public DigestAuthFixer(string host, string user, string password)
        {
            _host = host;
            _user = user;
            _password = password;
        }

        static string Md5(string s)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(s))) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        static string Param(string header, string name)
        {
            Match m = Regex.Match(header, name + "=(\"([^\"]*)\"|([^,\\s]*))", RegexOptions.IgnoreCase);
            return m.Success ? (m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }

        string Authorization(string challenge, string method, string dir)
        {
            string realm = Param(challenge, "realm"), nonce = Param(challenge, "nonce"), qop = Param(challenge, "qop"), opaque = Param(challenge, "opaque");
            string ha1 = Md5($"{_user}:{realm}:{_password}");
            string ha2 = Md5($"{method}:{dir}");
            string auth = $"Digest username=\"{_user}\", realm=\"{realm}\", nonce=\"{nonce}\", uri=\"{dir}\", algorithm=MD5";
            if (qop != null && qop.Contains("auth"))
            {
                string cnonce = Guid.NewGuid().ToString("N").Substring(0, 16);
                auth += $", qop=auth, nc=00000001, cnonce=\"{cnonce}\", response=\"{Md5($"{ha1}:{nonce}:00000001:{cnonce}:auth:{ha2}")}\"";
            }
            else auth += $", response=\"{Md5($"{ha1}:{nonce}:{ha2}")}\"";
            return opaque != null ? auth + $", opaque=\"{opaque}\"" : auth;
        }

        HttpWebResponse Send(string dir, string method, string data, string contentType, string authorization)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_host + dir);
            request.Method = method;
            request.Timeout = 10000;
            request.KeepAlive = false;
            if (authorization != null) request.Headers.Add("Authorization", authorization);
            if (method != "GET")
            {
                byte[] body = Encoding.UTF8.GetBytes(data ?? "");
                request.ContentType = contentType;
                request.ContentLength = body.Length;
                using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            return (HttpWebResponse)request.GetResponse();
        }

        // 回傳回應內容; 連線失敗或認證失敗丟 WebException
        public string GrabResponse(string dir, string method, string data, string contentType)
        {
            HttpWebResponse response;
            try
            {
                response = Send(dir, method, data, contentType, null);
            }
            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized
                                          && (ex.Response.Headers["WWW-Authenticate"] ?? "").StartsWith("Digest", StringComparison.OrdinalIgnoreCase))
            {
                string challenge = ex.Response.Headers["WWW-Authenticate"];
                ex.Response.Close();
                response = Send(dir, method, data, contentType, Authorization(challenge, method, dir));
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }
    }

    // ISAPI /ISAPI/System/time 的內容 (HikvisionXMLLibrary.GetHik_DateAndTimeXML)
    public class Hik_DateAndTime
    {
        public bool DaylightSavings { get; set; }
        public string TimeMode { get; set; }
        public string LocalTime { get; set; }
        public string TimeZone { get; set; }
    }
}
