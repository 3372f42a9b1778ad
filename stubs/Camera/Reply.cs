// Stand-in for the IP cameras: what the other brands' HTTP answers share (status line, digest authentication).
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Camera
{
    public static class Reply
    {
        const string Realm = "standin";
        static readonly ConcurrentDictionary<string, bool> Nonces = new ConcurrentDictionary<string, bool>();

        // writes the whole answer on the request's stream and closes it; null tells Device it is done
        public static string Send(Request req, int status, string type, string body, string header = null)
        {
            var b = Encoding.UTF8.GetBytes(body ?? "");
            var head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.0 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\n{4}Connection: close\r\n\r\n",
                status, status == 200 ? "OK" : status == 401 ? "Unauthorized" : status == 404 ? "Not Found" : "Bad Request", type, b.Length,
                header == null ? "" : header + "\r\n"));
            req.Stream.Write(head.Concat(b).ToArray(), 0, head.Length + b.Length);
            req.Stream.Close();
            return null;
        }

        // HTTP digest (RFC 2617, qop=auth) with the device's account; false: a 401 with a new challenge has been sent
        public static bool Digest(Device d, Request req)
        {
            string auth;
            if (req.Headers.TryGetValue("Authorization", out auth) && auth.StartsWith("Digest ", StringComparison.OrdinalIgnoreCase))
            {
                Func<string, string> p = n => Regex.Match(auth, "\\b" + n + "=(?:\"([^\"]*)\"|([^,\\s]*))").Groups.Cast<Group>().Skip(1).Select(g => g.Value).FirstOrDefault(v => v != "") ?? "";
                var ha1 = Md5(d.User + ":" + Realm + ":" + d.Pwd);
                var ha2 = Md5(req.Method + ":" + p("uri"));
                var expect = p("qop") == "" ? Md5(ha1 + ":" + p("nonce") + ":" + ha2)
                    : Md5(string.Join(":", ha1, p("nonce"), p("nc"), p("cnonce"), p("qop"), ha2));
                if (p("username") == d.User && Nonces.ContainsKey(p("nonce")) && p("response") == expect) return true;
            }
            var nonce = Guid.NewGuid().ToString("N");
            Nonces[nonce] = true;
            Send(req, 401, "text/plain", "Unauthorized", string.Format("WWW-Authenticate: Digest realm=\"{0}\", nonce=\"{1}\", qop=\"auth\"", Realm, nonce));
            return false;
        }

        public static string Md5(string s)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(x => x.ToString("x2")));
        }

        // 8 => "255.0.0.0"
        public static string Mask(int prefix)
        {
            var m = prefix <= 0 ? 0u : uint.MaxValue << (32 - Math.Min(prefix, 32));
            return string.Join(".", new[] { 24, 16, 8, 0 }.Select(s => (m >> s) & 255));
        }
    }
}
