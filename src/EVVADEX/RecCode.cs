/*
 * Declares only enums and field-only structs, with no methods, covering video setting choices,
 * command and platform selectors, outcome codes and the fields of device information, log and WAN
 * replies. Several enums depend on member position. VIDEO_BITRATE and VIDEO_BITRATE_CODE list the
 * same rates in the same order, while VIDEO_MAX_BITRATE puts UNLIMITED in front of them. The
 * bitrate and upgrade enums attach a StringValue text to each member. URL_RESULT pairs a
 * URL_STATUS with reply text, STATUS holds the broader set of result codes, and the info, log and
 * WAN structs start with null, false or 0 fields until assigned.
 */
using System;

namespace EVVADEX
{
    /// <summary>
    /// Members take implicit values from 0, so MAX is 0 and N800x600 is 12. Any code that stores or
    /// casts these numbers depends on this order, and inserting a member shifts every later value.
    /// </summary>
    public enum VIDEO_RESOLUTION_UI_ITEM
    {
        MAX,
        P1080,
        P720,
        D1,
        VGA,
        CIF,
        QVGA,
        QCIF,
        QQVGA,
        N2048x1536,
        N1440x1080,
        N1280x960,
        N800x600
    }

    /// <summary>
    /// Values follow position: MAX 0, HALF 1, Quarter 2, FPS2 3, FPS1 4. Reordering members changes
    /// any number already stored or compared.
    /// </summary>
    public enum VIDEO_FPS_UI_ITEM
    {
        MAX,
        HALF,
        Quarter,
        FPS2,
        FPS1
    }

    /// <summary>
    /// There are only two values, MODE1 as 0 and MODE2 as 1, so default(VIDEO_FPS) is MODE1.
    /// </summary>
    public enum VIDEO_FPS
    {
        MODE1,
        MODE2
    }

    /// <summary>
    /// UNLIMITED takes value 0, which puts every rate one place above its twin in VIDEO_BITRATE.
    /// For example, K28 is 1 here but 0 there, and M12 is 25 here but 24 there. An int cast between
    /// the two enums therefore lands one step off unless that offset is applied.
    /// </summary>
    public enum VIDEO_MAX_BITRATE
    {
        [StringValue("UNLIMITED")] UNLIMITED,
        [StringValue("28K")] K28,
        [StringValue("56K")] K56,
        [StringValue("128K")] K128,
        [StringValue("256K")] K256,
        [StringValue("384K")] K384,
        [StringValue("500K")] K500,
        [StringValue("750K")] K750,
        [StringValue("1M")] M1,
        [StringValue("1.2M")] M1P2,
        [StringValue("1.5M")] M1P5,
        [StringValue("2M")] M2,
        [StringValue("2.5M")] M2P5,
        [StringValue("3M")] M3,
        [StringValue("3.5M")] M3P5,
        [StringValue("4M")] M4,
        [StringValue("4.5M")] M4P5,
        [StringValue("5M")] M5,
        [StringValue("5.5M")] M5P5,
        [StringValue("6M")] M6,
        [StringValue("7M")] M7,
        [StringValue("8M")] M8,
        [StringValue("9M")] M9,
        [StringValue("10M")] M10,
        [StringValue("11M")] M11,
        [StringValue("12M")] M12
    }

    /// <summary>
    /// Twenty-five rates run from K28 (0) to M12 (24), with the same names and order as
    /// VIDEO_BITRATE_CODE. A cast through int therefore maps each member to its namesake; M1 is 7
    /// in both.
    /// </summary>
    public enum VIDEO_BITRATE
    {
        [StringValue("28K")] K28,
        [StringValue("56K")] K56,
        [StringValue("128K")] K128,
        [StringValue("256K")] K256,
        [StringValue("384K")] K384,
        [StringValue("500K")] K500,
        [StringValue("750K")] K750,
        [StringValue("1M")] M1,
        [StringValue("1.2M")] M1P2,
        [StringValue("1.5M")] M1P5,
        [StringValue("2M")] M2,
        [StringValue("2.5M")] M2P5,
        [StringValue("3M")] M3,
        [StringValue("3.5M")] M3P5,
        [StringValue("4M")] M4,
        [StringValue("4.5M")] M4P5,
        [StringValue("5M")] M5,
        [StringValue("5.5M")] M5P5,
        [StringValue("6M")] M6,
        [StringValue("7M")] M7,
        [StringValue("8M")] M8,
        [StringValue("9M")] M9,
        [StringValue("10M")] M10,
        [StringValue("11M")] M11,
        [StringValue("12M")] M12
    }

    /// <summary>
    /// This enum carries no StringValue texts. It shares names and positions with VIDEO_BITRATE, so
    /// adding or reordering a member in one enum but not the other breaks the index match.
    /// </summary>
    public enum VIDEO_BITRATE_CODE
    {
        K28,
        K56,
        K128,
        K256,
        K384,
        K500,
        K750,
        M1,
        M1P2,
        M1P5,
        M2,
        M2P5,
        M3,
        M3P5,
        M4,
        M4P5,
        M5,
        M5P5,
        M6,
        M7,
        M8,
        M9,
        M10,
        M11,
        M12
    }

    /// <summary>
    /// Values run from MJPEG 0 to H265 3. URL_CMD has a quality member, and STATUS has a
    /// SET_*_QUALITY_NG code, for each of these same four encoders.
    /// </summary>
    public enum VIDEO_ENCODER
    {
        MJPEG,
        MPEG4,
        H264,
        H265
    }

    /// <summary>
    /// NONE is the last member (3), so default(VIDEO_QUALITY) is HIGH, not NONE.
    /// </summary>
    public enum VIDEO_QUALITY
    {
        HIGH,
        MIDDLE,
        LOW,
        NONE
    }

    /// <summary>
    /// Values are implicit and sequential across every group, starting at OK 0. The group comments
    /// only mark where each set begins, and inserting a member anywhere renumbers every member
    /// after it.
    /// </summary>
    public enum STATUS
    {
        OK,
        NG,
        PROCESSING,
        SETTING,
        WATING,
        AUTO_SCAN,

        // Power on/off
        BOOT_ON,
        BOOT_OFF,
        BOOT_ON_TM,
        BOOT_OFF_TM,

        // Check Source
        CHECK_SOURCE_NOT_FOUND,

        // Check cap & Get (Video)
        MAX_VIDEO_STREAMS_NG,
        VIDEO_ENCODER_CAP_NG,
        VIDEO_RESOLUTION_CAP_NG,
        VIDEO_FPS_CAP_NG,
        VIDEO_BITRATE_CAP_NG,

        // Setting (Video)
        SET_ENCODER_NG,
        SET_RESOLUTION_NG,
        SET_FPS_NG,
        SET_MAX_BITRATE_NG,
        SET_BITRATE_NG,
        SET_MJPEG_QUALITY_NG,
        SET_MPEG4_QUALITY_NG,
        SET_H264_QUALITY_NG,
        SET_H265_QUALITY_NG,
        SET_VIDEO_GOP_LENGTH_NG,
        VIDEO_SETTING_OK,

        // Setting (Audio)
        AUDIO_SETTING_OK,
        SET_V2_AUDIO_ENABLED_NG,
        SET_AUDIO_OUT_VOLUME_NG,
        SET_AUDIO_IN_SENSITIVITY_NG,
        SET_AUDIO_IN_LEVEL_NG,

        // Scan Device
        MDEVICE_SCAN_OK,
        GET_V2_MULTICAST_IP_NG,
        GET_SYSTEM_INFO_NG,
        GET_SYSTEM_LOG_NG,

        // Advanced Items
        ADVANCE_INFO_SCAN_OK,

        GET_VIDEO_CAMERA_NAME_NG,
        GET_V2_AUDIO_ENABLED_NG,
        GET_PORT_NG,
        GET_V2_PORT_RTSP_NG,
        GET_VIDEO_FPS_CAP_NG,
        GET_VIDEO_RESOLUTION_CAP_NG,

        // Upgrade
        UPGRADE_OK,
        UPGRADE_NG,
        FILE_NOT_FOUND,
        FILE_FORMAT_NG,
        UPGRADE_NOT_SUPPORT,
        LONG_WATING_START,
        LONG_WATING_END,
        UPLOAD_START,
        UPLOAD_END,
        UPLOAD_OK,
        UPLOAD_NG,
        UPLOAD_TM,
        UPLOAD_CRASH_ERROR,
        CHECKING,
        DOWNLOAD_CENTER_NG,
        NO_NEW_UPG_FILE,
        ACCOUNT_FAIL,
        CONNECT_FAIL,
        UNKNOW_NG,
        URL_TIMEOUT,

        // Network
        ERROR_IP,
        CHANGE_IP_OK,
        CHANGE_IP_NG,
        V2_WAN_STATUS_NG,
        SET_WAN_TYPE_NG,
        SET_SAVE_REBOOT_NG,
        SET_WAN_IP_NG,
        SET_WAN_NETMASK_NG,
        SET_WAN_GATEWAY_NG,
        SET_DNS_PRIMARY_NG,
        SET_DNS_SECONDARY_NG,
        CHANGE_STATIC_IP_OK,
        CHANGE_STATIC_IP_NG,

        // Set Motion
        SET_MOTION_OK,
        SET_MOTION_CONFIG_1_NG,
        SET_MOTION_CONFIG_2_NG,
        SET_MOTION_CONFIG_3_NG,

        // Set Object MD
        SET_OBJ_MD_OK,
        SET_OBJ_MD_REGION_1_NG,
        SET_OBJ_MD_REGION_2_NG,
        SET_OBJ_MD_REGION_3_NG,
        SET_OBJ_MD_REGION_4_NG,
        SET_OBJ_MD_REGION_5_NG,
        SET_OBJ_MD_REGION_6_NG,
        SET_OBJ_MD_REGION_7_NG,
        SET_OBJ_MD_REGION_8_NG,
        SET_OBJ_MD_REGION_9_NG,
        SET_OBJ_MD_EXCLUDE_REGIONS_NG,
        SET_DAY_NIGHT_SAVING_OK,
        SET_DATE_CONFIG_NG,
        SET_DAYLIGHT_SAVING_CONFIG_NG,

        // PTZ
        PTZ_BURN_IN_OK,
        PTZ_BURN_IN_NG,
        PTZ_BURN_IN_1ST_START,
        PTZ_BURN_IN_2ST_START,
        PTZ_BURN_IN_1ST_END,
        PTZ_BURN_IN_2ST_END,
        PTZ_BURN_IN_1ST_RESULT,
        PTZ_BURN_IN_2ST_RESULT,
        SET_ZOOM_FOUCUS_NG,
        SET_PTZ_POSITION_NG,
        SET_PTZ_PRESET_SET_NG,
        SET_PTZ_TOUR_SET_NG,
        SET_PTZ_TOUR_STATE_NG,
        SET_PTZ_MOVE_NG,
        SET_PTZ_FOCUS_NG,
        GET_PT_ERROR_IN_STEPS,
        GET_PT_ERROR_IN_STEPS_NG,
        PTZ_SMOOTH_OK,
        PTZ_SMOOTH_NG,
        PTZ_SMOOTH_PRE_START,
        PTZ_SMOOTH_PRE_END,
        PTZ_SMOOTH_1ST_START,
        PTZ_SMOOTH_1ST_END,
        PTZ_SMOOTH_1ST_RESULT,
        PTZ_SMOOTH_2ST_START,
        PTZ_SMOOTH_2ST_END,
        PTZ_SMOOTH_2ST_RESULT,

        // MAC
        MACDEV_NG,
        SETMAC_OK,
        SETMAC_NG,

        // Serial IO
        SERIAL_PORT_MAX_NG,
        SET_SERIAL_PORT_NG,
        SET_GET_CTRL_MSG_NG,
        SET_SERIAL_HEX_NG,
        COM_PASS,
        COM_NG,

        // DIO
        SET_DIO_OUTPUT_NG,
        GET_DIO_STATUS_NG,

        DI_1_DEFAULT_NG,
        DI_1_CK_NG,
        DIO1_OK,

        DI_2_DEFAULT_NG,
        DI_2_CK_NG,
        DIO2_OK,

        DI_3_DEFAULT_NG,
        DI_3_CK_NG,

        DI_4_DEFAULT_NG,
        DI_4_CK_NG,
        DIO4_OK,

        DI_7_DEFAULT_NG,
        DI_7_CK_NG,

        DI_8_DEFAULT_NG,
        DI_8_CK_NG,
        DIO8_OK,

        DI_11_DEFAULT_NG,
        DI_11_CK_NG,

        DI_12_DEFAULT_NG,
        DI_12_CK_NG,

        DI_15_DEFAULT_NG,
        DI_15_CK_NG,

        DI_16_DEFAULT_NG,
        DI_16_CK_NG,
        DIO16_OK,

        SET_DIO_PORT_CONFIG_NG,

        DI_OK,
        DI4DO2_OK,

        // Reset
        SET_FACTORY_DEFAULT_NG,
        RTC_OK,
        FACTORY_OK,
        SET_RTC_AND_FACTORY_OK,
        FACTORY_DEFAULT_OK,
        CHECK_SETMAC_OK,
        CHECK_SETMAC_NG,
        CHANGE_IP_SUCCESS,
        CHANGE_IP_FAULT,
        CHANGE_IP_WITH_DHCP_SUCCESS,
        CHANGE_IP_WITH_DHCP_FAULT,
        COM_ECHO_OK,
        COM_ECHO_NG,
        DAY_NIGHT_SAVING_SUCCESS,
        UPLOAD_NG_TM,
        UPLOAD_ERROR,
        PTZ_MOVE_ONLY_BURN_IN_OK,

        // = OK (CK_URL 成功)
        NULL = OK,
        SUCCESS = OK,
        GET_VIDEO_FPS_CAP_OK = OK
    };

    /// <summary>
    /// Selectors take implicit values starting at SYSTEM_INFO 0. SERIAL_HEX and SERIAL_SETTING each
    /// have a separate VPLATFORM member beside them, and the two *_CAP selectors sit near the end.
    /// </summary>
    public enum URL_CMD
    {
        SYSTEM_INFO,
        SYSTEM_LOG,
        OEM_INFO,
        AUDIO_MIC_TYPE,
        V2_WAN_STATUS,
        WAN_TYPE,
        WAN_IP,
        WAN_NETMASK,
        WAN_GATEWAY,
        DNS_PRIMARY,
        DNS_SECONDARY,
        V2_MULTICAST_IP,
        SAVE_REBOOT,
        MACDEV,
        MACDEV_ENR,
        DATE_CONFIG,
        DAYLIGHT_SAVING_CONFIG,
        MOTION_CONFIG,
        OBJ_MD_REGION,
        OBJ_MD_EXCLUDE_REGIONS,
        VIDEO_RESOLUTION,
        VIDEO_ENCODER,
        VIDEO_FPS_NUM,
        VIDEO_MAX_BITRATE,
        VIDEO_BITRATE,
        VIDEO_MJPEG_QUALITY,
        VIDEO_MPEG4_QUALITY,
        VIDEO_H264_QUALITY,
        VIDEO_H265_QUALITY,
        VIDEO_GOP,
        VIDEO_GOP_LENGTH,
        V2_AUDIO_ENABLED,
        AUDIO_OUT_VOLUME,
        AUDIO_IN_SENSITIVITY,
        AUDIO_IN_LEVEL,
        VIDEO_CAMERA_NAME,
        PORT,
        V2_PORT_RTSP,
        DIO_OUTPUT,
        DIO_STATUS,
        DIO_PORT_CONFIG,
        SERIAL_HEX,
        SERIAL_HEX_VPLATFORM,
        SERIAL_SETTING,
        SERIAL_SETTING_VPLATFORM,
        SERIAL_PORT,
        VIDEO_STREAM,
        VIEW_MODE,
        FISHEYE_INSTALL,
        AUDIO_ECHO,
        VIDEO_DAYNIGHT_MODE,
        VIDEO_DN_IRLED,
        ADAPT_LR_LED,
        DATE_MANUAL_ZONE,
        FACTORY_DEFAULT,
        OEM_REMOVE,
        POSITION,
        PTZ_PRESET_SET,
        PTZ_TOUR_SET,
        PTZ_TOUR_STATE,
        PTZ_AUTO_SPEED,
        FOCUS,
        PT_ERROR_IN_STEPS,
        INVERT_DI,
        PTZ_VENDOR,
        ADDR,
        MOVE,
        ZOOM,
        V2_STREAMING_METHOD,
        GET_CTRL_MSG,
        CHECK_NEW_FIRMWARE,
        FIRMWARE_NETWORK,
        VIDEO_FPS_CAP,
        VIDEO_RESOLUTION_CAP,
        FIRMWARE_NETWORK_TEST
    };

    /// <summary>
    /// There are fifteen members with implicit values, from W 0 through C 14. V (8) and V2 (9) are
    /// separate values.
    /// </summary>
    public enum URL_PLATFORM
    {
        W,
        A,
        T,
        K,
        E,
        D,
        B,
        I,
        V,
        V2,
        AS,
        AB,
        AB2L,
        AH1,
        C
    }

    public enum UI_ACTION
    {
        PUSH_INPUT_SW,
        RELEASE_INPUT_SW,
        BY_UI_DESIGN_INPUT
    }

    /// <summary>
    /// Joins how a request ended with its raw reply text. Because this is a struct,
    /// default(URL_RESULT) has STATUS OK and RESULT null, so an instance left unset reads as OK
    /// with no text.
    /// </summary>
    public struct URL_RESULT
    {
        public URL_STATUS STATUS;
        public string RESULT;
    }

    /// <summary>
    /// Narrower than STATUS, it describes only how one request ended, with values from OK 0 through
    /// ERROR_IP_FORMAT 6.
    /// </summary>
    public enum URL_STATUS
    {
        OK,
        NG,
        TIMEOUT,
        CRASH_ERROR,
        CONNECT_FAIL,
        ACCOUNT_FAIL,
        ERROR_IP_FORMAT
    }

    /// <summary>
    /// There are two members, the first at 0 and UPDATE at 1, so default(UPGRADE_MODE) is the first
    /// member.
    /// </summary>
    public enum UPGRADE_MODE
    {
        _80503736,
        UPDATE,
    }

    /// <summary>
    /// Holds two strings side by side. Both are null until assigned, because a struct starts
    /// zeroed.
    /// </summary>
    public struct UPG_TEMP
    {
        public string UPG_KEY;
        public string UPG_SAVE;
    }

    /// <summary>
    /// Each member carries a StringValue text. Apart from ENR, that text equals the member name.
    /// </summary>
    public enum UPGRADE_CMD
    {
        [StringValue("FIRMWARE")] FIRMWARE,
        [StringValue("ISP_IMAGE")] ISP_IMAGE,
        [StringValue("BOOTLOADER")] BOOTLOADER,
        [StringValue("BOOTLOADER_FIRMWARE")] BOOTLOADER_FIRMWARE,
        [StringValue("CONFIG_SET")] CONFIG_SET,
        /// <summary>
        /// ENR carries the same text as FIRMWARE, so anything keyed on the text cannot tell them
        /// apart. Their numeric values still differ: FIRMWARE is 0 and ENR is 5.
        /// </summary>
        [StringValue("FIRMWARE")] ENR,
        [StringValue("PROFILE")] PROFILE,
        [StringValue("DEVCAP")] DEVCAP,
        [StringValue("OEM")] OEM,
    }

    /// <summary>
    /// Every field is a string except PLATFORM, so ports, modes and the *_CAP and *_CURRENT values
    /// stay as text for callers to parse. In a new or default instance, all the string fields are
    /// null.
    /// </summary>
    public struct SYSTEM_INFO
    {
        public string FIRMWARE_VERSION;
        public string MAC_ADDRESS;
        public string PRODUCTION_ID;
        public string NB_PRODUCTION_ID;
        public string MODEL_NUMBER;
        public string FACTORY_DEFAULT_TYPE;
        public string COMPANY_NAME;
        public string WEB_SITE;
        public string BUILD_REVISION;
        public string PROFILE_ID;
        public string SENSOR_BOARD;
        public string VIDEO_DECODER;
        public string VIDEO_PROCESSOR;
        public string VIDEO_ENCODER;
        public string PTZ_IMAGE;
        public string PT_ENABLE;
        public string NETWORK_PORTS;
        public string NETWORK_MODE;
        public string UNIT_TYPE;
        public string DI;
        public string DO;
        public string SERIAL_PORT;
        public PLATFORM PLATFORM;
        public string ISP_GENERATION;
        public string CHANNEL;
        public string AUDIO;
        public string AUDIO_TYPE;
        public string AUDIO_CAP;
        public string AUDIO_MIC_OPTIONS;
        public string AUDIO_IN_LEVEL_OPTION;
        public string MOTIONS;
        public string ZOOM_CAP;
        public string ZOOM_LENS;
        public string VIDEO_RESOLUTION_CAP;
        public string VIDEO2_RESOLUTION_CAP;
        public string VIDEO3_RESOLUTION_CAP;
        public string VIDEO_FPS_CAP;
        public string VIDEO_BITRATE_CAP;
        public string VIDEO_BITRATE_MODE_CAP;
        public string STREAMING_METHOD_CAP;
        public string ENCODER_CAP;
        public string VIDEO_RESOLUTION_CURRENT;
        public string VIDEO_FPS_CURRENT;
        public string VIDEO_BITRATE_CURRENT;
        public string STREAMING_METHOD_CURRENT;
        public string ENCODER_CURRENT;
        public string PROTOCOL;
        public string STREAMING_MODE;
        public string STREAMING_MODE_CAP;
        public string MAX_VIDEO_STREAMS;
        public string HIGH_FRAME_MODE_CAP;
        public string STORAGE;
        public string DN_CONTROL;
        public string DN_ELEMENT;
        public string MD_CAP;
        public string MD_SRC_CURRENT;
        public string MD_PRIVACY_MASK_TYPE;
    }

    /// <summary>
    /// Three string fields sit beside four bool flags. The flags default to false in a new
    /// instance, so an unset flag reads the same as a reported false.
    /// </summary>
    public struct SYSTEM_LOG
    {
        public string BOOTLOADER;
        public string ISP_FIRMWARE;
        public string DEVCAP;
        public bool RTC;
        public bool SD_CARD;
        public bool G_SENSOR;
        public bool LIGHT_SENSOR;
    }

    /// <summary>
    /// WAN_TYPE is the only numeric field and defaults to 0. The address fields, IPv6 included, are
    /// kept as strings and start null.
    /// </summary>
    public struct V2_WAN_STATUS
    {
        public int WAN_TYPE;
        public string WAN_IP;
        public string WAN_NETMASK;
        public string WAN_GATEWAY;
        public string DNS_PRIMARY;
        public string DNS_SECONDARY;
        public string MAC;
        public string BONJOUR_CONFIG;
        public string LLIP;
        public string IPv6;
    }
}
