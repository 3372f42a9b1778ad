using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using System.Threading;
using Camera;
using EVVADEX;
using EVVADEX.FLOW;
using EVVADEX.EXT;
using EVVADEX.FORM;
using EVVADEX.FUNC;
using Xunit;

// The EVVADEX flows against the stand-in camera (stubs/Camera), in-process on 127.R.1.x
public class EvvadexFixture : IDisposable
{
    public const int PORT = 18080, SEARCH_PORT = 16005;
    // a random 127.R.1.x per run, so that runs side by side do not meet
    public static readonly string NET = "127." + new Random().Next(1, 255) + ".1.";
    public readonly Cameras CAMS = new Cameras(NET + "1", SEARCH_PORT) { RebootSeconds = 2 };

    public EvvadexFixture()
    {
        for (int n = 30; n <= 38; n++) CAMS.Add(NET + n, PORT);
        CAMS.Add(NET + "41", PORT, "WAN_TYPE=1");
        CAMS.Add(NET + "42", PORT, "BRAND=ENR");
        CAMS.Add(NET + "43", PORT).RebootSeconds = 600;
        CAMS.Start();
    }

    public void Dispose() { CAMS.Dispose(); }
}

public class EvvadexTests : IClassFixture<EvvadexFixture>
{
    readonly Cameras CAMS;
    readonly ConcurrentQueue<FILL_STATUS> OUT = new ConcurrentQueue<FILL_STATUS>();

    public EvvadexTests(EvvadexFixture f) { CAMS = f.CAMS; }

    static string IP(int n) { return EvvadexFixture.NET + n; }

    G NEW_G()
    {
        var H = new G
        {
            SEARCH_IP = IP(1), SEARCH_PORT = EvvadexFixture.SEARCH_PORT, SEARCH_TIMEOUT_MTIME = 300,
            URL_TIMEOUT_MTIME = 2000, BOOT_ON_WAIT_TIME = 0, BOOT_OFF_TIMEOUT = 5, BOOT_ON_TIMEOUT = 10
        };
        H.SET_STATUS_CALLBACK(IntPtr.Zero, (p, s) => OUT.Enqueue(s));
        return H;
    }

    // a caller that knows the device's MAC (from its list)
    CONNECT CN(G H, string ip)
    {
        return new CONNECT(H, ip, EvvadexFixture.PORT) { MAC = CAMS[ip]["MAC_ADDRESS"] };
    }

    [Fact]
    public void MDEVICE_GO_registers_the_device()
    {
        var H = NEW_G();
        MDEVICE_INFO INFO = null;
        H.SET_MDEVICE_CALLBACK(IntPtr.Zero, (p, d) => INFO = d);
        Assert.Equal(STATUS.MDEVICE_SCAN_OK, new CONNECT(H, IP(30), EvvadexFixture.PORT).MDEVICE_GO());
        Assert.Equal("00:0F:7C:00:00:1E", INFO.SYSTEM_INFO.MAC_ADDRESS);
        Assert.Equal(PLATFORM.A1, INFO.SYSTEM_INFO.PLATFORM);
        Assert.Equal("ISP-U-0221-V1.03.07", INFO.SYSTEM_LOG.ISP_FIRMWARE);
        Assert.Equal("228.5.6.1", INFO.MULTICAST_IP);
        var UID = FUNC_DATA.CD_GET(H.UID_SCAN, "00:0F:7C:00:00:1E");
        Assert.Equal(IP(30), UID.IP);
        Assert.Equal("STANDIN-0030", UID.SN);
    }

    [Fact]
    public void MDEVICE_SCAN_of_a_zone_then_of_the_table_then_MDEVICE_CLEAR()
    {
        var H = NEW_G();
        var SEEN = new ConcurrentBag<string>();
        H.SET_MDEVICE_CALLBACK(IntPtr.Zero, (p, d) => SEEN.Add(d.SYSTEM_INFO.MAC_ADDRESS));
        new IP_ZONE { H = H, StartIp = IP(32), EndIp = IP(29), Port = EvvadexFixture.PORT }.MDEVICE_SCAN();
        Assert.True(SpinWait.SpinUntil(() => SEEN.Count == 3, 10000));
        Assert.Equal(3, H.UID_MDEVICE.Count);

        H.MDEVICE_SCAN();
        Assert.True(SpinWait.SpinUntil(() => SEEN.Count == 6, 10000));
        H.MDEVICE_CLEAR();
        Assert.Empty(H.UID_MDEVICE);
    }

    [Fact]
    public void ADVANCE_INFO_GO_reads_the_current_video_and_ports()
    {
        var H = NEW_G();
        ADVANCE_INFO INFO = null;
        H.SET_ADVANCE_INFO_CALLBACK(IntPtr.Zero, (p, d) => INFO = d);
        Assert.Equal(STATUS.ADVANCE_INFO_SCAN_OK, CN(H, IP(31)).ADVANCE_INFO_GO());
        Assert.Equal("Lobby", INFO.CAMERA_NAME);
        Assert.Equal("VIDEO_RESOLUTION=N1920x1080", INFO.VIDEO_RESOLUTION);
        Assert.Equal("VIDEO_FPS=30", INFO.VIDEO_FPS);
        Assert.Equal("V2_PORT_RTSP=7070", INFO.PORT_RTSP);
        Assert.Equal("PORT_HTTP=18080", INFO.PORT_HTTP);
    }

    [Fact]
    public void CHANGE_IP_GO_moves_the_device_by_UDP()
    {
        var H = NEW_G();
        var MAC = CAMS[IP(33)]["MAC_ADDRESS"];
        var REQ = new IPChgReq { H = H, MAC = MAC, WanType = 2, WanIP = IP(53), WanMask = "255.0.0.0", WanGateway = IP(1) };
        Assert.Equal(STATUS.CHANGE_IP_SUCCESS, REQ.CHANGE_IP_GO());
        Assert.Equal(IP(53), FUNC_DATA.CD_GET(H.UID_SCAN, MAC).IP);
        Assert.Equal(STATUS.MDEVICE_SCAN_OK, new CONNECT(H, IP(53), EvvadexFixture.PORT).MDEVICE_GO());
    }

    [Fact]
    public void CHANGE_IP_RANGE_reports_each_device()
    {
        var H = NEW_G();
        var REQS = new[] { IP(34), IP(35) }.Select((ip, i) => new IPChgReq
        {
            H = H, MAC = CAMS[ip]["MAC_ADDRESS"], WanType = 2 - i, WanIP = IP(54 + i), WanMask = "255.0.0.0", WanGateway = IP(1)
        }).ToList();
        REQS.CHANGE_IP_RANGE();
        var END = OUT.Where(s => s.STATUS == STATUS.CHANGE_IP_SUCCESS || s.STATUS == STATUS.CHANGE_IP_OK).ToList();
        Assert.Equal(2, END.Count);
        Assert.Contains(END, s => s.STATUS == STATUS.CHANGE_IP_SUCCESS && s.UID.IP == IP(54));
        Assert.Equal(IP(35), CAMS[IP(35)].Ip);   // WanType 1: back on its DHCP lease
    }

    [Fact]
    public void CHANGE_IP_WITH_DHCP_fixes_the_leased_address()
    {
        var H = NEW_G();
        CAMS[IP(36)].Lease = IP(46);                                                          // static away from its lease
        Assert.Equal(STATUS.CHANGE_IP_WITH_DHCP_SUCCESS, CN(H, IP(36)).CHANGE_IP_WITH_DHCP());   // via DHCP, fixed at the lease
        Assert.Equal("2", CAMS[IP(46)]["WAN_TYPE"]);
        Assert.Equal(IP(46), CAMS[IP(46)]["WAN_IP"]);

        FLOW_CHANGE_IP.CHANGE_IP_WITH_DHCP_RANGE(new[] { CN(H, IP(41)) });                  // DHCP
        Assert.Single(OUT, s => s.STATUS == STATUS.CHANGE_IP_WITH_DHCP_SUCCESS);
        Assert.Equal("2", CAMS[IP(41)]["WAN_TYPE"]);
        Assert.Equal(IP(41), CAMS[IP(41)]["WAN_IP"]);
    }

    [Fact]
    public void FACTORY_GO_and_RTC_GO_reset_the_device()
    {
        var H = NEW_G();
        var C = CN(H, IP(37));
        Assert.Equal(STATUS.OK, C.SEND_URL(URL_CMD.VIDEO_CAMERA_NAME, "Gate").CK_URL(STATUS.NG));
        Assert.Equal(STATUS.FACTORY_DEFAULT_OK, C.FACTORY_GO());
        Assert.Equal("Lobby", CAMS[IP(37)]["VIDEO_CAMERA_NAME"]);
        Assert.Contains(OUT, s => s.STATUS == STATUS.BOOT_OFF);

        Assert.Equal(STATUS.SET_RTC_AND_FACTORY_OK, C.RTC_GO());
    }

    [Fact]
    public void SETMAC_burns_MAC_and_serial_into_a_camera_and_an_ENR()
    {
        var H = NEW_G();
        var C = new CONNECT(H, IP(38), EvvadexFixture.PORT) { MAC = "00:0F:7C:AA:00:38" };
        Assert.Equal(STATUS.CHECK_SETMAC_OK, new SETMAC_REQ { XCONNECT = C, CK = true, SN = "SN-NEW-38" }.SETMAC());
        Assert.Equal("00:0F:7C:AA:00:38", CAMS[IP(38)]["MAC_ADDRESS"]);

        var E = new CONNECT(H, IP(42), EvvadexFixture.PORT) { MAC = "00:0F:7C:AA:00:42" };
        Assert.Equal(STATUS.CHECK_SETMAC_OK, new SETMAC_ENR_REQ { XCONNECT = E, CK = true, SN = "SN-NEW-42" }.SETMAC());
        Assert.Equal("SN-NEW-42", FUNC_DATA.CD_GET(H.UID_SCAN, "00:0F:7C:AA:00:42").SN);
        Assert.Equal("SN-NEW-42", CAMS[IP(42)]["SERIAL"]);
        Assert.Equal("00:0F:7C:AA:00:42", CAMS[IP(42)]["MAC_ADDRESS"]);
    }

    [Fact]
    public void DAY_NIGHT_SAVING_GO_sets_date_and_daylight_saving()
    {
        var H = NEW_G();
        var REQ = new DATE_DAYLIGHT_SAVING_REQ
        {
            XCONNECT = CN(H, IP(31)),
            DATE_CONFIG = new DATE_CONFIG { TYPE = 2, CMD1 = "127.0.0.1", CMD2 = "3600", ZONE = "+08" },
            DAYLIGHT_SAVING_CONFIG = new DAYLIGHT_SAVING_CONFIG
            {
                ONOFF = ON_OFF.ON,
                START = new DAYLIGHT_SAVING_TIME { TYPE = 1, MON = 3, WEEK = 2, TIME = "02:00", DAY = 7 },
                END = new DAYLIGHT_SAVING_TIME { TYPE = 0, MON = 10, WEEK = 1, TIME = "03:00" }
            }
        };
        Assert.Equal(STATUS.DAY_NIGHT_SAVING_SUCCESS, REQ.DAY_NIGHT_SAVING_GO());
        Assert.Equal("2,127.0.0.1,3600,+08", CAMS[IP(31)]["DATE_CONFIG"]);
        Assert.Equal("1,1,3,2,02:00,7,0,10,1,03:00", CAMS[IP(31)]["DAYLIGHT_SAVING_CONFIG"]);
    }

    [Fact]
    public void MOTION_GO_with_AMTK_modify_and_OBJ_MD_GO()
    {
        var H = NEW_G();
        var C = CN(H, IP(32));
        Func<int, MOTION_CONFIG> M = n => new MOTION_CONFIG { REGION_NO = n, ONOFF = ON_OFF.ON, START_PONIT = new Point(10, 20), END_PONIT = new Point(10, 20), SEN = 80, TIME = 1, THD = 10 };
        var REQ = new MOTION_REQ { XCONNECT = C, MOTION_CONFIG_1 = M(1).AMTK_MOTION_VALUE_MODIFY(), MOTION_CONFIG_2 = M(2), MOTION_CONFIG_3 = M(3) };
        Assert.Equal(STATUS.SET_MOTION_OK, REQ.MOTION_GO());
        Assert.Equal("1,1,10,20,11,21,80,1,10", CAMS[IP(32)]["MOTION_CONFIG1"]);
        Assert.Equal("2,1,10,20,10,20,80,1,10", CAMS[IP(32)]["MOTION_CONFIG2"]);

        Func<int, OBJ_MD_REGION> R = n => new OBJ_MD_REGION { REGION_NO = n, ONOFF = ON_OFF.ON, TIMER = 5, OBJX = 10, OBJY = 10, OBJTHD = 50, VX = 4,
            VP01 = new Point(0, 0), VP02 = new Point(100, 0), VP03 = new Point(100, 100), VP04 = new Point(0, 100) };
        var OBJ = new OBJ_MD_REQ { XCONNECT = C, OBJ_MD_REGION_1 = R(1), OBJ_MD_REGION_2 = R(2), OBJ_MD_REGION_3 = R(3), OBJ_MD_REGION_4 = R(4),
            OBJ_MD_REGION_5 = R(5), OBJ_MD_REGION_6 = R(6), OBJ_MD_REGION_7 = R(7), OBJ_MD_REGION_8 = R(8), OBJ_MD_REGION_9 = R(9),
            OBJ_MD_EXCLUDE_REGIONS = new OBJ_MD_EXCLUDE_REGIONS { ONOFF = ON_OFF.ON, TIMER = 5, OBJX = 10, OBJY = 10, OBJTHD = 50 } };
        Assert.Equal(STATUS.SET_OBJ_MD_OK, OBJ.OBJ_MD_GO());
        Assert.Equal("9,1,5,10,10,50,4,0,0,100,0,100,100,0,100", CAMS[IP(32)]["OBJ_MD_REGION9"]);
        Assert.Equal("1,5,10,10,50", CAMS[IP(32)]["OBJ_MD_EXCLUDE_REGIONS"]);
    }

    [Fact]
    public void FUNC_SP_CASE_rules()
    {
        Assert.True("A1D-500-V6.08.12-AC".IsNeedUpgTwoTimes());
        Assert.False("A1D-500-V6.09.01-AC".IsNeedUpgTwoTimes());
        Assert.False("A1D-311-V5.08.12-AC".IsNeedUpgTwoTimes());
        Assert.False("cfg.txt".IsNeedUpgTwoTimes());      // a short name, or the prefix alone
        Assert.False("A1D-500-V6".IsNeedUpgTwoTimes());
        Assert.True(PLATFORM.V1_04.IsNeedUpgWaitTwoMin() && PLATFORM.V1_04.IsVX());
        Assert.False(PLATFORM.C.IsNeedUpgWaitTwoMin() || PLATFORM.C.IsCanAutoUpgrade());
        Assert.True(PLATFORM.AH1.IsCanAutoUpgrade() && PLATFORM.C.IsAMTK() && PLATFORM.UNKNOW.IsENR());
    }

    [Fact]
    public void Reply_values_DIO_STATUS_without_a_value_and_the_384K_bitrate()
    {
        var D = FUNC_DATA.DIO_STATUS(new URL_RESULT { STATUS = URL_STATUS.OK, RESULT = "" });
        Assert.Equal(0, D.DI + D.DO);
        Assert.Equal("384K", VIDEO_MAX_BITRATE.K384.GetStringValue());
        Assert.Equal("384K", VIDEO_BITRATE.K384.GetStringValue());
    }

    [Fact]
    public void Wrong_account_and_no_answer_give_the_NG_status()
    {
        var H = NEW_G();
        var BAD = new CONNECT(H, IP(30), EvvadexFixture.PORT, 1, "admin", "wrong");
        Assert.Equal(STATUS.GET_SYSTEM_INFO_NG, BAD.MDEVICE_GO());

        var NONE = new CONNECT(H, IP(39), EvvadexFixture.PORT);
        Assert.Equal(STATUS.V2_WAN_STATUS_NG, NONE.CHANGE_IP_WITH_DHCP());
        Assert.DoesNotContain(H.UID_SCAN.Values, u => u.IP == IP(39));
    }

    [Fact]
    public void A_reboot_that_never_ends_gives_BOOT_ON_TM()
    {
        var H = NEW_G();
        H.BOOT_ON_TIMEOUT = 2;
        Assert.Equal(STATUS.BOOT_ON_TM, CN(H, IP(43)).FACTORY_GO());
        Assert.True(CAMS[IP(43)].Down);
    }
}
