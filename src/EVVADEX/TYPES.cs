using System;
using System.Drawing;
using System.Linq;

namespace EVVADEX
{
    // 裝置連線
    public class CONNECT
    {
        public G H;
        public string Ip;
        public int Port;
        public int CH;
        public string User;
        public string Pwd;
        public string MAC = string.Empty;

        public CONNECT(G H, string Ip, int Port, int CH = 1, string User = null, string Pwd = null)
        {
            this.H = H; this.Ip = Ip; this.Port = Port; this.CH = CH;
            this.User = User ?? H.DEFAULT_USER;
            this.Pwd = Pwd ?? H.DEFAULT_PWD;
        }

        public override string ToString() { return Ip; }
    }

    // 裝置識別 (UID_SCAN / UID_MDEVICE)
    public class UID
    {
        public G H;
        public string MAC, IP, FW, SN;
        public int PORT;

        public UID(G H, string MAC, string IP, int PORT = 0, string FW = "", string SN = "")
        {
            this.H = H; this.IP = IP ?? string.Empty; this.PORT = PORT; this.FW = FW ?? string.Empty; this.SN = SN ?? string.Empty;
            // 未給 MAC: 由掃描表以 IP 找
            this.MAC = MAC ?? string.Empty;
            if (this.MAC == string.Empty && H != null)
                this.MAC = H.UID_SCAN.Values.Where(x => x.IP == this.IP && (PORT == 0 || x.PORT == PORT)).Select(x => x.MAC).FirstOrDefault() ?? string.Empty;
        }

        public static explicit operator CONNECT(UID uid)
        {
            return new CONNECT(uid.H, uid.IP, uid.PORT) { MAC = uid.MAC };
        }
    }

    // 狀態回報
    public class FILL_STATUS
    {
        public UID UID;
        public STATUS STATUS;
        public string MSG;

        public FILL_STATUS(UID UID, STATUS STATUS, string MSG = "")
        {
            this.UID = UID; this.STATUS = STATUS; this.MSG = MSG;
        }
    }

    public class IPChgReq
    {
        public G H;
        public string MAC;
        public int WanType;     // 1: DHCP, 2: STATIC
        public string WanIP, WanMask, WanGateway;
        public string User, Pwd;
    }

    public class COM_REQ
    {
        public CONNECT XCONNECT;
        public int SERIAL_PORT;
        public string SEND_TEXT;
    }

    public class SET_ASYNC_URL
    {
        public string CMD;
        public string FILTER;
    }

    public enum ON_OFF { OFF, ON }

    public class DATE_DAYLIGHT_SAVING_REQ
    {
        public CONNECT XCONNECT;
        public DATE_CONFIG DATE_CONFIG;
        public DAYLIGHT_SAVING_CONFIG DAYLIGHT_SAVING_CONFIG;
    }

    public struct DATE_CONFIG
    {
        public int TYPE;
        public string CMD1, CMD2, ZONE;
    }

    public struct DAYLIGHT_SAVING_CONFIG
    {
        public ON_OFF ONOFF;
        public DAYLIGHT_SAVING_TIME START, END;
    }

    public struct DAYLIGHT_SAVING_TIME
    {
        public int TYPE, MON, WEEK, DAY;
        public string TIME;
    }

    public class MOTION_REQ
    {
        public CONNECT XCONNECT;
        public MOTION_CONFIG MOTION_CONFIG_1, MOTION_CONFIG_2, MOTION_CONFIG_3;
    }

    public struct MOTION_CONFIG
    {
        public int REGION_NO;
        public ON_OFF ONOFF;
        public Point START_PONIT, END_PONIT;
        public int SEN, TIME, THD;
    }

    public class OBJ_MD_REQ
    {
        public CONNECT XCONNECT;
        public OBJ_MD_REGION OBJ_MD_REGION_1, OBJ_MD_REGION_2, OBJ_MD_REGION_3, OBJ_MD_REGION_4, OBJ_MD_REGION_5,
                             OBJ_MD_REGION_6, OBJ_MD_REGION_7, OBJ_MD_REGION_8, OBJ_MD_REGION_9;
        public OBJ_MD_EXCLUDE_REGIONS OBJ_MD_EXCLUDE_REGIONS;
    }

    public struct OBJ_MD_REGION
    {
        public int REGION_NO;
        public ON_OFF ONOFF;
        public int TIMER, OBJX, OBJY, OBJTHD;
        public int VX;  // 頂點數 3~12
        public Point VP01, VP02, VP03, VP04, VP05, VP06, VP07, VP08, VP09, VP10, VP11, VP12;
    }

    public struct OBJ_MD_EXCLUDE_REGIONS
    {
        public ON_OFF ONOFF;
        public int TIMER, OBJX, OBJY, OBJTHD;
    }

    public class SETMAC_REQ
    {
        public CONNECT XCONNECT;   // XCONNECT.MAC = 新 MAC
        public bool CK;
        public string SN;
    }

    public class SETMAC_ENR_REQ
    {
        public CONNECT XCONNECT;   // XCONNECT.MAC = 新 MAC
        public bool CK;
        public string SN;
    }

    public enum DIO_CMD { DIO1, DIO2, DIO4, DIO8, DIO16 }

    public enum DIO_MANUAL_CMD { DI, DI4DO2 }

    public class DIO_REQ
    {
        public CONNECT XCONNECT;
        public DIO_CMD CMD;
    }

    public class DIO_MANUAL_REQ
    {
        public CONNECT XCONNECT;
        public DIO_MANUAL_CMD CMD;
    }

    public struct DIO_STATUS
    {
        public int DI, DO;
    }

    public class UPGRADE_REQ
    {
        public CONNECT XCONNECT;
        public string FILE_FULL_PATH;
        public string MD5_FILE_FULL_PATH;
        public UPGRADE_CMD UPGRADE_CMD;
        public UPGRADE_MODE UPGRADE_MODE;
        public bool NOT_CHECK;
    }

    public class UPLOAD_REQ
    {
        public G H;
        public string UPG_SAVE, UPG_KEY, FILE_FULL_PATH, MD5_FILE_FULL_PATH;

        public UPLOAD_REQ(G H, string UPG_SAVE, string UPG_KEY, string FILE_FULL_PATH, string MD5_FILE_FULL_PATH)
        {
            this.H = H; this.UPG_SAVE = UPG_SAVE; this.UPG_KEY = UPG_KEY;
            this.FILE_FULL_PATH = FILE_FULL_PATH; this.MD5_FILE_FULL_PATH = MD5_FILE_FULL_PATH;
        }
    }

    public struct AUTO_FIRMWARE_INFO
    {
        public int NEW_FIRMWARE_COUNT;
    }

    public class ADVANCE_INFO
    {
        public string CAMERA_NAME, VIDEO_RESOLUTION, VIDEO_ENCODER, VIDEO_FPS, AUDIO_ENABLE,
                      PORT_VIDEO, PORT_CONTROL, PORT_RTSP, PORT_HTTP;
    }

    public struct PORT_INFO
    {
        public int PORT_HTTP, PORT_VIDEO, PORT_CONTROL, V2_PORT_RTSP;
    }

    // SYSTEM_INFO "Platform" (+ Channels)
    public enum PLATFORM
    {
        UNKNOW, A1, AS, V1, V1_01, V1_04, V1_08, V1_16, V2, AB_S266, AB_S288, AH1, C,
        ECD, ENR_G1, ENR_G2, ENR_G3, MNR, iBOX, BNR
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class StringValueAttribute : Attribute
    {
        public readonly string Value;
        public StringValueAttribute(string Value) { this.Value = Value; }
    }
}

namespace EVVADEX.EXT
{
    public static class EXT
    {
        // [StringValue] 文字, 否則名稱
        public static string GetStringValue(this Enum value)
        {
            var A = (StringValueAttribute)Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(StringValueAttribute));
            return A == null ? value.ToString() : A.Value;
        }
    }
}

namespace EVVADEX.FORM
{
    // 手動加入的 IP 範圍
    public class IP_ZONE
    {
        public G H;
        public string StartIp, EndIp;
        public int Port;
    }

    public class MDEVICE_INFO
    {
        public SYSTEM_INFO SYSTEM_INFO;
        public SYSTEM_LOG SYSTEM_LOG;
        public string MULTICAST_IP;
    }
}
