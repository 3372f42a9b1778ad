using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using IP_Utility.Parameter;
using Xunit;

namespace IP_Utility.Tests
{
    // For tests that start the program's windows: the files beside the program (settings, manual device list) are
    // saved and restored, and the settings file points every search probe at this test's 127.R.S.1 before FormMain
    // starts (the program's defaults are the LAN broadcast and multicast groups: never sent to from a test).
    public class ProgramDir : IDisposable
    {
        static readonly Random Rnd = new Random();
        static readonly string[] Files = { G.SettingName, G.MDeviceName };
        readonly byte[][] saved = Files.Select(f => File.Exists(Path(f)) ? File.ReadAllBytes(Path(f)) : null).ToArray();

        // this test's network 127.R.S.x and the own-brand search port; the other probes go to the next ports
        public readonly string Net = "127." + Rnd.Next(1, 255) + "." + Rnd.Next(1, 255) + ".";
        public const int SearchPort = 16205;

        public static string Path(string name) => System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

        public ProgramDir()
        {
            foreach (var f in Files) File.Delete(Path(f));
            G.SettingXml = null;
            G.ListManualDevice = null;
            SearchAt(Net + "1");
        }

        // a new settings file whose probes go to ip, SearchPort.. (ZalvaRel, Onvif, Hikvision, Nexcom, DynaColor); the SADP SDK's to SearchPort + 5
        public static void SearchAt(string ip)
        {
            new XElement("SETTING", new XElement("SEARCH", new[] { "ZalvaRel", "Onvif", "Hikvision", "Nexcom", "DynaColor" }.Select((n, i) =>
                new XElement("PROBE", new XAttribute("Name", n), new XAttribute("Ip", ip), new XAttribute("Port", SearchPort + i))))).Save(Path(G.SettingName));
            Environment.SetEnvironmentVariable("IPU_TARGET", ip);
            Environment.SetEnvironmentVariable("IPU_SADP_PORT", (SearchPort + 5).ToString());
        }

        public void Dispose()
        {
            G.SettingXml = null;
            G.ListManualDevice = null;
            for (int i = 0; i < Files.Length; i++)
                if (saved[i] != null) File.WriteAllBytes(Path(Files[i]), saved[i]);
                else File.Delete(Path(Files[i]));
        }

        // on a UI thread of its own
        public static void OnSta(Action action, int ms = 90000)
        {
            Exception error = null;
            var t = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Assert.True(t.Join(ms), "UI thread hung");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        // handles the window's messages until done (or the time is up)
        public static bool Until(Func<bool> done, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        // a click whose job opens the wait box (CForm.SimpleWait) with a message loop of its own: this thread handles no
        // messages until the box has closed (two threads handling X11 messages at once crash Mono)
        public static void WaitBoxClosed(Action click, int ms = 60000)
        {
            CForm.SimpleWait = null;
            click();
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end && !(CForm.SimpleWait != null && CForm.SimpleWait.IsDisposed)) Thread.Sleep(20);
        }

        // a port nothing listens on now
        public static int FreePort(bool udp = false)
        {
            if (udp) using (var u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) return ((IPEndPoint)u.Client.LocalEndPoint).Port;
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        // a mouse click on the control (a PictureBox has no PerformClick)
        public static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }
    }
}
