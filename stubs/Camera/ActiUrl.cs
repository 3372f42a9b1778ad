// Stand-in for the IP cameras: the own brand's URL commands that the program's CUrl adds to Acti.cs
// (per-stream video settings, VIDEO_RESOLUTION_CAP, V2_VIDEO_RESOLUTION, audio, AUTHEN_CONFIG, CONFIG_GET, CONFIG_RESET,
// SERVER_REPORT, GET_BLACKBOX_MSG), answered from the device's state; per-stream values are kept as "stream1;stream2".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Camera
{
    public static partial class Acti
    {
        // per-stream settings => the rule a written value must follow ("": read only, or checked against the caps below)
        static readonly Dictionary<string, string> PerStream = new Dictionary<string, string>
        {
            { "VIDEO_RESOLUTION_CAP", "" }, { "VIDEO_FPS_CAP", "" }, { "ENCODER_CURRENT", "" }, { "VIDEO_RESOLUTION_CURRENT", "" }, { "VIDEO_FPS_CURRENT", "" },
            { "VIDEO_MJPEG_QUALITY", "^(HIGH|MIDDLE|LOW|NONE)$" }, { "VIDEO_MPEG4_QUALITY", "^(HIGH|MIDDLE|LOW|NONE)$" }, { "VIDEO_H264_QUALITY", "^(HIGH|MIDDLE|LOW|NONE)$" },
            { "VIDEO_H265_QUALITY", "^(HIGH|MIDDLE|LOW|NONE)$" }, { "VIDEO_MAX_BITRATE", "^(UNLIMITED|\\d+K|\\d+(\\.\\d+)?M)$" }, { "VIDEO_BITRATE", "^(\\d+K|\\d+(\\.\\d+)?M)$" },
            { "VIDEO_GOP_LENGTH", "^([1-9]\\d{0,2})$" }
        };
        static readonly Dictionary<string, string> Alias = new Dictionary<string, string>
            { { "VIDEO_ENCODER", "ENCODER_CURRENT" }, { "VIDEO_RESOLUTION", "VIDEO_RESOLUTION_CURRENT" }, { "VIDEO_FPS_NUM", "VIDEO_FPS_CURRENT" } };

        // the own brand's defaults with the settings of this file
        public static Dictionary<string, string> UrlDefaults(string ip, int port)
        {
            var s = Defaults(ip, port);
            foreach (var kv in new Dictionary<string, string>
            {
                { "AUTHEN_CONFIG", "1" }, { "VIDEO_RESOLUTION_CAP", "N1920x1080,N1280x720,N640x480;N640x480,N320x240" }, { "VIDEO_FPS_CAP", "1,5,10,15,30;1,5,10,15" },
                { "VIDEO_MJPEG_QUALITY", "HIGH;HIGH" }, { "VIDEO_MPEG4_QUALITY", "HIGH;HIGH" }, { "VIDEO_H264_QUALITY", "HIGH;HIGH" }, { "VIDEO_H265_QUALITY", "HIGH;HIGH" },
                { "VIDEO_MAX_BITRATE", "UNLIMITED;UNLIMITED" }, { "VIDEO_BITRATE", "2M;512K" }, { "VIDEO_GOP_LENGTH", "30;30" },
                { "AUDIO_OUT_VOLUME", "3" }, { "AUDIO_IN_SENSITIVITY", "LOW" }, { "BLACKBOX_MSG", "" }
            }) if (!s.ContainsKey(kv.Key)) s[kv.Key] = kv.Value;
            return s;
        }

        // t: CMD or CMD=value of the request; null when Acti.cs answers it
        static string Url(Device d, string[] t, List<string[]> tokens)
        {
            var key = t[0];
            var value = t.Length > 1 ? Uri.UnescapeDataString(t[1]) : null;
            var n = tokens.Where(x => (x[0] == "STREAM" || x[0] == "CHANNEL") && x.Length > 1).Select(x => int.Parse(x[1])).FirstOrDefault();
            string reply;
            lock (d.State)
            {
                if (!d.State.ContainsKey("AUTHEN_CONFIG")) return null;    // a device made without these settings
                var max = int.Parse(d.State["MAX_VIDEO_STREAMS"]);
                var stream = Math.Max(n, 1);
                string k;
                if (!Alias.TryGetValue(key, out k) && !PerStream.ContainsKey(k = key) && key != "V2_VIDEO_RESOLUTION") k = null;
                if (k != null && stream > max) return Error(key, value);
                if (k != null && value == null)
                    return string.Format("{0}='{1}'\n", key, key == "V2_VIDEO_RESOLUTION" ? Item(d, "VIDEO_RESOLUTION_CURRENT", stream).TrimStart('N', 'P')
                        : Alias.ContainsKey(key) ? Item(d, k, stream).Split(',').Last() : n == 0 ? d.State[k] : Item(d, k, stream));
                if (k != null)
                {
                    if (key == "V2_VIDEO_RESOLUTION") { key = "VIDEO_RESOLUTION"; k = "VIDEO_RESOLUTION_CURRENT"; value = Item(d, k, stream).Substring(0, 1) + value; }
                    var ok = key == "VIDEO_ENCODER" ? d.State["ENCODER_CAP"].Split(',').Contains(value)
                        : key == "VIDEO_RESOLUTION" ? Item(d, "VIDEO_RESOLUTION_CAP", stream).Split(',').Contains(value)
                        : key == "VIDEO_FPS_NUM" ? Item(d, "VIDEO_FPS_CAP", stream).Split(',').Contains(value)
                        : PerStream[k] != "" && Regex.IsMatch(value, PerStream[k])
                          && (!Regex.IsMatch(k, "^VIDEO_\\w+_QUALITY$") || d.State["ENCODER_CAP"].Split(',').Contains(k.Split('_')[1]));
                    if (!ok) return Error(t[0], value);
                    var items = d.State[k].Split(';');
                    items[stream - 1] = key == "VIDEO_FPS_NUM" ? items[stream - 1].Substring(0, items[stream - 1].LastIndexOf(',') + 1) + value : value;
                    d.State[k] = string.Join(";", items);
                    reply = string.Format("OK: {0}='{1}'\n", t[0], t.Length > 1 ? Uri.UnescapeDataString(t[1]) : value);
                }
                else switch (key)
                {
                    case "AUDIO_OUT_VOLUME":
                        int v;
                        if (value == null) return null;
                        if (!int.TryParse(value, out v) || v < 0 || v > 100) return Error(key, value);
                        d.State[key] = value;
                        reply = string.Format("OK: {0}='{1}'\n", key, value);
                        break;
                    case "AUDIO_IN_SENSITIVITY":
                        if (value == null) return null;
                        if (value != "HIGH" && value != "LOW") return Error(key, value);
                        d.State[key] = value;
                        reply = string.Format("OK: {0}='{1}'\n", key, value);
                        break;
                    case "AUTHEN_CONFIG":   // activation: the new password, once
                        if (value == null) return null;
                        if (d.State[key] != "0" || value.Length < 1) return Error(key, value);
                        d.Pwd = value;
                        d.State[key] = "1";
                        reply = "OK: AUTHEN_CONFIG='1'\n";
                        break;
                    case "CONFIG_RESET":    // factory settings but the network and identity
                        foreach (var f in d.Factory.Where(f => !Keep.Contains(f.Key) && !Wan.Contains(f.Key) && f.Key != "AUTHEN_CONFIG")) d.Pending[f.Key] = f.Value;
                        d.Reboot();
                        reply = "OK: CONFIG_RESET\n";
                        break;
                    case "CONFIG_GET":      // the settings file: every setting but identity and log
                        return string.Concat(d.State.Where(s => !Keep.Contains(s.Key) && s.Key != "BLACKBOX_MSG").OrderBy(s => s.Key).Select(s => string.Format("{0}='{1}'\n", s.Key, s.Value)));
                    case "SERVER_REPORT":   // system information, log and every setting
                        return "[SYSTEM_INFO]\n" + Block(d, SystemInfo) + "[SYSTEM_LOG]\n" + Block(d, SystemLog) + "[SETTINGS]\n"
                            + string.Concat(d.State.Where(s => s.Key != "BLACKBOX_MSG").OrderBy(s => s.Key).Select(s => string.Format("{0}='{1}'\n", s.Key, s.Value)));
                    case "GET_BLACKBOX_MSG":
                        return d.State["BLACKBOX_MSG"];
                    default:
                        return null;
                }
                // the black box keeps the last changes
                var log = (d.State["BLACKBOX_MSG"] + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + reply).Split('\n').Where(l => l != "").ToList();
                d.State["BLACKBOX_MSG"] = string.Concat(log.Skip(Math.Max(0, log.Count - 50)).Select(l => l + "\n"));
                return reply;
            }
        }

        // the platform byte of the search answer: PLATFORM and CHANNEL as the program's XData.PlatformBySysInfo maps them
        static byte PlatformCode(Device d)
        {
            var codes = new Dictionary<string, int> { { "W", 1 }, { "A", 2 }, { "T", 3 }, { "K", 4 }, { "E", 5 }, { "D", 5 }, { "B", 5 }, { "I", 5 },
                { "AS", 6 }, { "AB", 7 }, { "AB2L", 0x0E }, { "C", 0x0F }, { "AH1", 0x10 } };
            string p = d["PLATFORM"] ?? "", ch = d["CHANNEL"];
            int c;
            return (byte)(p == "V" ? (ch == "1" ? 0x0A : 0x0B) : p == "V2" ? (ch == "8" ? 0x0C : 0x0D) : codes.TryGetValue(p, out c) ? c : 0);
        }

        static string Item(Device d, string key, int stream)
        {
            var items = d.State[key].Split(';');
            return stream <= items.Length ? items[stream - 1] : "";
        }

        static string Error(string key, string value)
        {
            return value == null ? string.Format("ERROR: {0}\n", key) : string.Format("ERROR: {0}='{1}'\n", key, value);
        }
    }
}
