using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Camera;
using IP_Utility.Function;
using IP_Utility.Onvif;
using IP_Utility.Parameter;
using IP_Utility.XForm;
using Xunit;

namespace IP_Utility.Tests
{
    // The Setting window opened from the main window, its jobs run on the chosen rows against the stand-in camera.
    public class SettingTests : IDisposable
    {
        // the files beside the program kept; the search goes where nothing answers (the rows are added by hand)
        readonly ProgramDir dir = new ProgramDir();
        readonly string tz = Environment.GetEnvironmentVariable("TZ");
        readonly Cameras cams = new Cameras("127.0.0.1", 16005) { RebootSeconds = 0.3 };
        // "ip code status" of each row's status as it is set (the last one a job sets is overwritten when the test takes them in at the end)
        readonly List<string> reports = new List<string>();
        static readonly string[] Chosen = { "127.0.0.61", "127.0.0.62" };
        const string Other = "127.0.0.63";
        // the other brands' devices, listed with the platform their search gives them
        const string Hik = "127.0.0.64", Uni = "127.0.0.65", And = "127.0.0.66", Enr = "127.0.0.67";
        static readonly Dictionary<string, string> Platforms = new Dictionary<string, string>
            { { "ACTi", "01" }, { "Hikvision", "Hikvision" }, { "Uniview", "UniView_IPC" }, { "Android", "Android" }, { "ENR", "30" } };

        public SettingTests()
        {
            // the window starts on the machine's zone among the listed ones; Mono lists only zone.tab's zones (no Etc/UTC)
            Environment.SetEnvironmentVariable("TZ", "Europe/London");
            TimeZoneInfo.ClearCachedData();
            CStatus.Motion1 = CStatus.Motion2 = CStatus.Motion3 = false;   // a static registry, kept from the last window
            cams.Add(Hik, 8080, "BRAND=Hikvision");   // the first row: the jobs reach it before the own-brand devices
            foreach (var ip in Chosen.Concat(new[] { Other }))
                cams.Add(ip, 8080, "MOTION_CONFIG3=3,1,5,6,7,8,80,1,10", "V2_AUDIO_ENABLED=0");
            cams.Add(Uni, 8080, "BRAND=Uniview");
            cams.Add(And, 8080, "BRAND=Android");
            cams.Add(Enr, 8080, "BRAND=ENR");
            cams.Start();
        }

        public void Dispose()
        {
            cams.Dispose();
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
            dir.Dispose();
        }


        // the main window with the stand-in's devices listed, two of them chosen (and more); then the Setting window from its button
        void WithMain(Action<FormMain> run, params string[] more)
        {
            ProgramDir.OnSta(() =>
            {
                using (var f = new FormMain())
                {
                    f.Show();
                    CTextBox.Pwd.Text = "123456";
                    foreach (var d in cams.Devices)
                        Data.RowAdd(new RowViewFormat { Ip = d.Ip, Mac = d["MAC_ADDRESS"], Sn = d["PRODUCTION_ID"], Name = "E32", Port = d.Port, Platform = Platforms[d.Brand], Status = "", Code = 0 });
                    foreach (var ip in Chosen.Concat(more)) Data.QCheckSelect(ip, true);
                    var grid = CDataGridView.View;
                    grid.CellValueChanged += (s, e) =>
                    {
                        if (e.RowIndex < 0 || grid.Columns[e.ColumnIndex].Name != "CMD_RETURN") return;
                        var r = grid.Rows[e.RowIndex].Cells;
                        reports.Add(r["DEVICE_WAN_IP"].Value + " " + r["CMD_RETURN"].Value + " " + r["DEVICE_STATUS_REPORT"].Value);
                    };
                    run(f);
                }
            });
        }

        // the codes a row's status took
        IEnumerable<string> Codes(string ip)
        {
            return reports.Where(r => r.StartsWith(ip + " ")).Select(r => r.Split(' ')[1]).Distinct();
        }

        static Setting Open()
        {
            CButon.OpenSetting.PerformClick();
            return (Setting)CForm.Setting;
        }

        static T C<T>(Setting w, string name)
        {
            return (T)typeof(Setting).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w);
        }

        static void Click(Control c) => ProgramDir.Click(c);

        // Apply; the jobs run while the wait box has its own message loop: the test's loop waits for it to close
        // (Mono's X11 driver is not safe with two threads pumping), then takes in the rows' status updates
        static void Apply(Setting w)
        {
            ProgramDir.WaitBoxClosed(() => Click(C<PictureBox>(w, "SettingConfirm")));
            Application.DoEvents();
            Assert.True(w.IsDisposed, "the window closes on Apply");
            Assert.All(Chosen, ip => Assert.Equal(33, Data.QGet(ip, "CMD_RETURN", true)));
        }

        [Fact]
        public void DateTimeWithDaylightSavingReachesTheChosenDevices()
        {
            var old = cams[Other]["DATE_CONFIG"];
            WithMain(f =>
            {
                var w = Open();
                Click(C<PictureBox>(w, "pictureBox_page1_checkbox"));
                C<TextBox>(w, "textBox_ip").Text = "127.0.0.1";
                C<ComboBox>(w, "comboBox_cycle").SelectedIndex = 2;
                Click(C<PictureBox>(w, "pictureBox_page1_timesaving"));
                C<ComboBox>(w, "comboBox_saving_s_mon").SelectedIndex = 3;
                C<ComboBox>(w, "comboBox_saving_s_day").SelectedIndex = 1;
                Apply(w);
            });
            foreach (var ip in Chosen)
            {
                Assert.Equal("1,1,4,2,02:00,1,1,10,1,03:00,7", cams[ip]["DAYLIGHT_SAVING_CONFIG"]);
                Assert.Equal("2,127.0.0.1,21600,+00", cams[ip]["DATE_CONFIG"]);
            }
            Assert.Equal(old, cams[Other]["DATE_CONFIG"]);
        }

        // a zone of the window's own list (Mono's: IANA ids, abbreviations for texts)
        static void Zone(Setting w, string id)
        {
            var zone = C<ComboBox>(w, "comboBox_zone");
            zone.SelectedItem = zone.Items.Cast<G.ComboboxItem>().First(z => z.Value.Id == id);
        }

        // the date page chosen, a manual date 2024-03-15 13:45:00 in that zone
        static void ManualDate(Setting w, string id)
        {
            Click(C<PictureBox>(w, "pictureBox_page1_checkbox"));
            C<RadioButton>(w, "radioButtonTimeManual").Checked = true;
            C<DateTimePicker>(w, "dateTimePicker1").Value = new DateTime(2024, 3, 15);
            C<DateTimePicker>(w, "dateTimePicker2").Value = new DateTime(2024, 3, 15, 13, 45, 0);
            Zone(w, id);
        }

        // a manual date: ISAPI, ONVIF (its token dated by the device's clock) and Android each take it, the recorder is not supported;
        // with daylight saving ISAPI and ONVIF are not; an ONVIF account beyond ASCII
        [Fact]
        public void DateTimeOnTheOtherBrands()
        {
            WithMain(f =>
            {
                var w = Open();
                ManualDate(w, "Asia/Tokyo");
                Apply(w);
                Assert.All(Chosen, ip => Assert.Equal("1,031500002024,13:45:00,+09", cams[ip]["DATE_CONFIG"]));
                Assert.Contains(Enr + " 26 Not supported", reports);
                Assert.All(new[] { Hik, Uni, And }, ip => Assert.Equal(33, Data.QGet(ip, "CMD_RETURN", true)));

                w = Open();
                Click(C<PictureBox>(w, "pictureBox_page1_checkbox"));
                C<RadioButton>(w, "radioButtonTimeAuto").Checked = true;
                Zone(w, "Asia/Tokyo");
                Click(C<PictureBox>(w, "pictureBox_page1_timesaving"));
                Apply(w);
                Assert.All(new[] { Hik, Uni }, ip => Assert.Contains(ip + " 26 Daylight Saving Not supported", reports));
            }, Hik, Uni, And, Enr);
            Assert.Equal(new[] { "manual", "2024-03-15T13:45:00", "CST-9:00:00" }, new[] { "TIME_MODE", "LOCAL_TIME", "TIME_ZONE" }.Select(k => cams[Hik][k]));
            Assert.Equal(new[] { "Manual", "CST-9" }, new[] { cams[Uni]["DATE_TIME_TYPE"], cams[Uni]["TZ"] });
            var offset = (new DateTime(2024, 3, 15, 4, 45, 0, DateTimeKind.Utc) - DateTime.UtcNow).TotalSeconds;
            Assert.InRange(double.Parse(cams[Uni]["TIME_OFFSET"], System.Globalization.CultureInfo.InvariantCulture), offset, offset + 120);
            Assert.Equal(new[] { "2024-03-15 13:45:00", "Asia/Tokyo" }, new[] { cams[And]["TIME"], cams[And]["TIME_ZONE"] });
            var url = OnvifDeviceClient.Targeturl(Uni, "8080");
            cams[Uni].User = Default.CUser = "管理者";
            try { Assert.False(OnvifDeviceClient.GetScopes(url, OnvifDeviceClient.GetSystemDateAndTime(url).UTCDateTime).IsException); }
            finally { Default.CUser = "admin"; }
        }

        [Fact]
        public void MotionRegionsCustomFullViewAndKeptSize()
        {
            var u = cams[Uni];
            u["MD_RECTANGLE"] = u["MD_RECTANGLE"].Substring(0, u["MD_RECTANGLE"].LastIndexOf("9999")) + "5000}}}]}";   // region 3 kept: its old size
            WithMain(f =>
            {
                var w = Open();
                Click(C<PictureBox>(w, "pictureBox_page2_checkbox"));
                // region 1 drawn, region 2 the whole view, region 3 keeps its size and is turned off
                C<RadioButton>(w, "radioButtonMontionC1").Checked = true;
                C<TextBox>(w, "textBoxMotionSX1").Text = "10";
                C<TextBox>(w, "textBoxMotionSY1").Text = "20";
                C<TextBox>(w, "textBoxMotionEX1").Text = "300";
                C<TextBox>(w, "textBoxMotionEY1").Text = "200";
                C<ComboBox>(w, "comboBox_montionSen1").SelectedIndex = 50;
                Click(C<PictureBox>(w, "pictureBoxMotionC1"));
                Click(C<PictureBox>(w, "pictureBoxMotionC2"));
                C<RadioButton>(w, "radioButtonMontionB3").Checked = true;
                Apply(w);
                foreach (var ip in Chosen)
                {
                    Assert.Equal("1,1,10,20,300,200,50,1,10", cams[ip]["MOTION_CONFIG1"]);
                    Assert.Equal("2,1,0,0,1919,1079,70,1,10", cams[ip]["MOTION_CONFIG2"]);
                    Assert.Equal("3,0,5,6,7,8,70,1,10", cams[ip]["MOTION_CONFIG3"]);
                }
                Assert.Equal("1,0,0,0,0,0,80,1,10", cams[Other]["MOTION_CONFIG1"]);
                // Uniview's LAPI: the regions on a 0-9999 scale of the 1920x1080 view
                var areas = Newtonsoft.Json.Linq.JObject.Parse(u["MD_RECTANGLE"])["RectangleAreas"].Select(a => string.Join(",", new[] { "Enabled", "Sensitivity", "Duration", "TargetSize" }
                    .Select(k => a[k]).Concat(new[] { "TopLeft", "BottomRight" }.SelectMany(c => new[] { a["Area"][c]["X"], a["Area"][c]["Y"] }))));
                Assert.Equal(new[] { "1,50,1,10,52,185,1614,2037", "1,70,1,10,0,0,9999,9999", "0,70,1,10,0,0,9999,5000" }, areas);
                Assert.Equal("{\"Enable\":\"1\"}", u["MD_PLAN_STATUS"]);
                // without a region to keep (reading it fails first on them): Hikvision is left alone, the recorder is not supported,
                // the Uniview that is off fails
                cams[Uni].Stop();
                w = Open();
                Click(C<PictureBox>(w, "pictureBox_page2_checkbox"));
                C<RadioButton>(w, "radioButtonMontionAll3").Checked = true;
                reports.Clear();
                Apply(w);
                Assert.Equal(new[] { "3", "33" }, Codes(Hik));
                Assert.Contains(Enr + " 26 Not supported", reports);
                Assert.Contains("46", Codes(Uni));
                // a device with one region and no V2_VIDEO_RESOLUTION: region 2 to keep, region 3 the whole view; region 1 is sent;
                // then off: its region to keep can't be read
                Action<ListMotionFormat> acti = o => typeof(SettingMotion).GetMethod("ACTiFunction", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Other, o });
                lock (cams[Other].State) foreach (var k in new[] { "MOTION_CONFIG2", "MOTION_CONFIG3", "AUTHEN_CONFIG" }) cams[Other].State.Remove(k);
                acti(new ListMotionFormat { Region2 = { Old = true }, Region3 = { AllV = true } });
                Assert.Equal("1,0,0,0,0,0,0,0,0", cams[Other]["MOTION_CONFIG1"]);
                cams[Other].Stop();
                acti(new ListMotionFormat { Region1 = { Old = true } });
                Assert.Contains("5", Codes(Other));
            }, Uni, Hik, Enr);
        }

        // one device without H265: it falls back to H264; the devices, one after another, each get the resolution chosen,
        // also after the Hikvision (no MAX_VIDEO_STREAMS) before them; the variable mode leaves no average rate to choose;
        // stream 1 sent as stream 0 (a device without MAX_VIDEO_STREAMS), an FPS the device does not list (the next one up),
        // resolutions listed with spaces
        [Fact]
        public void VideoStreamAndAudio()
        {
            cams[Chosen[1]]["ENCODER_CAP"] = "H264,H265,MJPEG";
            var parallel = Default.ParallelMax.MaxDegreeOfParallelism;
            Default.ParallelMax.MaxDegreeOfParallelism = 1;
            try
            {
                WithMain(f =>
                {
                    var w = Open();
                    Click(C<PictureBox>(w, "pictureBox_page3_checkbox"));
                    C<ComboBox>(w, "comboBox_page3_datamode1").SelectedIndex = 1;   // variable: quality and GOP
                    C<ComboBox>(w, "comboBox_page3_encoder1").Text = "H265";
                    Assert.False(C<ComboBox>(w, "comboBox_page3_avgdatarate1").Enabled);
                    C<ComboBox>(w, "comboBox_page3_resolution1").Text = "720P";
                    C<ComboBox>(w, "comboBox_page3_fps1").SelectedIndex = 1;   // half the device's maximum
                    C<ComboBox>(w, "comboBox_page3_quality1").Text = "MIDDLE";
                    C<ComboBox>(w, "comboBox_page3_gop1").Text = "4";
                    C<RadioButton>(w, "radioButton_page3_audio_e").Checked = true;
                    C<ComboBox>(w, "radioButton_page3_audio_vol").SelectedIndex = 4;
                    Apply(w);
                    Assert.Equal(new[] { "3", "26", "33" }, Codes(Enr));   // the recorder: not supported, nothing sent

                    Func<string, object[], object> call = (m, a) => typeof(SettingVideoAudio).GetMethod(m, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, a);
                    call("SendVideoUrl", new object[] { IPAddress.Parse(Other), 8080, new VideoFormat { StreamNum = 0, Encoder = "H264", Resolution = "720P", Fps = "2",
                        VideoMode = "MODE1", VideoBitRate = "UNLIMITED", VideoBitRateAvg = "2M", VideoQuality = "HIGH", VideoGop = 3 } });
                    Assert.Equal(new[] { "N1280x720", "MODE1,5" }, new[] { "VIDEO_RESOLUTION_CURRENT", "VIDEO_FPS_CURRENT" }.Select(k => cams[Other][k].Split(';')[0]));
                    cams[Other]["VIDEO_RESOLUTION_CAP"] = "N1920x1080, N1280x720, N640x480;N640x480, N320x240";
                    Assert.Equal("N1280x720", call("GetResolution", new object[] { IPAddress.Parse(Other), 8080, "720P", 1 }));
                }, Enr, Hik);
            }
            finally { Default.ParallelMax.MaxDegreeOfParallelism = parallel; }
            foreach (var enc in new[] { "H264", "H265" })
            {
                var d = cams[Chosen[enc == "H264" ? 0 : 1]];
                Func<string, string> stream1 = k => d[k].Split(';')[0];   // per-stream values "stream1;stream2"
                Assert.Equal(new[] { enc, "N1280x720", "MODE1,15", "MIDDLE", "4" }, new[] { "ENCODER_CURRENT", "VIDEO_RESOLUTION_CURRENT", "VIDEO_FPS_CURRENT", "VIDEO_" + enc + "_QUALITY", "VIDEO_GOP_LENGTH" }.Select(stream1));
                Assert.Equal(new[] { "1", "5", "HIGH" }, new[] { d["V2_AUDIO_ENABLED"], d["AUDIO_OUT_VOLUME"], d["AUDIO_IN_SENSITIVITY"] });
            }
            Assert.Equal("0", cams[Other]["V2_AUDIO_ENABLED"]);
        }

        // not supported on Hikvision, Uniview and the recorder
        [Fact]
        public void UrlCommandsAddedRemovedSentAndListedAgain()
        {
            var fw = Path.Combine(Path.GetTempPath(), "A1D-500-V6.12.01-AC.upg");
            File.WriteAllText(fw, "firmware");
            WithMain(f =>
            {
                var w = Open();
                Click(C<PictureBox>(w, "pictureBox_page4_checkbox"));
                var cgi = C<ComboBox>(w, "comboBox_page4_cgi");
                var cmd = C<TextBox>(w, "textBox_page4_url");
                var add = C<PictureBox>(w, "pictureBox_url_add");
                foreach (var c in new[] { "SYSTEM|VIDEO_CAMERA_NAME=Hall", "ENCODER|V2_AUDIO_ENABLED=1", "ENCODER|AUDIO_OUT_VOLUME=12" })
                {
                    cgi.Text = c.Split('|')[0];
                    cmd.Text = c.Split('|')[1];
                    Click(add);
                }
                var grid = CDataGridView.XUrl;
                Assert.Equal(3, grid.Rows.Count);
                // the second is removed from the list and the file, the third is not chosen
                var cellClick = typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance);
                cellClick.Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns["URL_REMOVE"].Index, 1) });
                cellClick.Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns["DEVICE_SELECT_PIC"].Index, 1) });
                Assert.Equal(new[] { "VIDEO_CAMERA_NAME=Hall", "AUDIO_OUT_VOLUME=12" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["URL_CMD"].Value));
                // an UPDATE command uploads its file (the path as Browse fills it in)
                cgi.Text = "UPDATE";
                cmd.Text = "FIRMWARE";
                Click(add);
                grid.Rows[2].Cells["URL_FILEPATH"].Value = fw;
                Apply(w);

                Assert.All(new[] { Hik, Uni, Enr }, ip => Assert.Contains(ip + " 26 Not supported", reports));

                w = Open();
                Assert.Equal(new[] { "VIDEO_CAMERA_NAME=Hall", "AUDIO_OUT_VOLUME=12", "FIRMWARE" }, CDataGridView.XUrl.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["URL_CMD"].Value));
                w.Close();
            }, Hik, Uni, Enr);
            File.Delete(fw);
            Thread.Sleep(1000);   // the upload's reboot
            foreach (var ip in Chosen)
            {
                Assert.Equal(new[] { "Hall", "0", "3" }, new[] { cams[ip]["VIDEO_CAMERA_NAME"], cams[ip]["V2_AUDIO_ENABLED"], cams[ip]["AUDIO_OUT_VOLUME"] });
                Assert.EndsWith("A1D-500-V6.12.01-AC", cams[ip]["FIRMWARE_VERSION"]);   // the program sends the file's whole path as its name
            }
            Assert.Equal("Lobby", cams[Other]["VIDEO_CAMERA_NAME"]);
        }

        // the choices of pages 1-3 come back at the next opening: the sync cycle, daylight saving still on, the GOP as chosen;
        // a Hikvision answering in its firmware's namespace fails alone; a zone with a hyphen in its cities; the tab page's border
        [Fact]
        public void ChoicesAreBackAtTheNextOpening()
        {
            WithMain(f =>
            {
                    var w = Open();
                    Click(C<PictureBox>(w, "pictureBox_page1_checkbox"));
                    C<TextBox>(w, "textBox_ip").Text = "127.0.0.1";
                    C<ComboBox>(w, "comboBox_cycle").SelectedIndex = 3;
                        Click(C<PictureBox>(w, "pictureBox_page1_timesaving"));
                    C<ComboBox>(w, "comboBox_saving_e_mon").SelectedIndex = 10;
                    Click(C<PictureBox>(w, "pictureBox_page2_checkbox"));
                    C<RadioButton>(w, "radioButtonMontionC2").Checked = true;
                    C<TextBox>(w, "textBoxMotionEX2").Text = "640";
                    Click(C<PictureBox>(w, "pictureBoxMotionC2"));
                    Click(C<PictureBox>(w, "pictureBox_page3_checkbox"));
                    C<RadioButton>(w, "radioButton_page3_stream2").Checked = true;
                    C<ComboBox>(w, "comboBox_page3_datamode2").SelectedIndex = 1;
                    C<ComboBox>(w, "comboBox_page3_gop2").Text = "4";
                    C<RadioButton>(w, "radioButton_page3_audio_e").Checked = true;
                    C<ComboBox>(w, "radioButton_page3_audio_vol").SelectedIndex = 4;
                    Apply(w);

                    w = Open();
                    Assert.Equal("127.0.0.1", C<TextBox>(w, "textBox_ip").Text);
                    Assert.Equal(3, C<ComboBox>(w, "comboBox_cycle").SelectedIndex);
                    Assert.True(CStatus.TimeSaving);   // so Apply sends it on again
                    Assert.Equal(10, C<ComboBox>(w, "comboBox_saving_e_mon").SelectedIndex);
                    Assert.True(CStatus.Motion2 && C<RadioButton>(w, "radioButtonMontionC2").Checked);
                    Assert.Equal("640", C<TextBox>(w, "textBoxMotionEX2").Text);
                    Assert.True(C<RadioButton>(w, "radioButton_page3_stream2").Checked);
                    Assert.Equal(1, C<ComboBox>(w, "comboBox_page3_datamode2").SelectedIndex);
                    Assert.Equal("4", C<ComboBox>(w, "comboBox_page3_gop2").Text);
                    Assert.True(C<RadioButton>(w, "radioButton_page3_audio_e").Checked);
                    Assert.Equal(5, C<ComboBox>(w, "radioButton_page3_audio_vol").SelectedItem);

                    // a manual date in a half-hour zone: the device takes it (MMdd0000yyyy), it is shown again as that date in that zone
                    cams[Hik]["XMLNS"] = "http://www.isapi.org/ver20/XMLSchema";
                    Data.QCheckSelect(Hik, true);
                    ManualDate(w, "Asia/Kolkata");
                    Click(C<PictureBox>(w, "pictureBox_page1_timesaving"));   // off: ISAPI takes the date
                    reports.Clear();
                    Apply(w);
                    Assert.Equal("1,031500002024,13:45:00,+05:30", cams[Chosen[0]]["DATE_CONFIG"]);
                    Assert.Contains("30", Codes(Hik));
                    w = Open();
                    Assert.True(C<RadioButton>(w, "radioButtonTimeManual").Checked);
                    Assert.Equal(new DateTime(2024, 3, 15), C<DateTimePicker>(w, "dateTimePicker1").Value.Date);
                    Assert.Equal(new TimeSpan(13, 45, 0), C<DateTimePicker>(w, "dateTimePicker2").Value.TimeOfDay);
                    Assert.Equal("Asia/Kolkata", ((G.ComboboxItem)C<ComboBox>(w, "comboBox_zone").SelectedItem).Value.Id);
                    var zone = C<ComboBox>(w, "comboBox_zone");
                    const string kamchatka = "(UTC+12:00) Petropavlovsk-Kamchatsky - Old";
                    zone.SelectedIndex = zone.Items.Add(new G.ComboboxItem { Text = kamchatka, Value = TimeZoneInfo.CreateCustomTimeZone("Kamchatka Standard Time", TimeSpan.FromHours(12), kamchatka, "PETT") });
                    Assert.EndsWith(",+12", SettingDateTime.Load().Datecmd);

                    var page = C<TabPage>(w, "tabPage1");
                    using (var bmp = new Bitmap(100, 100))
                    using (var g = Graphics.FromImage(bmp))
                    {
                        typeof(Setting).GetMethod("TabBoardColor", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w, new object[] { page, new PaintEventArgs(g, new Rectangle(10, 10, 50, 50)) });
                        Assert.Equal(new[] { CColor.GyBule.ToArgb(), 0 }, new[] { bmp.GetPixel(0, 30).ToArgb(), bmp.GetPixel(10, 30).ToArgb() });
                    }
                    w.Close();
            });
            // the date and daylight saving saved empty (null): nothing to load
            G.SettingXml = System.Xml.Linq.XElement.Parse("<SETTING><DATE_TIME Saving=\"\" Date=\"2,127.0.0.1,3600,+00\" Zone=\"\"/></SETTING>");
            Assert.Null(LoadSave.LoadDateTime());
        }
    }
}
