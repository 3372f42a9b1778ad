// Stand-in for the IP cameras: starts simulated devices on 127.0.0.x until killed.
//   mono Camera.exe [--port=8080] [--search=127.0.0.1:6005] [--reboot=3] [--onvif=3702] [--sadp=37020] [--nexcom=10002] [--dynacolor=10003]
//                   [IP[:PORT][,BRAND=ACTi|Onvif|Uniview|Hikvision|ENR|Android|Nexcom|DynaColor][,KEY=value...] [KEY=value ...] ...]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Camera
{
    static class Program
    {
        static void Main(string[] args)
        {
            string Opt(string name, string def) { return args.Where(a => a.StartsWith("--" + name + "=")).Select(a => a.Substring(name.Length + 3)).FirstOrDefault() ?? def; }
            var search = Opt("search", "127.0.0.1:6005").Split(':');
            var port = int.Parse(Opt("port", "8080"));
            // a KEY=value argument sets the device before it
            var specs = args.Where(a => !a.StartsWith("--")).Aggregate(new List<List<string>>(), (l, a) =>
            {
                if (a.Contains("=") && !char.IsDigit(a[0]) && l.Count > 0) l.Last().Add(a); else l.Add(a.Split(',').ToList());   // or IP,KEY=value,...
                return l;
            });
            if (specs.Count == 0) specs.Add(new List<string> { "127.0.0.2" });
            using (var cams = new Cameras(search[0], int.Parse(search[1])) { RebootSeconds = double.Parse(Opt("reboot", "3")) })
            {
                foreach (var p in new[] { "onvif=3702", "sadp=37020", "nexcom=10002", "dynacolor=10003" }.Select(x => x.Split('=')))
                    cams.Ports[p[0]] = int.Parse(Opt(p[0], p[1]));
                foreach (var spec in specs)
                {
                    var parts = spec;
                    var addr = parts[0].Split(':');
                    var d = cams.Add(addr[0], addr.Length > 1 ? int.Parse(addr[1]) : port, parts.Skip(1).ToArray());
                    Console.WriteLine("{0} {1}:{2} MAC {3} user {4}/{5}", d.Brand, d.Ip, d.Port, d["MAC_ADDRESS"], d.User, d.Pwd);
                }
                cams.Start();
                Console.WriteLine("UDP search on {0}:{1}, {2}; Ctrl-C to stop", search[0], search[1], string.Join(", ", cams.Ports.Select(p => p.Key + " " + p.Value)));
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
