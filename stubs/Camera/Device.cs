// Stand-in for the IP cameras: one simulated device (address, state, reboot, HTTP server).
// It is not the real camera; the brand's protocol lives in its own file (Acti.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Camera
{
    public class Request
    {
        public string Method, Path, Query;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];
        public NetworkStream Stream;
    }

    public class Device
    {
        // brand => protocol handler; the reply body, or null when the handler answers on req.Stream itself
        public static readonly Dictionary<string, Func<Device, Request, string>> Protocols =
            new Dictionary<string, Func<Device, Request, string>> { { "ACTi", Acti.Http }, { "Onvif", Onvif.Http }, { "Uniview", Uniview.Http },
                { "Hikvision", Hikvision.Http }, { "ENR", Enr.Http }, { "Android", Android.Http }, { "Nexcom", Nexcom.Http }, { "DynaColor", DynaColor.Http } };

        public string Brand = "ACTi";
        public string Ip, Lease, User = "admin", Pwd = "123456", UploadKey;
        public int Port;
        public double RebootSeconds;
        public volatile bool Down;
        public readonly Dictionary<string, string> State;        // current settings
        public readonly Dictionary<string, string> Pending = new Dictionary<string, string>(); // applied at reboot
        public readonly Dictionary<string, string> Factory;      // for FACTORY_DEFAULT
        public readonly List<NetworkStream> Open = new List<NetworkStream>(); // long-lived replies

        TcpListener listener;
        readonly CancellationTokenSource stop = new CancellationTokenSource();

        public Device(string ip, int port, double rebootSeconds, IDictionary<string, string> state)
        {
            if (!ip.StartsWith("127.")) throw new ArgumentException("stand-in listens on 127.0.0.x only: " + ip);
            Ip = Lease = ip; Port = port; RebootSeconds = rebootSeconds;
            State = state.ToDictionary(x => x.Key, x => x.Value);
            Factory = new Dictionary<string, string>(State);
        }

        public string this[string key]
        {
            get { lock (State) { string v; return State.TryGetValue(key, out v) ? v : null; } }
            set { lock (State) State[key] = value; }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Parse(Ip), Port);
            listener.Start();
            var l = listener;
            Run(() => Accept(l));
        }

        public void Stop()
        {
            stop.Cancel();
            Close();
        }

        void Close()
        {
            if (listener != null) listener.Stop();
            lock (Open) { foreach (var s in Open) s.Close(); Open.Clear(); }
        }

        // own threads, so a busy thread pool in the caller's process does not slow the device
        public static void Run(ThreadStart f)
        {
            new Thread(f) { IsBackground = true }.Start();
        }

        // answers first, then stops answering for RebootSeconds and comes back with the pending settings
        public void Reboot()
        {
            Run(() =>
            {
                Thread.Sleep(200);
                Down = true;
                Close();
                if (stop.Token.WaitHandle.WaitOne(TimeSpan.FromSeconds(RebootSeconds))) return;
                lock (State)
                {
                    foreach (var p in Pending) State[p.Key] = p.Value;
                    Pending.Clear();
                    Ip = State["WAN_TYPE"] == "2" ? State["WAN_IP"] : Lease;   // 1: DHCP lease, 2: static
                    State["WAN_IP"] = Ip;
                }
                Start();
                Down = false;
            });
        }

        void Accept(TcpListener l)
        {
            while (true)
            {
                TcpClient c;
                try { c = l.AcceptTcpClient(); } catch (Exception) { return; }
                Run(() => Serve(c));
            }
        }

        void Serve(TcpClient c)
        {
            var s = c.GetStream();
            try
            {
                var req = Read(s);
                if (req == null) { c.Close(); return; }
                Func<Device, Request, string> h;
                var body = Protocols.TryGetValue(Brand, out h) ? h(this, req) : null;
                if (body == null) return;   // the handler keeps the stream
                Send(s, body);
            }
            catch (Exception) { }
            c.Close();
        }

        public static void Send(Stream s, string body)
        {
            var b = Encoding.UTF8.GetBytes(body);
            var head = Encoding.ASCII.GetBytes(string.Format(
                "HTTP/1.0 200 OK\r\nContent-Type: text/plain\r\nContent-Length: {0}\r\nConnection: close\r\n\r\n", b.Length));
            s.Write(head.Concat(b).ToArray(), 0, head.Length + b.Length);
        }

        static Request Read(NetworkStream s)
        {
            var head = new List<byte>();
            while (head.Count < 4 || !(head[head.Count - 4] == 13 && head[head.Count - 3] == 10 && head[head.Count - 2] == 13 && head[head.Count - 1] == 10))
            {
                var b = s.ReadByte();
                if (b < 0) return null;
                head.Add((byte)b);
            }
            var lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var first = lines[0].Split(' ');
            var q = first[1].IndexOf('?');
            var req = new Request
            {
                Method = first[0], Stream = s,
                Path = q < 0 ? first[1] : first[1].Substring(0, q),
                Query = q < 0 ? "" : first[1].Substring(q + 1)
            };
            foreach (var h in lines.Skip(1))
            {
                var i = h.IndexOf(':');
                if (i > 0) req.Headers[h.Substring(0, i).Trim()] = h.Substring(i + 1).Trim();
            }
            string len, expect;
            if (req.Headers.TryGetValue("Expect", out expect) && expect.ToLower() == "100-continue")
                s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"), 0, 25);
            if (req.Headers.TryGetValue("Content-Length", out len))
            {
                req.Body = new byte[int.Parse(len)];
                for (int n = 0, r; n < req.Body.Length; n += r)
                    if ((r = s.Read(req.Body, n, req.Body.Length - n)) <= 0) break;
            }
            return req;
        }
    }
}
