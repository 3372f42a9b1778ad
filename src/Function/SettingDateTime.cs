/*
 * Turns the date, time-zone and daylight-saving choices on the form into per-protocol commands and
 * pushes them to devices in parallel. Set fills the selectors with update intervals, system time
 * zones, culture month and day names and hourly times. Set must run before Load, because Load
 * converts the selected indexes into numbers. Load packs the result into a DateTimeSetting: two
 * comma-separated strings for generic devices plus ONVIF, Hikvision and Android payloads. Run then
 * chooses, for each device still marked in process, which of these to send by its platform string,
 * and records failures in the device status report.
 */
using IP_Utility.Hikvision;
using IP_Utility.Onvif;
using IP_Utility.Parameter;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace IP_Utility.Function
{
    /// <summary>
    /// Carries one Load result to Run: the ONVIF, Hikvision and Android payloads, the
    /// daylight-saving and date command strings for other devices, and the Windows id of the chosen
    /// time zone.
    /// </summary>
    class DateTimeSetting
    {
        public SystemDateAndTime Onvifcmd = new SystemDateAndTime();
        public Hik_DateAndTime Hikcmd = new Hik_DateAndTime();
        public Andriod.Data.Time Androidcmd = new Andriod.Data.Time();
        /// <summary>
        /// Null when the start and end type pair is not one of the four combinations handled in
        /// Load.
        /// </summary>
        public string Savingcmd { get; set; }
        public string Datecmd { get; set; }
        public string ZoneId { get; set; }
    }

    static class SettingDateTime
    {
        /// <summary>
        /// Item order matters here, because Load reads positions rather than text; reordering any
        /// list changes the numbers it emits.
        /// </summary>
        public static void Set()
        {
            CComboBox.SntpUpdate.Items.Add(CText.SELECT_DATE_TIME_UPDATE_5MINS);
            CComboBox.SntpUpdate.Items.Add(CText.SELECT_DATE_TIME_UPDATE_1HOUR);
            CComboBox.SntpUpdate.Items.Add(CText.SELECT_DATE_TIME_UPDATE_6HOURS);
            CComboBox.SntpUpdate.Items.Add(CText.SELECT_DATE_TIME_UPDATE_12HOURS);
            CComboBox.SntpUpdate.Items.Add(CText.SELECT_DATE_TIME_UPDATE_1DAY);
            // Index 1 is the one-hour item. Load maps indexes 0 to 4 to 300, 3600, 21600, 43200
            // and 86400 seconds.
            CComboBox.SntpUpdate.SelectedIndex = 1;

            ReadOnlyCollection<TimeZoneInfo> tzones = TimeZoneInfo.GetSystemTimeZones();
            foreach (TimeZoneInfo z in tzones)
            {
                var item = new Parameter.G.ComboboxItem();
                item.Text = z.DisplayName;
                item.Value = z;
                CComboBox.TimeZone.Items.Add(item);
            }

            // Preselects the entry matching the machine's local zone. If no entry matches,
            // IndexOf(null) returns -1 and nothing is selected.
            var tzone = CComboBox.TimeZone.Items.OfType<Parameter.G.ComboboxItem>().FirstOrDefault(x => x.Value.Id == TimeZoneInfo.Local.Id);
            CComboBox.TimeZone.SelectedIndex = CComboBox.TimeZone.Items.IndexOf(tzone);

            // Only one type item is added and the boxes are hidden, so Load reads index 0 and
            // emits type 1 for both ends.
            CComboBox.TimeSavingSType.Items.Add(CText.SELECT_DATE_TIME_TYPE1);
            CComboBox.TimeSavingEType.Items.Add(CText.SELECT_DATE_TIME_TYPE1);
            CComboBox.TimeSavingSType.Visible = false;
            CComboBox.TimeSavingEType.Visible = false;
            CComboBox.TimeSavingSType.SelectedIndex = 0;
            CComboBox.TimeSavingEType.SelectedIndex = 0;

            CultureInfo cInfo = Design.DoEvent.IdexToCultureInfo(CComboBox.Language.SelectedIndex);
            foreach (var item in cInfo.DateTimeFormat.MonthNames)
            {
                // MonthNames has 13 entries and the last one is empty for 12-month calendars.
                // Skipping it keeps index + 1 equal to the month number.
                if (item == "") continue;
                CComboBox.TimeSavingSMon.Items.Add(item);
                CComboBox.TimeSavingEMon.Items.Add(item);
            }
            // Indexes 2 and 9 are read back by Load as months 3 and 10.
            CComboBox.TimeSavingSMon.SelectedIndex = 2;
            CComboBox.TimeSavingEMon.SelectedIndex = 9;

            // DayNames starts with Sunday at index 0. Load rewrites Sunday as 7 and keeps Monday
            // to Saturday as 1 to 6.
            foreach (var item in cInfo.DateTimeFormat.DayNames)
            {
                CComboBox.TimeSavingSDay.Items.Add(item);
                CComboBox.TimeSavingEDay.Items.Add(item);
            }
            CComboBox.TimeSavingSDay.SelectedIndex = 0;
            CComboBox.TimeSavingEDay.SelectedIndex = 0;

            // Adds 24 whole-hour entries, "00:00" to "23:00". The defaults below are 02:00 for the
            // start and 03:00 for the end.
            for (int index = 0; index <= 23;index++)
            {
                var item = string.Format("{0:00}:00", index);
                CComboBox.TimeSavingSTime.Items.Add(item);
                CComboBox.TimeSavingETime.Items.Add(item);
            }
            CComboBox.TimeSavingSTime.SelectedIndex = 2;
            CComboBox.TimeSavingETime.SelectedIndex = 3;
        }

        /// <summary>
        /// Reads the controls and CStatus flags once. Run uses only the returned object and the
        /// device table, not the controls.
        /// </summary>
        public static DateTimeSetting Load()
        {
            var onvifcmd = new SystemDateAndTime();
            var hikcmd = new Hik_DateAndTime();
            var androidcmd = new Andriod.Data.Time();
            string savingcmd = null;

            var t1 = CComboBox.TimeSavingSType.SelectedIndex + 1;
            var t2 = CComboBox.TimeSavingEType.SelectedIndex + 1;
            var type = 0;
            // Type is 1 when daylight saving is on, else 0. The ONVIF and Hikvision flags set here
            // make Run report those platforms as not supported instead of sending.
            if (Parameter.CStatus.TimeSaving)
            {
                type = 1;
                onvifcmd.DaylightSavings = true;
                hikcmd.DaylightSavings = true;
            }
            var mon1 = CComboBox.TimeSavingSMon.SelectedIndex + 1;
            var mon2 = CComboBox.TimeSavingEMon.SelectedIndex + 1;
            var wk1 = CComboBox.TimeSavingSWeek.SelectedIndex + 1;
            var wk2 = CComboBox.TimeSavingEWeek.SelectedIndex + 1;
            var time1 = CComboBox.TimeSavingSTime.Items[CComboBox.TimeSavingSTime.SelectedIndex].ToString();
            var time2 = CComboBox.TimeSavingETime.Items[CComboBox.TimeSavingETime.SelectedIndex].ToString();
            var day1 = CComboBox.TimeSavingSDay.SelectedIndex.Equals(0) ? 7 : CComboBox.TimeSavingSDay.SelectedIndex;
            var day2 = CComboBox.TimeSavingEDay.SelectedIndex.Equals(0) ? 7 : CComboBox.TimeSavingEDay.SelectedIndex;

            // Type 1 ends carry a weekday after the time and type 2 ends do not, giving 11, 10 or
            // 9 fields. For example, enabled, both type 1, month 3 week 2 02:00 Sunday to month 10
            // week 1 03:00 Sunday gives "1,1,3,2,02:00,7,1,10,1,03:00,7".
            if (t1 == 1 && t2 == 1)
                savingcmd = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}", type, t1, mon1, wk1, time1, day1, t2, mon2, wk2, time2, day2);
            if (t1 == 1 && t2 == 2)
                savingcmd = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", type, t1, mon1, wk1, time1, day1, t2, mon2, wk2, time2);
            if (t1 == 2 && t2 == 1)
                savingcmd = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", type, t1, mon1, wk1, time1, t2, mon2, wk2, time2, day2);
            if (t1 == 2 && t2 == 2)
                savingcmd = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8}", type, t1, mon1, wk1, time1, t2, mon2, wk2, time2);

            Console.WriteLine(savingcmd);

            var zone = "+00";
            var tzone = (Parameter.G.ComboboxItem)CComboBox.TimeZone.Items[CComboBox.TimeZone.SelectedIndex];
            // Uses the item text when it begins with "(UTC"; otherwise it builds sign plus hh:mm
            // from the base offset. The sign is added by hand because the hh format on a TimeSpan
            // omits it.
            var tString = tzone.ToString().StartsWith("(UTC") ? tzone.ToString() : (tzone.Value.BaseUtcOffset < TimeSpan.Zero ? "-" : "+") + tzone.Value.BaseUtcOffset.ToString("hh\\:mm");
            var plus = tString.IndexOf("+", StringComparison.Ordinal);
            // Takes six characters from the sign and drops a ":00" minute part: "(UTC+08:00) ..."
            // gives "+08", while "(UTC+05:30) ..." keeps "+05:30". When no sign is found, zone
            // stays "+00".
            if (plus != -1)
                zone = tString.Substring(plus, 6).Replace(":00", "");
            // A hit here replaces any zone taken from a plus; for example, "(UTC-03:30) ..." gives
            // "-03:30".
            var minus = tString.IndexOf("-", 0, 5, StringComparison.Ordinal);   //只看時差, 不看城市名
            if (minus != -1)
                zone = tString.Substring(minus, 6).Replace(":00", "");

            string datecmd;
            // In time-server mode, the ONVIF, Hikvision and Android payloads get no date, time or
            // zone; only the generic devices receive server, interval and zone. For example,
            // interval index 1 with "+08" gives "2,<server>,3600,+08".
            if (CStatus.TimeServer)
            {
                var t3 = CTextBox.DIp1.Text;
                int t4;
                switch (CComboBox.SntpUpdate.SelectedIndex)
                {
                    // The default case covers index 0 and any other unexpected index.
                    default: t4 = 300; break;
                    case 1: t4 = 3600; break;
                    case 2: t4 = 21600; break;
                    case 3: t4 = 43200; break;
                    case 4: t4 = 86400; break;
                }
                datecmd = string.Format("2,{0},{1},{2}", t3, t4, zone);
            }
            else
            {
                // Manual mode packs month, day, a literal 0000 and four-digit year, followed by
                // the 24-hour time and the zone.
                var t3 = CDateTimePicker.Date.Value.ToString("MMdd0000yyyy");
                var t4 = CDateTimePicker.Time.Value.ToString("HH:mm:ss");
                datecmd = string.Format("1,{0},{1},{2}", t3, t4, zone);

                var t5 = CDateTimePicker.Date.Value.ToString("yyyy/MM/dd") + " " + CDateTimePicker.Time.Value.ToString("HH:mm:ss");
                // Holds the minutes to add to local time to reach UTC, which is the negated zone
                // offset. "+05:30" gives -300, then the minutes follow the sign, giving -330.
                // "-03:30" gives 180 + 30 = 210. "+08" gives -480.
                int offsetMinutes = 0;
                if (zone.Contains(":"))
                {
                    var zoneParts = zone.Split(':');
                    offsetMinutes = (0 - Convert.ToInt32(zoneParts[0])) * 60;
                    if (offsetMinutes < 0)
                        offsetMinutes -= Convert.ToInt32(zoneParts[1]);
                    else
                        offsetMinutes += Convert.ToInt32(zoneParts[1]);
                }
                else
                {
                    offsetMinutes = (0 - Convert.ToInt32(zone)) * 60;
                }
                var date = Convert.ToDateTime(t5);
                var toDate = date.AddMinutes(offsetMinutes);
                onvifcmd.UTCDateTime = toDate;
                onvifcmd.LocalDateTime = date;
                // The position of zone in G.TimeZone indexes both the Uniview and Hikvision zone
                // lists, so all three lists share one order. FindIndex returns -1 for a zone
                // missing from G.TimeZone.
                var i = Parameter.G.TimeZone.FindIndex(data => data == zone);
                onvifcmd.TimeZone = Parameter.G.TimeZoneforUniview[i];

                hikcmd.LocalTime = date.ToString("yyyy-MM-ddTHH:mm:ss");
                hikcmd.TimeMode = "manual";
                hikcmd.TimeZone = Parameter.G.TimeZoneforHikvision[i];

                androidcmd.year = date.Year;
                androidcmd.date = date.Day;
                androidcmd.hour = date.Hour;
                androidcmd.min = date.Minute;
                androidcmd.month = date.Month;
                androidcmd.sec = date.Second;
                // TimeZoneConverter maps the Windows id to an IANA name for the default territory
                // "001". When no mapping exists, the Windows id is sent unchanged.
                androidcmd.currentTimeZone = TimeZoneConverter.TZConvert.TryWindowsToIana(tzone.Value.Id, "001", out var iana) ? iana : tzone.Value.Id;
            }
            Console.WriteLine(datecmd);


            Console.WriteLine("Date Read Setting Done");
            return new DateTimeSetting() { Savingcmd = savingcmd, Datecmd = datecmd, Onvifcmd = onvifcmd, Hikcmd = hikcmd, Androidcmd = androidcmd, ZoneId = tzone.Value.Id };
        }

        /// <summary>
        /// Processes device rows concurrently, with Parameter.Default.ParallelMax as the loop
        /// options, and reports outcomes only through Data status updates. Parallel.ForEach returns
        /// after every worker has finished.
        /// </summary>
        public static void Run(DateTimeSetting o)
        {
            if (o == null) return;
            Console.WriteLine("Run DateTime");
            Parallel.ForEach(Data.Select("DEVICE_MAC_ADDRESS", true), Parameter.Default.ParallelMax, (mac) =>
            {
                // The device's WAN IP read from the MAC row is the key for its state and
                // connection fields. Devices whose command state is not IDS_ST_PROCESS are
                // skipped.
                string key = (string)Data.QGet(mac, "DEVICE_WAN_IP", false);
                if (!Data.QGet(key, "CMD_RETURN", true).Equals(Code.IDS_ST_PROCESS))
                    return;
                Console.WriteLine("Run DateTime Cmd {0}", key);
                var i = IPAddress.Parse(key);
                var port = (int)Data.QGet(key, "DEVICE_PORT", true);
                var platform = (string)Data.QGet(key, "DEVICE_PLATFORM", false);
                // Platform checks run in this order, so a platform listed in NoAdvInfo is reported
                // unsupported even if its name also contains one of the later brand names.
                if (Parameter.G.NoAdvInfo.Contains(platform))
                    Data.QUpdate(key, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                else if (platform.Contains("UniView"))
                {
                    // ONVIF receives no daylight-saving rules; with saving enabled, the device is
                    // marked not supported instead of receiving the time.
                    if (!o.Onvifcmd.DaylightSavings)
                    {
                        var time = OnvifDeviceClient.GetSystemDateAndTime(OnvifDeviceClient.Targeturl(key, port.ToString()));   //設備的時間: 安全標頭的 Created
                        var ret = OnvifDeviceClient.SetSystemDateAndTime(OnvifDeviceClient.Targeturl(key, port.ToString()), o.Onvifcmd, time.UTCDateTime);
                        if (ret.IsException)
                        {
                            Data.QUpdate(i.ToString(), "DEVICE_STATUS_REPORT", CText.IDS_ST_UPG_FAIL, Code.IDS_ST_UPG_FAIL);
                            // A case-insensitive "NotAuthorized" in the error message also marks
                            // the MAC row as an authentication failure, alongside the general
                            // failure on the IP row.
                            if (ret.Msg.ToLower().Contains("NotAuthorized".ToLower()))
                            {
                                Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
                            }
                        }
                    }
                    else
                    {
                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", "Daylight Saving " + CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                    }
                }
                else if (platform.Contains("Hikvision"))
                {
                    if (!o.Hikcmd.DaylightSavings)
                    {
                        // Sends the time XML by digest-authenticated ISAPI PUT and parses the
                        // reply as ResponseStatus. Any status code other than "1" counts as a
                        // failure.
                        var client = new DigestAuthFixer("http://" + key + ":" + port, Parameter.Default.CUser, Parameter.Default.CPwd);
                        try
                        {
                            var s = client.GrabResponse("/ISAPI/System/time", "PUT", HikvisionXMLLibrary.GetHik_DateAndTimeXML(o.Hikcmd), "application/xml");
                            XmlSerializer serializer = new XmlSerializer(typeof(HikvisionXMLLibrary.ResponseStatus));
                            using (StringReader reader = new StringReader(s))
                            {
                                var result = (HikvisionXMLLibrary.ResponseStatus)serializer.Deserialize(reader);
                                if (result.StatusCode != "1")
                                {
                                    Data.QUpdate(i.ToString(), "DEVICE_STATUS_REPORT", CText.IDS_ST_UPG_FAIL, Code.IDS_ST_UPG_FAIL);
                                }
                            }
                        }
                        catch (WebException e1)
                        {
                            Data.QUpdate(i.ToString(), "DEVICE_STATUS_REPORT", CText.IDS_ST_UPG_FAIL, Code.IDS_ST_UPG_FAIL);
                            var response = e1.Response as HttpWebResponse;
                            // A 401 reply is additionally recorded as an authentication failure on
                            // the MAC row.
                            if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            Data.QUpdate(i.ToString(), "DEVICE_STATUS_REPORT", CText.IDS_ST_UPG_FAIL, Code.IDS_ST_UPG_FAIL);
                        }
                    }
                    else
                    {
                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", "Daylight Saving " + CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                    }
                }
                else if (platform.Contains("Android"))
                {
                    // Android_SetTime returning StreamReader.Null is treated as a TCP failure, and
                    // the device is left at that status.
                    using (var d1 = CUrl.Android_SetTime(i, port, o.Androidcmd))
                    {
                        if (d1.Equals(StreamReader.Null))
                        {
                            Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                            return;
                        }
                    }
                }
                else
                {
                    // The daylight-saving config is sent before the date config. When CheckError
                    // returns true, this device stops before its date is sent.
                    using (var d3 = CUrl.DAYLIGHT_SAVING_CONFIG(i, port, o.Savingcmd))
                    {
                        if (CUrl.CheckError(i, d3)) return;
                    }
                    using (var d2 = CUrl.DATE_CONFIG(i, port, o.Datecmd))
                    {
                        if (CUrl.CheckError(i, d2)) return;
                    }
                }
            });
        }
    }

}
