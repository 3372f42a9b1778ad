/*
 * Applies video stream and audio settings, in parallel, to each device address returned by
 * Data.Select. Devices not marked as in process are skipped, and platforms listed in G.NoAdvInfo
 * are marked as not supported. RunVideoStream reads the device's stream count from SYSTEM_INFO and
 * sends up to three VideoFormat records through SendVideoUrl. SendVideoUrl sets encoder,
 * resolution, frame rate and then either quality or bitrate and GOP, in that order, returning as
 * soon as CheckError returns true. GetEncoder, GetResolution and GetFps turn requested values into
 * ones the device lists in its capability replies. RunAudio sets enable and volume, then input
 * sensitivity when SYSTEM_INFO offers MICBOOST.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;

using IP_Utility.Parameter;

using EVVADEX;
using G = IP_Utility.Parameter.G;
using FUNC = EVVADEX.FUNC;
using System.Threading.Tasks;

namespace IP_Utility.Function
{
    /// <summary>
    /// Settings for one video stream; StreamNum selects the stream on the device, with 0 used for a
    /// device that reports no stream count.
    /// </summary>
    class VideoFormat
    {
        public int StreamNum { get; set; }
        public string Encoder { get; set; }
        public string Resolution { get; set; }
        public string Fps { get; set; }
        public string VideoMode { get; set; }
        public string VideoBitRate { get; set; }
        public string VideoBitRateAvg { get; set; }
        public string VideoQuality { get; set; }
        public int VideoGop { get; set; }

        //同樣的設定, 另一個串流號 (各設備共用的設定不改)
        public VideoFormat OfStream(int n)
        {
            // MemberwiseClone gives a shallow copy; every field is a string or int, so changing
            // StreamNum on the copy leaves the original untouched.
            var x = (VideoFormat)MemberwiseClone();
            x.StreamNum = n;
            return x;
        }
    }

    /// <summary>
    /// Audio settings sent by RunAudio: Enable and Volume go out as given, and Mode is passed to
    /// the input sensitivity request.
    /// </summary>
    class AudioFormat
    {
        public int Enable { get; set; }
        public string Mode { get; set; }
        public int Volume { get; set; }
    }

    static class SettingVideoAudio
    {
        /// <summary>
        /// Only stream1 is checked for null; stream3 is read for the log line on every device and
        /// stream2 whenever the device reports two or more streams, so callers pass non-null values
        /// for both.
        /// </summary>
        public static void RunVideoStream(VideoFormat stream1, VideoFormat stream2, VideoFormat stream3)
        {
            if (stream1 == null) return;
            Parallel.ForEach(Data.Select("DEVICE_WAN_IP",true), Parameter.Default.ParallelMax, sip =>
            {                
                if (Data.QGet(sip,"CMD_RETURN",true).Equals(Code.IDS_ST_PROCESS))
                {                    
                    //只傳入IP address，讓它自行check 是否為IPv4 or IPv6
                    IPAddress ip = IPAddress.Parse(sip);
                    int port = (int)Data.QGet(sip,"DEVICE_PORT",true);

                    string platform = (string)Data.QGet(ip.ToString(), "DEVICE_PLATFORM", false);
                    if (G.NoAdvInfo.Contains(platform))
                    {
                        Data.QUpdate(ip.ToString(), "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                        return;
                    }
                    // Stays 0 when SYSTEM_INFO is empty, has no MAX_VIDEO_STREAMS line, or the
                    // value does not parse.
                    int streamLimit = 0;
                    using (var stream = CUrl.SYSTEM_INFO(ip, port, 1))
                    {
                        if (!stream.Equals(StreamReader.Null))
                        {
                            while (stream.Peek() >= 0)
                            {
                                var line = stream.ReadLine();
                                if (line == null) continue;
                                var lineTrim = line.Trim(' ', '\r', '\n');
                                // A line such as MAX_VIDEO_STREAMS = 3 leaves " 3" once the prefix
                                // is removed, which int.TryParse accepts as 3; a later matching
                                // line would overwrite it.
                                if (lineTrim.IndexOf("MAX_VIDEO_STREAMS =", StringComparison.Ordinal) == -1) continue;
                                //MAX_VIDEO_STREAMS = 3
                                int.TryParse(lineTrim.Replace("MAX_VIDEO_STREAMS =", ""), out streamLimit);
                            }
                        }
                    }
                    Console.WriteLine("streamLimit = {0} gy = {1}", streamLimit, stream3.StreamNum);
                    // A device without a stream count gets stream1's settings as stream 0 through
                    // a copy, so the stream1 object shared by all parallel devices is not changed.
                    if (streamLimit == 0)
                    {
                        Console.WriteLine("Run Stream 1");
                        SendVideoUrl(ip, port, stream1.OfStream(0));
                    }
                    else
                    {
                        Console.WriteLine("Run Stream 1");
                        // Streams 2 and 3 are sent only when the device reports at least that many
                        // and the record's StreamNum is not 0; a limit of 2, for example, sends
                        // streams 1 and 2 and stops.
                        SendVideoUrl(ip, port, stream1);

                        if (streamLimit < 2 || stream2.StreamNum == 0) return;
                        Console.WriteLine("Run Stream 2");
                        SendVideoUrl(ip, port, stream2);

                        if (streamLimit < 3 || stream3.StreamNum == 0) return;
                        Console.WriteLine("Run Stream 3");
                        SendVideoUrl(ip, port, stream3);
                    }
                }
            });
        }

        /// <summary>
        /// Each device gets three steps in order: audio enable, output volume, then a SYSTEM_INFO
        /// scan; a CheckError failure on either of the first two ends that device's work.
        /// </summary>
        public static void RunAudio(AudioFormat x)
        {
            if (x == null) return;
            Parallel.ForEach(Data.Select("DEVICE_WAN_IP",true), Parameter.Default.ParallelMax, sip =>
            {                
                if (Data.QGet(sip,"CMD_RETURN",true).Equals(Code.IDS_ST_PROCESS))
                {                    
                    //只傳入IP address，讓它自行check 是否為IPv4 or IPv6
                    string platform = (string)Data.QGet(sip, "DEVICE_PLATFORM", false);
                    if (G.NoAdvInfo.Contains(platform))
                    {
                        Data.QUpdate(sip, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                        return;
                    }
                    IPAddress ip = IPAddress.Parse(sip);
                    int port = (int)Data.QGet(sip,"DEVICE_PORT",true);
                    
                    using (var stream = CUrl.V2_AUDIO_ENABLED(ip, port, x.Enable))
                    {
                        if (CUrl.CheckError(ip,stream)) return;
                    }                

                    using (var stream = CUrl.AUDIO_OUT_VOLUME(ip, port, x.Volume))
                    {
                        if (CUrl.CheckError(ip, stream)) return;
                    }

                    using (var stream = CUrl.SYSTEM_INFO(ip, port, 1))
                    {
                        if (!stream.Equals(StreamReader.Null))
                        {
                            while (stream.Peek() >= 0)
                            {
                                var line = stream.ReadLine();
                                if (line == null) continue;

                                // Quotes are removed before matching, so a quoted MICBOOST value
                                // still matches the check below.
                                var lineTrim = line.Trim(' ', '\r', '\n').Replace("'", "");
                                if (lineTrim.IndexOf("AUDIO_IN_LEVEL_OPTION", StringComparison.Ordinal) == -1)
                                {
                                    continue;
                                }
                                
                                Console.WriteLine(lineTrim);
                                    

                                if (lineTrim.IndexOf("AUDIO_IN_LEVEL_OPTION = MICBOOST", StringComparison.Ordinal) == -1)
                                {
                                    continue;
                                }

                                // Sensitivity is set once per matching line, only where the level
                                // option begins with MICBOOST; its CheckError result does not stop
                                // the loop.
                                using (var st = CUrl.AUDIO_IN_SENSITIVITY(ip, port, x.Mode))
                                {
                                    CUrl.CheckError(ip, st);
                                }
                                
                            }
                        }
                    }
                    
                }
            });           
        }

        /// <summary>
        /// A request that CheckError rejects ends the method, leaving all later settings unchanged
        /// on that stream.
        /// </summary>
        private static void SendVideoUrl(IPAddress ip, int port, VideoFormat x )
        {
            if (x == null) return;
            string resEncoder = GetEncoder(ip, port , x.Encoder);            

            // A null encoder, from an unsupported request with no H264 or MPEG4 fallback, skips
            // only the encoder request; the other settings still go out.
            if (resEncoder != null)
            {
                using (var stream = CUrl.VIDEO_ENCODER(ip, port, resEncoder, x.StreamNum))
                {
                    if (CUrl.CheckError(ip, stream)) return;
                }
            }

            string resResolution = GetResolution(ip, port,x.Resolution, x.StreamNum);
            if (resResolution != null)
            {
                using (var stream = CUrl.VIDEO_RESOLUTION(ip, port, resResolution, x.StreamNum))
                {
                    if (CUrl.CheckError(ip, stream)) return;
                }
            }

            // The frame-rate capability is fetched through the EVVADEX library instead of CUrl,
            // with the stored user name and password and the stream number as the channel.
            CONNECT conn = new CONNECT(FormMain.H, ip.ToString(), port, x.StreamNum, Parameter.Default.CUser, Parameter.Default.CPwd);            
            URL_RESULT res = FUNC.FUNC_URL.SEND_URL(conn, URL_CMD.VIDEO_FPS_CAP, null);
            STATUS status = FUNC.FUNC_URL.CK_URL(res, STATUS.GET_VIDEO_FPS_CAP_NG);
            if (status != STATUS.GET_VIDEO_FPS_CAP_OK) return;
            String val = FUNC.FUNC_DATA.GET_VALUE(res);            
            if (val == string.Empty) return;
            // The capability value holds one comma-separated rate list per stream, with the lists
            // separated by semicolons.
            string[] fpsArray = val.Split(';');
            // Streams 0 and 1 both use the first list; val 5,15,30;5,15 with StreamNum 2 gives
            // 5,15. When the device lists fewer groups than StreamNum, the frame rate is left
            // unchanged and the method goes on.
            if(fpsArray.Length > x.StreamNum - 1)
            {
                string value = fpsArray[Math.Max(x.StreamNum, 1) - 1];   //串流 0 (沒有多串流的設備) 用第一組

                int resFps = GetFps(x.Fps,value);
                
                // -1 from GetFps means no listed rate fits; the device is reported as failed and
                // its remaining settings are not sent.
                if(resFps == -1)
                {
                    Data.QUpdate(ip.ToString(), "DEVICE_STATUS_REPORT", "Fail to set video FPS configurations to devices", Code.IDS_ST_URLSET_FAIL);
                    return;
                }

                using (var stream = CUrl.VIDEO_FPS_NUM(ip, port, resFps, x.StreamNum))
                {
                    if (CUrl.CheckError(ip, stream)) return;
                }
                               
            }


            // MJPEG takes only a quality setting; the bitrate and GOP steps below are skipped.
            if (resEncoder == "MJPEG" )
            {                
                using (var stream = CUrl.VIDEO_QUALITY(ip, port, resEncoder, x.VideoQuality, x.StreamNum))
                {
                    if (CUrl.CheckError(ip, stream)) return;
                }
            

                Console.WriteLine();
                return;
            }
            // MODE1 turns quality off and sets a maximum bitrate; any other mode sets quality and
            // GOP length. resEncoder is passed as is, including null.
            if (x.VideoMode.Equals("MODE1"))
            {
                // 修改 Quality 為 None
                using (var stream = CUrl.VIDEO_QUALITY(ip, port, resEncoder, "NONE", x.StreamNum))
                {
                    if (CUrl.CheckError(ip, stream)) return;
                }                

                // Set MAX BITRATE
                using (var stream = CUrl.VIDEO_MAX_BITRATE(ip, port, x.VideoBitRate, x.StreamNum))
                {
                    if (CUrl.CheckError(ip, stream)) return;
                }                

                // The average bitrate is sent only when the maximum is UNLIMITED; with a fixed
                // maximum the method ends here.
                if (!x.VideoBitRate.Equals("UNLIMITED"))
                {
                    return;
                }

                //再設定 AvgBitrate            
                using (var stream = CUrl.VIDEO_BITRATE(ip, port, x.VideoBitRateAvg, x.StreamNum))
                {
                    CUrl.CheckError(ip, stream);
                }
            }

            else
            {                
                using (var stream = CUrl.VIDEO_QUALITY(ip, port, resEncoder, x.VideoQuality, x.StreamNum))
                {
                    if (CUrl.CheckError(ip, stream)) return;
                }

                using (var stream = CUrl.VIDEO_GOP_LENGTH(ip, port, x.VideoGop, x.StreamNum))
                {
                    CUrl.CheckError(ip, stream);
                }                
            }
        }

        /// <summary>
        /// Maps a resolution label to a value the device lists in VIDEO_RESOLUTION_CAP for the
        /// channel. The N or P form is chosen by whether the first listed value contains an N. The
        /// mapped value is returned only if the list contains it; otherwise the first listed value
        /// is returned, or N1920x1080 when no line was read.
        /// </summary>
        private static string GetResolution(IPAddress ip, int port, string key, int ch)
        {
            var defaultRes = "N1920x1080";
            Boolean HaveN = false;
            string[] split = { };
            using (var stream = CUrl.VIDEO_RESOLUTION_CAP(ip, port, ch))
            {
                if (!stream.Equals(StreamReader.Null))
                {
                    // Every line read replaces split and defaultRes, so with several lines the
                    // last one decides.
                    while (stream.Peek() >= 0)
                    {
                        var line = stream.ReadLine();
                        if (line == null) continue;

                       
                        var lineTrim = line.Trim(' ', '\r', '\n');
                        // VIDEO_RESOLUTION_CAP='N1920x1080, N1280x960, N1280x720', REJECT
                        var strip = lineTrim.Replace("VIDEO_RESOLUTION_CAP=", "").Replace("'", "");
                        Console.WriteLine("{0} =>{1}", ip, lineTrim);
                        split = strip.Split(',').Select(s => s.Trim()).ToArray();
                        defaultRes = split[0];
                        HaveN = defaultRes.IndexOf("N", StringComparison.Ordinal) == -1 ? false : true;                        

                    }
                }
            }

            var rs = "";

            // With the list N1920x1080, N1280x960, N1280x720, key 720P maps to N1280x720, which is
            // listed and returned, while D1 maps to N720x480, which is not, so N1920x1080 is
            // returned.
            switch (key)
            {
                case "1080P":
                    rs = HaveN ? "N1920x1080" : "P1920x1080";
                    break;
                case "720P":
                    rs = HaveN ? "N1280x720" : "P1280x720";
                    break;
                case "D1":
                    rs = HaveN ? "N720x480" : "P720x576";
                    break;
                case "VGA":
                    rs = HaveN ? "N640x480" : "P640x480";
                    break;
                case "CIF":
                    rs = HaveN ? "N352x240" : "P352x288";
                    break;
                case "QVGA":
                    rs = HaveN ? "N320x240" : "P320x240";
                    break;
                case "QCIF":
                    rs = HaveN ? "N176x112" : "P176x144";
                    break;
                case "QQVGA":
                    rs = HaveN ? "N160x112" : "P160x112";
                    break;
                // These sizes have only an N form and are returned only if the list holds that
                // exact N value.
                case "800x600":
                    rs = "N800x600";
                    break;
                case "1280x960":
                    rs = "N1280x960";
                    break;
                case "1440x1080":
                    rs = "N1440x1080";
                    break;
                case "2048x1536":
                    rs = "N2048x1536";
                    break;
                default:
                    rs = defaultRes;
                    break;


            }

            return split.Contains(rs) ? rs : defaultRes;
        }

        /// <summary>
        /// Picks a frame rate from a comma-separated capability list whose last entry is taken as
        /// the maximum. MAX, HALF and QUARTER return that maximum, half or quarter by integer
        /// division; a listed number returns itself; an unlisted number returns the first listed
        /// entry above it; anything else returns -1.
        /// </summary>
        private static int GetFps(string key, string fpscap)
        {
            Console.WriteLine("Fps Cap {0}",
                        fpscap.Replace("'", ""));
            string[] fpList = fpscap.Split(',');
            int max;
            // A last entry that does not parse leaves max at 0, so MAX, HALF and QUARTER then
            // return 0.
            int.TryParse(fpList[fpList.Length - 1], out max);

            if (key.Equals(CText.IDS_VAL_MAX))
            {
                return max;
            }

            if (key.Equals(CText.IDS_VAL_HALF))
            {
                return max /2;
            }
            if (key.Equals(CText.IDS_VAL_QUARTER))
            {
                return max / 4;
            }

            if (fpList.Contains(key))
            {
                return Convert.ToInt32(key);
            }
            else
            {
                // With the list 1,5,15,30, key 20 returns 30, while key 40 finds no larger entry
                // and ends at -1; the first larger entry is the nearest only when the list is
                // ascending.
                foreach (var fp in fpList)
                {
                    int fpint = Convert.ToInt32(fp);
                    if (int.TryParse(key, out var want) && fpint > want)   //不在清單上: 取下一個較大的
                    {
                        return fpint;
                    }
                }

                Console.WriteLine("Error Fps ");
                Console.WriteLine("Key Value ={0}", key);
                Console.WriteLine("Fps List ={0}", fpscap);                
            }
            return -1;
        }

        /// <summary>
        /// 獲取系統編碼類型
        /// </summary>
        /// <returns></returns>
        private static string GetEncoder(IPAddress ip, int port, string key)
        {                       
            // Filled from the first ENCODER_CAP line of SYSTEM_INFO; it stays empty when none is
            // read, which makes every lookup below fail and the result null.
            string[] encoderCap = new string[0];

            using (var stream = CUrl.SYSTEM_INFO(ip, port, 1))
            {
                if (!stream.Equals(StreamReader.Null))
                {

                    while (stream.Peek() >= 0)
                    {
                        var line = stream.ReadLine();
                        if (line == null) continue;
                        var lineTrim = line.Trim(' ', '\r', '\n');
                        if (lineTrim.Contains("ENCODER_CAP"))
                        {
                            Console.WriteLine("{0} =>{1}", ip, lineTrim);
                            // Entries are split on commas without trimming, so a value like H264,
                            // MJPEG yields " MJPEG" and matching depends on exact text.
                            var strip = lineTrim.Replace("ENCODER_CAP = ", "");
                            encoderCap = strip.Split(',');
                            break;
                        }
                    }
                }
            }                       


            // H265, H264 and MPEG4 are returned when listed and otherwise fall through to the
            // H264-then-MPEG4 fallback below; MJPEG and unknown keys never fall back and return
            // null when unmatched.
            switch (key)
            {
                case "H265":
                case "H264":
                case "MPEG4":
                    if(encoderCap.Contains(key)) { return key; }
                    break;

                case "MJPEG":
                    if (encoderCap.Contains("MJPEG"))
                    {
                        return key;
                    }
                    return null;

                default:
                    return null;
            }            

            //不支援的情況 優先嘗試使用 H264
            if (encoderCap.Contains("H264"))
            {
                return "H264";
            }

            //其次 MPEG4
            if (encoderCap.Contains("MPEG4"))
            {
                return "MPEG4";
            }

            return null;            
        }
    }
}
