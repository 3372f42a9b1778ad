/*
 * Pushes one set of three motion-detection regions to each selected camera in parallel, using
 * either a UniView LAPI path or an ACTi URL-command path for each device. Run filters devices by
 * their recorded command state and platform, then hands each one to UniViewFunction or
 * ACTiFunction along with the shared ListMotionFormat. The UniView path turns on an all-week
 * schedule, reads the current rectangles and the video resolution, scales each region into a
 * 0..9999 grid through UniSetMotion and writes every rectangle back in one PUT. The ACTi path may
 * read the device's current regions and resolution, works out each region's coordinates, then
 * sends the regions one at a time through SendMotionURL. Failures the code detects are written to
 * the device's DEVICE_STATUS_REPORT entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using IP_Utility.Hikvision;
using IP_Utility.Parameter;
using IP_Utility.Uniview;
using Newtonsoft.Json;
using Convert = System.Convert;

namespace IP_Utility.Function
{
    internal static class SettingMotion
    {
        /// <summary>
        /// Null input does nothing. Each device runs on its own worker, up to the configured
        /// parallel limit. The UniView path only reads o, so it shares the caller's object, while
        /// the ACTi path works on its own copy.
        /// </summary>
        public static void Run(ListMotionFormat o)
        {
            if (o == null) return;

            Parallel.ForEach(Data.Select("DEVICE_WAN_IP", true), Parameter.Default.ParallelMax, sip =>
            {
                // Only devices whose CMD_RETURN equals the in-process code are touched; every
                // other device is left alone.
                if (!Data.QGet(sip, "CMD_RETURN", true).Equals(Code.IDS_ST_PROCESS)) return;
                var type = Data.QGet(sip, "DEVICE_PLATFORM", false);

                // These platforms get no motion setting at all, not even a status update.
                if (type.Equals("06") || type.Equals("07") || type.Equals("0E") ||
                    type.Equals("Hikvision"))
                    return;

                // Any platform not matched above, including unrecognised codes, goes down the ACTi
                // path.
                if (type.Equals("UniView_IPC"))
                    UniViewFunction(sip, o);
                else
                    ACTiFunction(sip, o);
            });
        }

        private static void UniViewFunction(string sip, ListMotionFormat o)
        {
            try
            {
                // The randomKey value is seconds since the Unix epoch as a double. It is increased
                // after each use so that successive GETs and PUTs carry different keys; the PUTs
                // without a randomKey do not use one up.
                var ts = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1));
                var randomKey = ts.TotalSeconds;

                var port = (int) Data.QGet(sip, "DEVICE_PORT", true);
                var nc = new DigestAuthFixer($"http://{sip}:{port}", Parameter.Default.CUser, Parameter.Default.CPwd);
                // The area type is set and the motion schedule is enabled before any rectangle
                // data is read or written.
                nc.GrabResponse($"/LAPI/V1.0/Channels/0/Alarm/MotionDetection/AreaType?randomKey={randomKey++}", "PUT",
                    "{\"Type\":\"0\"}", "application/json");
                nc.GrabResponse("/LAPI/V1.0/Channel/0/Plan/WeekPlanStatus/MotionDetect", "PUT", "{\"Enable\":\"1\"}",
                    "application/json");

                // Builds a seven-day plan with one section per day running from 00:00:00 to
                // 23:59:59, so detection is scheduled all week.
                var weekPlanDayData = new WeekPlanDayData {DayNum = 7};
                for (var a = 0; a < 7; a++)
                {
                    var d = new Day {ID = a, SectionNum = 1};
                    d.TimeSection.Add(new TimeSection {Begin = "00:00:00", End = "23:59:59"});
                    weekPlanDayData.Day.Add(d);
                }

                nc.GrabResponse("/LAPI/V1.0/Channel/0/Plan/WeekPlan/MotionDetect", "PUT",
                    JsonConvert.SerializeObject(weekPlanDayData), "application/json");

                nc = new DigestAuthFixer($"http://{sip}:{port}", Parameter.Default.CUser, Parameter.Default.CPwd);
                var rs = nc.GrabResponse(
                    $"/LAPI/V1.0/Channels/0/Alarm/MotionDetection/Areas/Rectangle?randomKey={randomKey++}", "GET", "",
                    "application/xml");
                // The response's Data object is serialized and deserialized again to bind it to a
                // typed class. A missing Response or Data throws, and that ends in the generic
                // change-failure status.
                var rootObject = JsonConvert.DeserializeObject<RootObject>(rs);

                var current = JsonConvert.DeserializeObject<RectangleData>(
                    JsonConvert.SerializeObject(rootObject.Response.Data));
                // A fresh list is built with the device's own area count. Every area starts
                // disabled, with default sensitivity, duration and size over 0..1000, and only the
                // first three are then overwritten from o.
                var rec = new RectangleData();
                rec.Num = current.Num;
                for (var a = 0; a < rec.Num; a++)
                    rec.RectangleAreas.Add(new RectangleArea
                    {
                        ID = a,
                        Enabled = 0,
                        Sensitivity = 98,
                        Duration = 1,
                        TargetSize = 4,
                        Area = new Area
                        {
                            TopLeft = new TopLeft {X = 0, Y = 0},
                            BottomRight = new BottomRight {X = 1000, Y = 1000}
                        }
                    });

                rs = nc.GrabResponse($"/LAPI/V1.0/Channel/0/Media/Video/Mode?randomKey={randomKey++}", "GET", "",
                    "application/xml");
                rootObject = JsonConvert.DeserializeObject<RootObject>(rs);

                var videoMode = JsonConvert.DeserializeObject<VideoModeData>(JsonConvert.SerializeObject(rootObject.Response.Data));
                // Regions 1 to 3 map to area IDs 0 to 2. These lines index areas 0 to 2 directly,
                // so Num must be at least 3; otherwise the index error falls into the generic
                // failure branch.
                UniSetMotion(rec.RectangleAreas[0], o.Region1, videoMode.Resolution);
                UniSetMotion(rec.RectangleAreas[1], o.Region2, videoMode.Resolution);
                UniSetMotion(rec.RectangleAreas[2], o.Region3, videoMode.Resolution);

                // For a region marked Old, the device's existing rectangle replaces the scaled
                // one. Enable, sensitivity, duration and size still come from o.
                if (o.Region1.Old || o.Region2.Old || o.Region3.Old)
                    foreach (dynamic data in current.RectangleAreas)
                    {
                        var a = JsonConvert.DeserializeObject<Area>(JsonConvert.SerializeObject(data.Area));
                        if (o.Region1.Old && data.ID == 0)
                            rec.RectangleAreas[0].Area = a;
                        else if (o.Region2.Old && data.ID == 1)
                            rec.RectangleAreas[1].Area = a;
                        else if (o.Region3.Old && data.ID == 2) rec.RectangleAreas[2].Area = a;
                    }

                // AllV is applied after Old, so on this path a region with both flags covers the
                // full 0..9999 frame.
                if (o.Region1.AllV || o.Region2.AllV || o.Region3.AllV)
                    foreach (var a in rec.RectangleAreas)
                    {
                        var tag = new Area
                        {
                            TopLeft = new TopLeft {X = 0, Y = 0},
                            BottomRight = new BottomRight {X = 9999, Y = 9999}
                        };

                        if (o.Region1.AllV && a.ID == 0)
                            a.Area = tag;
                        else if (o.Region2.AllV && a.ID == 1)
                            a.Area = tag;
                        else if (o.Region3.AllV && a.ID == 2) a.Area = tag;
                    }

                // All areas, including those past the third, are written back in a single PUT.
                nc.GrabResponse("/LAPI/V1.0/Channels/0/Alarm/MotionDetection/Areas/Rectangle", "PUT",
                    JsonConvert.SerializeObject(rec), "application/json");
            }
            catch (WebException ex)
            {
                // A 401 maps to authentication failure and a 404 to the TCP failure status. Any
                // other web error, including one with no HTTP response, maps to the generic change
                // failure.
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                    Data.QUpdate(sip, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
                else if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                    Data.QUpdate(sip, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                else
                    Data.QUpdate(sip, "DEVICE_STATUS_REPORT", CText.NEW_CHANGE_SETTING_FAIL, Code.NEW_CHANGE_SETTING_FAIL);
            }
            catch (Exception)
            {
                Data.QUpdate(sip, "DEVICE_STATUS_REPORT", CText.NEW_CHANGE_SETTING_FAIL, Code.NEW_CHANGE_SETTING_FAIL);
            }
        }

        /// <summary>
        /// Copies the region's settings and converts its pixel coordinates into the device's
        /// 0..9999 grid. Sx and Sy are the top-left corner, and Ex and Ey are added to them as
        /// width and height. Example: Sx 320 and Ex 640 at width 1280 give a left edge of
        /// 320/1280*9999 = 2499.75, rounded to 2500, and a right edge of 960/1280*9999 = 7499.25,
        /// rounded to 7499.
        /// </summary>
        private static void UniSetMotion(RectangleArea rectangleArea, MotionFormat motionFormat, Resolution resolution)
        {
            rectangleArea.Enabled = motionFormat.Enable;
            rectangleArea.Sensitivity = motionFormat.Sen;
            rectangleArea.Duration = motionFormat.Sec;
            rectangleArea.TargetSize = motionFormat.Size;

            var sx = Convert.ToInt32(motionFormat.Sx * 1.0 / resolution.Width * 9999);
            var sy = Convert.ToInt32(motionFormat.Sy * 1.0 / resolution.Height * 9999);
            var ex = Convert.ToInt32((motionFormat.Sx + motionFormat.Ex) * 1.0 / resolution.Width * 9999);
            var ey = Convert.ToInt32((motionFormat.Sy + motionFormat.Ey) * 1.0 / resolution.Height * 9999);

            // Each value is capped at 9999, so a region that reaches past the frame edge is
            // clipped to it.
            rectangleArea.Area.TopLeft.X = sx > 9999 ? 9999 : sx;
            rectangleArea.Area.TopLeft.Y = sy > 9999 ? 9999 : sy;
            rectangleArea.Area.BottomRight.X = ex > 9999 ? 9999 : ex;
            rectangleArea.Area.BottomRight.Y = ey > 9999 ? 9999 : ey;
        }

        /// <summary>
        /// Works out each region's coordinates from o, from the device's current motion config
        /// (Old) or from the video resolution (AllV). It then sends regions 1, 2 and 3 in that
        /// order. Unlike the UniView path, the coordinates are sent in pixels with no scaling.
        /// </summary>
        private static void ACTiFunction(string sip, ListMotionFormat o)
        {
            var ip = IPAddress.Parse(sip);
            var port = (int) Data.QGet(sip, "DEVICE_PORT", true);
            o = JsonConvert.DeserializeObject<ListMotionFormat>(JsonConvert.SerializeObject(o));   //每台設備一份: 平行時不互相覆寫區域


            var startX = new List<int>();
            var startY = new List<int>();
            var endX = new List<int>();
            var endY = new List<int>();

            if (o.Region1.Old || o.Region2.Old || o.Region3.Old)
                using (var response = CUrl.MOTION_CONFIG(ip, port, null))
                {
                    // StreamReader.Null means no response came back. The device is marked as a TCP
                    // failure and no region is sent.
                    if (response.Equals(StreamReader.Null))
                    {
                        Data.QUpdate(sip, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                        return;
                    }

                    while (response.Peek() >= 0)
                    {
                        var line = response.ReadLine();
                        if (line == null) continue;
                        var getInfo = line.Trim(' ', '\r', '\n');
                        Console.WriteLine(getInfo);
                        // An ERROR reply adds three zero rectangles and stops reading, so Old
                        // regions that have no earlier entry fall back to 0,0,0,0.
                        if (getInfo.IndexOf("ERROR", StringComparison.Ordinal) != -1)
                        {
                            for (var a = 0; a < 3; a++)
                            {
                                startX.Add(0);
                                startY.Add(0);
                                endX.Add(0);
                                endY.Add(0);
                            }
                            break;
                        }

                        // A usable line has at least six comma-separated fields, and fields 2 to 5
                        // become the rectangle's corners. A field that fails to parse becomes 0.
                        // Entries follow line order, so the first usable line feeds region 1.
                        var g = getInfo.Split(',');
                        if (g.Length < 6) continue;
                        int.TryParse(g[2], out var sx);
                        int.TryParse(g[3], out var sy);
                        int.TryParse(g[4], out var ex);
                        int.TryParse(g[5], out var ey);

                        startX.Add(sx);
                        startY.Add(sy);
                        endX.Add(ex);
                        endY.Add(ey);
                    }
                }

            // Width and height stay 1 unless a resolution line parses, which leaves AllV end
            // coordinates at 0.
            int width = 1, height = 1;

            if (o.Region1.AllV || o.Region2.AllV || o.Region3.AllV)
                using (var response = CUrl.V2_VIDEO_RESOLUTION(ip, port, null, 1))
                {
                    if (!response.Equals(StreamReader.Null))
                        while (response.Peek() >= 0)
                        {
                            var line = response.ReadLine();
                            if (line == null) continue;
                            var getInfo = line.Trim(' ', '\r', '\n');
                            Console.WriteLine(getInfo);

                            // A reply such as V2_VIDEO_RESOLUTION='1920x1080' becomes 1920 and
                            // 1080. Each parsable line overwrites the previous values, so the last
                            // one wins, and a failed parse sets that value to 0.
                            var g = getInfo.Replace("V2_VIDEO_RESOLUTION=", "").Replace("'", "").Split('x');
                            if (g.Length < 2) continue;
                            int.TryParse(g[0], out width);
                            int.TryParse(g[1], out height);
                        }
                }

            // AllV spans the whole frame in pixels; for example, 1920x1080 gives 0,0 to 1919,1079.
            // Old is applied afterwards, so when both flags are set the device's stored rectangle
            // wins.
            if (o.Region1.AllV)
            {
                o.Region1.Sx = 0;
                o.Region1.Sy = 0;
                o.Region1.Ex = width - 1;
                o.Region1.Ey = height - 1;
            }

            if (o.Region1.Old)
            {
                // ElementAtOrDefault gives 0 when fewer rectangles were read than this region's
                // position.
                o.Region1.Sx = startX.ElementAtOrDefault(0);
                o.Region1.Sy = startY.ElementAtOrDefault(0);
                o.Region1.Ex = endX.ElementAtOrDefault(0);
                o.Region1.Ey = endY.ElementAtOrDefault(0);
            }

            // Regions are sent one per request, numbered 1 to 3.
            SendMotionURL(ip, port, 1, o.Region1);

            if (o.Region2.AllV)
            {
                o.Region2.Sx = 0;
                o.Region2.Sy = 0;
                o.Region2.Ex = width - 1;
                o.Region2.Ey = height - 1;
            }

            if (o.Region2.Old)
            {
                o.Region2.Sx = startX.ElementAtOrDefault(1);
                o.Region2.Sy = startY.ElementAtOrDefault(1);
                o.Region2.Ex = endX.ElementAtOrDefault(1);
                o.Region2.Ey = endY.ElementAtOrDefault(1);
            }

            SendMotionURL(ip, port, 2, o.Region2);

            if (o.Region3.AllV)
            {
                o.Region3.Sx = 0;
                o.Region3.Sy = 0;
                o.Region3.Ex = width - 1;
                o.Region3.Ey = height - 1;
            }

            if (o.Region3.Old)
            {
                o.Region3.Sx = startX.ElementAtOrDefault(2);
                o.Region3.Sy = startY.ElementAtOrDefault(2);
                o.Region3.Ex = endX.ElementAtOrDefault(2);
                o.Region3.Ey = endY.ElementAtOrDefault(2);
            }

            SendMotionURL(ip, port, 3, o.Region3);
        }

        /// <summary>
        /// Devices whose platform is listed in NoAdvInfo get a not-supported status instead of a
        /// request. Otherwise the region becomes the string number,enable,sx,sy,ex,ey,sen,sec,size,
        /// with platform 0F going through _AMTK first, and the reply is passed to CheckError.
        /// </summary>
        private static void SendMotionURL(IPAddress ip, int port, int number, MotionFormat o)
        {
            var platform = (string) Data.QGet(ip.ToString(), "DEVICE_PLATFORM", false);

            if (G.NoAdvInfo.Contains(platform))
            {
                Data.QUpdate(ip.ToString(), "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
            }
            else
            {
                var data = platform == "0F"
                    ? _AMTK(number, o.Enable, o.Sx, o.Sy, o.Ex, o.Ey, o.Sen, o.Sec, o.Size)
                    : $"{number},{o.Enable},{o.Sx},{o.Sy},{o.Ex},{o.Ey},{o.Sen},{o.Sec},{o.Size}";
                using (var response = CUrl.MOTION_CONFIG(ip, port, data))
                {
                    CUrl.CheckError(ip, response);
                }
            }
        }

        private static void SendRedLine(IPAddress ip, int port, int n, int sen, int time)
        {
            var data = $"{n},{sen},{time}";
            using (var response = CUrl.PIR_MD_CONFIG(ip, port, data))
            {
                CUrl.CheckError(ip, response);
            }
        }

        /// <summary>
        /// Builds the same comma-separated string but widens a zero-size rectangle by one pixel.
        /// For example, sx 100 and ex 100 become ex 101, and the same is done for y.
        /// </summary>
        private static string _AMTK(int n, int state, int sx, int sy, int ex, int ey, int sen, int time, int thd)
        {
            Console.WriteLine("AMTK");
            if (ex == sx) ex = sx + 1;
            if (ey == sy) ey = sy + 1;
            return $"{n},{state},{sx},{sy},{ex},{ey},{sen},{time},{thd}";
        }
    }
}
