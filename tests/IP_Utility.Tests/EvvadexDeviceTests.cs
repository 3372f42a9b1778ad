using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Camera;
using EVVADEX;
using EVVADEX.FLOW;
using EVVADEX.FUNC;
using Xunit;

// Upgrade, serial, DIO and PTZ flows against the stand-in camera, in-process on 127.R.2.x
public class EvvadexDeviceFixture : IDisposable
{
    public const int PORT = 18081, SEARCH_PORT = 16006;
    // a random 127.R.2.x per run, so that runs side by side do not meet
    public static readonly string NET = "127." + new Random().Next(1, 255) + ".2.";
    public readonly Cameras CAMS = new Cameras(NET + "1", SEARCH_PORT) { RebootSeconds = 2 };
    public readonly string DIR = Path.Combine(Path.GetTempPath(), "evvadex-" + Guid.NewGuid().ToString("N"));

    public EvvadexDeviceFixture()
    {
        ThreadPool.SetMinThreads(64, 64);
        Directory.CreateDirectory(DIR);
        for (int n = 60; n <= 63; n++) CAMS.Add(NET + n, PORT);
        CAMS.Add(NET + "64", PORT, "BRAND=ENR");
        CAMS.Add(NET + "80", PORT, "NEW_FIRMWARE=A1D-500-V6.11.40-AC");
        CAMS.Add(NET + "81", PORT, "ISP_FIRMWARE=ISP-F-0221-V1.03.06");
        CAMS.Add(NET + "82", PORT);
        CAMS.Add(NET + "83", PORT, "SERIAL_LOOPBACK=0");
        CAMS.Add(NET + "84", PORT, "DI=1", "DO=1");
        CAMS.Add(NET + "85", PORT, "DI=2", "DO=2");
        CAMS.Add(NET + "86", PORT, "DIO_PORTS=4");
        CAMS.Add(NET + "87", PORT, "DIO_PORTS=8");
        CAMS.Add(NET + "88", PORT, "DIO_PORTS=16");
        CAMS.Add(NET + "89", PORT, "DI=1", "DO=1", "DIO_LOOP=0");
        CAMS.Add(NET + "90", PORT, "DI=1", "DO=1", "DIO_LOOP=0");
        CAMS.Add(NET + "91", PORT, "DI=4", "DO=2");
        CAMS.Add(NET + "92", PORT, "PT_DRIFT=1,-1");
        CAMS.Add(NET + "93", PORT, "PT_DRIFT=6,0");
        CAMS.Add(NET + "94", PORT);
        CAMS.Add(NET + "95", PORT);
        CAMS.Add(NET + "96", PORT);
        // a camera whose SYSTEM_LOG fails
        Device.Protocols["NO_SYSTEM_LOG"] = (d, r) => r.Query.EndsWith("&SYSTEM_LOG") ? "ERROR: SYSTEM_LOG\n" : Acti.Http(d, r);
        CAMS.Add(NET + "97", PORT).Brand = "NO_SYSTEM_LOG";
        // a PTZ camera without tours and moves
        var PT = CAMS.Add(NET + "98", PORT);
        PT.State.Remove("PTZ_TOUR_STATE");
        PT.State.Remove("MOVE");
        CAMS.Start();
    }

    public void Dispose()
    {
        CAMS.Dispose();
        Directory.Delete(DIR, true);
    }
}

public class EvvadexDeviceTests : IClassFixture<EvvadexDeviceFixture>
{
    readonly Cameras CAMS;
    readonly string DIR;

    public EvvadexDeviceTests(EvvadexDeviceFixture f) { CAMS = f.CAMS; DIR = f.DIR; }

    static string IP(int n) { return EvvadexDeviceFixture.NET + n; }

    G NEW_G()
    {
        return new G
        {
            SEARCH_IP = IP(1), SEARCH_PORT = EvvadexDeviceFixture.SEARCH_PORT, SEARCH_TIMEOUT_MTIME = 300,
            URL_TIMEOUT_MTIME = 10000, BOOT_ON_WAIT_TIME = 0, AFTER_UPG_WAIT_TIME = 0, BOOT_OFF_TIMEOUT = 10, BOOT_ON_TIMEOUT = 20
        };
    }

    CONNECT CN(G H, string ip)
    {
        return new CONNECT(H, ip, EvvadexDeviceFixture.PORT) { MAC = CAMS[ip]["MAC_ADDRESS"] };
    }

    // a file and its MD5 file
    string FILE(string name, bool goodMd5 = true)
    {
        var path = Path.Combine(DIR, name);
        File.WriteAllBytes(path, Enumerable.Range(0, 3000).Select(i => (byte)(i * 7 + name.Length)).ToArray());
        var md5 = string.Concat(MD5.Create().ComputeHash(File.ReadAllBytes(path)).Select(b => b.ToString("x2")));
        File.WriteAllText(path + ".md5", (goodMd5 ? md5 : new string('0', 32)) + "  " + name);
        return path;
    }

    UPGRADE_REQ UPG(G H, string ip, UPGRADE_CMD cmd, UPGRADE_MODE mode, string path)
    {
        return new UPGRADE_REQ { XCONNECT = CN(H, ip), FILE_FULL_PATH = path, MD5_FILE_FULL_PATH = path + ".md5", UPGRADE_CMD = cmd, UPGRADE_MODE = mode };
    }

    [Fact]
    public void UPGRADE_GO_for_each_command_and_mode()
    {
        var FILES = new[]
        {
            new object[] { UPGRADE_CMD.FIRMWARE, "A1D-500-V6.11.32-AC.upg", "FIRMWARE_VERSION", "A1D-500-V6.11.32-AC" },   // in both modes
            new object[] { UPGRADE_CMD.ISP_IMAGE, "ISP-U-0221-V1.03.08.bin", "ISP_FIRMWARE", "ISP-F-0221-V1.03.08" },
            new object[] { UPGRADE_CMD.FIRMWARE, "A1D-500-V6.08.40-AC.upg", "FIRMWARE_VERSION", "A1D-500-V6.08.40-AC" },   // flashed twice
            new object[] { UPGRADE_CMD.ENR, "ENR-010-V1.00.01.upg", "FIRMWARE_VERSION", "ENR-010-V1.00.01" }              // an ENR
        };
        var JOBS = new[] { 0, 0, 1, 2, 3 }.Select((f, i) => new { IP = IP(60 + i), F = FILES[f], MODE = i == 1 ? UPGRADE_MODE._80503736 : UPGRADE_MODE.UPDATE }).ToList();
        foreach (var J in JOBS) FILE(J.F[1] as string);
        var H = NEW_G();
        var RESULTS = JOBS.AsParallel().WithDegreeOfParallelism(5).Select(J => new { J, S = UPG(H, J.IP, (UPGRADE_CMD)J.F[0], J.MODE, Path.Combine(DIR, J.F[1] as string)).UPGRADE_GO() }).ToList();
        foreach (var R in RESULTS)
        {
            Assert.True(R.S == STATUS.UPGRADE_OK, R.J.IP + " " + R.J.F[0] + " " + R.J.MODE + ": " + R.S);
            Assert.Equal(R.J.F[3], CAMS[R.J.IP][R.J.F[2] as string]);
        }
    }

    [Fact]
    public void UPGRADE_GO_refuses_another_family_and_sees_an_unchanged_version()
    {
        var H = NEW_G();
        Assert.Equal(STATUS.FILE_FORMAT_NG, UPG(H, IP(94), UPGRADE_CMD.FIRMWARE, UPGRADE_MODE.UPDATE, FILE("A1D-311-V5.10.01-AC.upg")).UPGRADE_GO());
        Assert.Equal(STATUS.FILE_NOT_FOUND, UPG(H, IP(94), UPGRADE_CMD.FIRMWARE, UPGRADE_MODE.UPDATE, Path.Combine(DIR, "none.upg")).UPGRADE_GO());
        // the MD5 does not match: the device reboots with its old firmware
        Assert.Equal(STATUS.UPGRADE_NG, UPG(H, IP(94), UPGRADE_CMD.FIRMWARE, UPGRADE_MODE.UPDATE, FILE("A1D-500-V6.11.35-AC.upg", false)).UPGRADE_GO());
        Assert.Equal("A1D-500-V6.11.31-AC", CAMS[IP(94)]["FIRMWARE_VERSION"]);
    }

    [Fact]
    public void AUTO_UPGRADE_installs_the_download_centre_firmware()
    {
        var H = NEW_G();
        Assert.Equal(STATUS.UPGRADE_OK, CN(H, IP(80)).AUTO_UPGRADE());
        Assert.Equal("A1D-500-V6.11.40-AC", CAMS[IP(80)]["FIRMWARE_VERSION"]);
        Assert.Equal(STATUS.NO_NEW_UPG_FILE, CN(H, IP(80)).AUTO_UPGRADE());
    }

    [Fact]
    public void IsNeedUpgIspAfterUpgFw_and_GET_ISP_LOOP_read_the_SYSTEM_LOG()
    {
        var H = NEW_G();
        Assert.True("A1D-500-V6.11.31-AC".IsNeedUpgIspAfterUpgFw(CN(H, IP(81))));    // ISP 1.03.06 too old
        Assert.False("A1D-500-V6.11.31-AC".IsNeedUpgIspAfterUpgFw(CN(H, IP(95))));   // ISP 1.03.07
        Assert.False("A1D-311-V5.11.31-AC".IsNeedUpgIspAfterUpgFw(CN(H, IP(81))));
        Assert.Equal("ISP-U-0221-V1.03.06", CN(H, IP(81)).GET_ISP_LOOP(PLATFORM.A1));
        Assert.Null(CN(H, IP(81)).GET_ISP_LOOP(PLATFORM.V1_04));
        // versions in order: ISP 1.04.00 is past 1.03.07; firmware 5.13.05 is past 5.12.12 (ISP 0100 needs 1.04.02)
        CAMS[IP(96)]["ISP_FIRMWARE"] = "ISP-F-0221-V1.04.00";
        Assert.False("A1D-500-V6.11.31-AC".IsNeedUpgIspAfterUpgFw(CN(H, IP(96))));
        CAMS[IP(96)]["ISP_FIRMWARE"] = "ISP-F-0100-V1.03.00";
        Assert.True("A1D-311-V5.13.05-AC".IsNeedUpgIspAfterUpgFw(CN(H, IP(96))));
        // no ISP value, or a short one
        CAMS[IP(96)]["ISP_FIRMWARE"] = "ISP-F-0221";
        Assert.False("A1D-500-V6.11.31-AC".IsNeedUpgIspAfterUpgFw(CN(H, IP(96))));
        lock (CAMS[IP(96)].State) CAMS[IP(96)].State.Remove("ISP_FIRMWARE");
        Assert.False("A1D-500-V6.11.31-AC".IsNeedUpgIspAfterUpgFw(CN(H, IP(96))));
    }

    [Fact]
    public void Upgrade_check_without_the_SYSTEM_LOG_finds_no_source()
    {
        var H = NEW_G();
        var CK = typeof(FLOW_UPGRADE).GetMethod("CK_UPG_VERR", BindingFlags.NonPublic | BindingFlags.Static);
        foreach (var CMD in new[] { UPGRADE_CMD.ISP_IMAGE, UPGRADE_CMD.BOOTLOADER })
        {
            var REQ = UPG(H, IP(97), CMD, UPGRADE_MODE.UPDATE, "unused");
            Assert.Equal(STATUS.CHECK_SOURCE_NOT_FOUND, CK.Invoke(null, new object[] { "ISP-U-0221-V1.03.07", REQ, REQ.XCONNECT }));
        }
    }

    [Fact]
    public void COM_TEST_echoes_through_the_loop_back_plug()
    {
        var H = NEW_G();
        Assert.Equal(STATUS.COM_ECHO_OK, new COM_REQ { XCONNECT = CN(H, IP(82)), SERIAL_PORT = 2, SEND_TEXT = "HELLO" }.COM_TEST());
        Assert.Equal("SERIAL2='HELLO'", H.COM_STATUS[IP(82)]);
        Assert.Equal(STATUS.COM_ECHO_NG, new COM_REQ { XCONNECT = CN(H, IP(83)), SERIAL_PORT = 1, SEND_TEXT = "HELLO" }.COM_TEST());
        Assert.Equal(STATUS.SERIAL_PORT_MAX_NG, new COM_REQ { XCONNECT = CN(H, IP(82)), SERIAL_PORT = 3, SEND_TEXT = "HELLO" }.COM_TEST());
    }

    [Fact]
    public void DIO_TEST_outputs_wired_back_to_inputs()
    {
        var H = NEW_G();
        var CMDS = new[] { DIO_CMD.DIO1, DIO_CMD.DIO2, DIO_CMD.DIO4, DIO_CMD.DIO8, DIO_CMD.DIO16 };
        var R = CMDS.Select((c, i) => Task.Run(() => new DIO_REQ { XCONNECT = CN(H, IP(84 + i)), CMD = c }.DIO_TEST())).ToArray();
        Assert.Equal(new[] { STATUS.DIO1_OK, STATUS.DIO2_OK, STATUS.DIO4_OK, STATUS.DIO8_OK, STATUS.DIO16_OK }, R.Select(t => t.Result).ToArray());
        Assert.Equal(STATUS.DI_1_CK_NG, new DIO_REQ { XCONNECT = CN(H, IP(89)), CMD = DIO_CMD.DIO1 }.DIO_TEST());   // not wired
    }

    [Fact]
    public void DIO_TEST_manual_with_the_operator_callback()
    {
        var H = NEW_G();
        var ASKED = 0;
        H.SET_DIO_CALLBACK(IntPtr.Zero, (p, action) =>
        {
            ASKED++;
            if (action != UI_ACTION.BY_UI_DESIGN_INPUT) CAMS[IP(90)]["DI_PRESSED"] = action == UI_ACTION.PUSH_INPUT_SW ? "1" : "0";
            FLOW_DIO.DIO_WAIT_MSG_PUSH = true;
        });
        Assert.Equal(STATUS.DI_OK, new DIO_MANUAL_REQ { XCONNECT = CN(H, IP(90)), CMD = DIO_MANUAL_CMD.DI }.DIO_TEST());
        Assert.Equal(STATUS.DI4DO2_OK, new DIO_MANUAL_REQ { XCONNECT = CN(H, IP(91)), CMD = DIO_MANUAL_CMD.DI4DO2 }.DIO_TEST());
        Assert.Equal(3, ASKED);
        // the operator does nothing: the input does not change
        H.SET_DIO_CALLBACK(IntPtr.Zero, (p, action) => FLOW_DIO.DIO_WAIT_MSG_PUSH = true);
        Assert.Equal(STATUS.DI_1_CK_NG, new DIO_MANUAL_REQ { XCONNECT = CN(H, IP(90)), CMD = DIO_MANUAL_CMD.DI }.DIO_TEST());
    }

    [Fact]
    public void PTZ_flows_read_the_step_error()
    {
        var H = NEW_G();
        FUNC_WAIT.TIME_SCALE = 0.001;
        try
        {
            var C = CN(H, IP(92));
            Assert.Equal(STATUS.PTZ_BURN_IN_OK, C.PTZ_BURN_IN_B9X(2));
            Assert.Equal(STATUS.PTZ_BURN_IN_OK, C.PTZ_BURN_IN_NON_B9X(2));
            Assert.Equal("5,0", CAMS[IP(92)]["PTZ_PRESET_SET"]);   // presets 1 to 5 cleared
            Assert.Equal(STATUS.PTZ_SMOOTH_OK, C.PTZ_SMOOTH());
            Assert.Equal(STATUS.PTZ_SMOOTH_OK, C.PTZ_MOVE_ONLY_SMOOTH());
            Assert.Equal(STATUS.PTZ_MOVE_ONLY_BURN_IN_OK, C.PTZ_MOVE_ONLY_BURN_IN(20));
            Assert.Equal("ZOOM_AF", CAMS[IP(92)]["FOCUS"]);
            Assert.Equal(STATUS.PTZ_BURN_IN_NG, CN(H, IP(93)).PTZ_BURN_IN_B9X(2));   // 6 steps lost a move
        }
        finally { FUNC_WAIT.TIME_SCALE = 1; }
    }

    [Fact]
    public void PTZ_flows_that_fail_midway_still_restore_the_camera()
    {
        var H = NEW_G();
        FUNC_WAIT.TIME_SCALE = 0.001;
        try
        {
            var C = CN(H, IP(98));
            var FLOWS = new Func<STATUS>[] { () => C.PTZ_BURN_IN_B9X(2), () => C.PTZ_BURN_IN_NON_B9X(2), () => C.PTZ_SMOOTH(), () => C.PTZ_MOVE_ONLY_SMOOTH(), () => C.PTZ_MOVE_ONLY_BURN_IN(20) };
            var NG = new[] { STATUS.SET_PTZ_TOUR_STATE_NG, STATUS.SET_PTZ_TOUR_STATE_NG, STATUS.SET_PTZ_TOUR_STATE_NG, STATUS.SET_PTZ_MOVE_NG, STATUS.SET_PTZ_MOVE_NG };
            for (int i = 0; i < FLOWS.Length; i++)
            {
                Assert.Equal(NG[i], FLOWS[i]());
                Assert.True(CAMS[IP(98)]["FOCUS"] == "ZOOM_AF", "flow " + i);   // auto focus again
                Assert.True(i > 2 || CAMS[IP(98)]["PTZ_TOUR_SET"] == "1,0", "flow " + i);
            }
        }
        finally { FUNC_WAIT.TIME_SCALE = 1; }
    }
}
