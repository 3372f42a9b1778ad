/*
 * Declares P/Invoke bindings to the native library at bin/Sadp.dll, along with the integer codes
 * and fixed-layout structs its functions exchange. Every extern uses the stdcall convention with
 * ANSI strings, and each bool result is unmarshalled from a four-byte Win32 BOOL. Some functions
 * take strings and ref structs directly. The Get/Set config functions instead take raw IntPtr
 * buffers, which the caller must allocate and fill, for instance by marshalling one of the structs
 * declared here and passing its Marshal.SizeOf as the size. Native code reaches managed code only
 * through the CallBack delegate given to SADP_Start_V40, and the class keeps no instance state.
 */
using System;
using System.Runtime.InteropServices;

namespace IP_Utility.Hikvision
{
    public class SadpHelper
    {
        /// <summary>
        /// This has to be const because a DllImport argument must be a compile-time constant. The
        /// relative path is resolved by the runtime's native loader on the first call to any
        /// extern, so a missing DLL shows up then as DllNotFoundException, not at startup.
        /// </summary>
        private const string HelperPath = "bin/Sadp.dll";

        /// <summary>
        /// Both strings are converted to ANSI char* for the duration of the call only, so
        /// characters outside the system code page cannot reach native code intact; the int result
        /// is passed back untranslated.
        /// </summary>
        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SADP_ActivateDevice(string sDevSerialNO, string sCommand);

        /// <summary>
        /// Default arguments are compiled into each call site, so changing them here affects a
        /// caller only once that caller is recompiled; a null strLogDir is passed as a null
        /// pointer.
        /// </summary>
        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SADP_SetLogToFile(int nLogLevel = 0, [MarshalAs(UnmanagedType.LPStr)] string strLogDir = null, int bAutoDel = 1);

        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SADP_SendInquiry();

        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SADP_Clearup();

        /// <summary>
        /// The int comes back as is; the error fields further down are plain ints of the same type,
        /// so it can be compared with them directly.
        /// </summary>
        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SADP_GetLastError();

        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SADP_Stop();

        /// <summary>
        /// The delegate is turned into a native function pointer that does not keep it alive, so
        /// the caller must hold a reference to the delegate for as long as native code may invoke
        /// it, or a later call through it fails at run time; pUserData defaults to IntPtr.Zero.
        /// </summary>
        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool SADP_Start_V40(CallBack CallBack, int bInstallNPF = 0, IntPtr pUserData = default(IntPtr));

        /// <summary>
        /// The IntPtr buffers pass through untouched, so the caller allocates and frees them, and
        /// each size argument must not exceed the memory actually allocated behind its pointer.
        /// </summary>
        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool SADP_GetDeviceConfig(string sDevSerialNO, int dwCommand, IntPtr lpInBuffer, int dwinBuffSize, IntPtr lpOutBuffer, int dwOutBuffSize);

        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool SADP_SetDeviceConfig(string sDevSerialNO, int dwCommand, IntPtr lpInBuffer, int dwinBuffSize, IntPtr lpOutBuffer, int dwOutBuffSize);

        /// <summary>
        /// This has the same parameter shape as SADP_GetDeviceConfig, including the sDevSerialNO
        /// name; only the native entry point differs.
        /// </summary>
        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool SADP_GetDeviceConfigByMAC(string sDevSerialNO, int dwCommand, IntPtr lpInBuffer, int dwinBuffSize, IntPtr lpOutBuffer, int dwOutBuffSize);

        /// <summary>
        /// Both structs go by reference, so any changes the native side makes to either are copied
        /// back after the call; SADP_DEV_RET_NET_PARAM marshals to 128 bytes, the figure to compare
        /// with dwOutBuffSize.
        /// </summary>
        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool SADP_ModifyDeviceNetParam_V40([MarshalAs(UnmanagedType.LPStr)] string sMAC, [MarshalAs(UnmanagedType.LPStr)] string sPassword,
            ref SADP_DEV_NET_PARAM lpNetParam, ref SADP_DEV_RET_NET_PARAM lpRetNetParam, UInt32 dwOutBuffSize);

        /// <summary>
        /// pResetParam is marshalled in and copied back out; each fixed string field keeps only
        /// SizeConst - 1 characters, so the native copy stays null-terminated.
        /// </summary>
        [DllImport(HelperPath, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool SADP_ResetPasswd(string sDevSerialNO, ref SADP_RESET_PARAM pResetParam);

        /// <summary>
        /// Because SADP_DEVICE_INFO_V40 holds strings and arrays it is not blittable, so the
        /// runtime builds a managed copy of the native struct for each invocation and passes that
        /// copy by ref.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void CallBack(ref SADP_DEVICE_INFO_V40 lpDeviceInfo, IntPtr pUserData);

        /// <summary>
        /// These five values run from 1 to 5 and overlap the command codes below, which also start
        /// at 1, so a bare number does not show which group it came from. They are mutable statics,
        /// not const, so they cannot serve as switch case labels or attribute arguments.
        /// </summary>
        public static Int32 SADP_ADD = 1;
        public static Int32 SADP_UPDATE = 2;
        public static Int32 SADP_DEC = 3;
        public static Int32 SADP_RESTART = 4;
        public static Int32 SADP_UPDATEFAIL = 5;

        /// <summary>
        /// The commands are numbered 1–9 and 12–21, and no field here has the value 10 or 11; they
        /// are Int32 to match the dwCommand parameters.
        /// </summary>
        public static Int32 SADP_GET_DEVICE_CODE = 1;
        public static Int32 SADP_GET_ENCRYPT_STRING = 2;
        public static Int32 SADP_GET_DEVICE_TYPE_UNLOCK_CODE = 3;
        public static Int32 SADP_SET_DEVICE_CUSTOM_TYPE = 4;
        public static Int32 SADP_GET_GUID = 5;
        public static Int32 SADP_GET_SECURITY_QUESTION = 6;
        public static Int32 SADP_SET_SECURITY_QUESTION = 7;
        public static Int32 SADP_SET_HCPLATFORM_STATUS = 8;
        public static Int32 SADP_SET_VERIFICATION_CODE = 9;
        public static Int32 SADP_GET_BIND_LIST = 12;
        public static Int32 SADP_SET_BIND_LIST = 13;
        public static Int32 SADP_RESTORE_INACTIVE = 14;
        public static Int32 SADP_SET_WIFI_REGION = 15;
        public static Int32 SADP_SET_CHANNEL_DEFAULT_PASSWORD = 16;
        public static Int32 SADP_GET_SELF_CHECK = 17;
        public static Int32 SADP_DISK_LOCATE = 18;
        public static Int32 SADP_EHOME_ENABLE = 19;
        public static Int32 SADP_SET_USER_MAILBOX = 20;
        public static Int32 SADP_GET_QR_CODES = 21;

        /// <summary>
        /// Attribute arguments must be constants, so the SizeConst values in the structs repeat
        /// literals instead of using these fields, and editing a limit here changes no layout;
        /// szAuthFile's 260 and szPassword's 16 match MAX_FILE_PATH_LEN and MAX_PASS_LEN by value
        /// only.
        /// </summary>
        public static Int32 MAX_DEVICE_CODE = 128;
        public static Int32 MAX_EXCHANGE_CODE = 256;
        public static Int32 MAX_PASS_LEN = 16;
        public static Int32 MAX_FILE_PATH_LEN = 260;
        public static Int32 MAX_ENCRYPT_CODE = 256;
        public static Int32 MAX_MAILBOX_LEN = 128;
        public static Int32 MAX_UNLOCK_CODE_RANDOM_LEN = 256;
        public static Int32 MAX_UNLOCK_CODE_KEY = 256;
        public static Int32 MAX_QR_CODES = 256;
        public static Int32 MAX_GUID_LEN = 128;
        public static Int32 MAX_QUESTION_LIST_LEN = 32;
        public static Int32 MAX_ANSWER_LEN = 256;
        public static Int32 SADP_MAX_VERIFICATION_CODE_LEN = 12;
        public static Int32 SADP_MAX_SERIALNO_LEN = 64;
        public static Int32 SADP_MAX_BIND_NUM = 32;
        public static Int32 MAX_CPU_LEN = 32;
        public static Int32 MAX_MEMORY_LEN = 32;
        public static Int32 MAX_USERNAME_LEN = 32;

        /// <summary>
        /// Each code below is this base plus an offset, for example SADP_TIMEOUT = 2000 + 11 =
        /// 2011; offsets 29, 31 and 32 have no field, so 2029, 2031 and 2032 match no name in this
        /// class.
        /// </summary>
        public static Int32 SADP_ERROR_BASE = 2000;
        /// <summary>
        /// Zero lies outside the 2000-based range and is not derived from SADP_ERROR_BASE.
        /// </summary>
        public static Int32 SADP_NOERROR = 0;                                    //没有错误
        public static Int32 SADP_ALLOC_RESOURCE_ERROR = SADP_ERROR_BASE + 1;     //分配资源出错
        public static Int32 SADP_NOT_START_ERROR = SADP_ERROR_BASE + 2;          //没有开启搜索
        public static Int32 SADP_NO_ADAPTER_ERROR = SADP_ERROR_BASE + 3;         //没有适配器
        public static Int32 SADP_GET_ADAPTER_FAIL_ERROR = SADP_ERROR_BASE + 4;   //获取网卡失败
        public static Int32 SADP_PARAMETER_ERROR = SADP_ERROR_BASE + 5;          //传入参数错误
        public static Int32 SADP_OPEN_ADAPTER_FAIL_ERROR = SADP_ERROR_BASE + 6;  //打开适配器失败
        public static Int32 SADP_SEND_PACKET_FAIL_ERROR = SADP_ERROR_BASE + 7;   //发送数据失败
        public static Int32 SADP_SYSTEM_CALL_ERROR = SADP_ERROR_BASE + 8;        //调用系统函数出错
        public static Int32 SADP_DEVICE_DENY = SADP_ERROR_BASE + 9;              //设备拒绝SADP请求
        public static Int32 SADP_NPF_INSTALL_ERROR = SADP_ERROR_BASE + 10;       //NPF安装失败
        public static Int32 SADP_TIMEOUT = SADP_ERROR_BASE + 11;                 //超时
        public static Int32 SADP_CREATE_SOCKET_ERROR = SADP_ERROR_BASE + 12;     // port 128 session socket 创建失败
        public static Int32 SADP_BIND_SOCKET_ERROR = SADP_ERROR_BASE + 13;       // 绑定socket失败
        public static Int32 SADP_JOIN_MULTI_CAST_ERROR = SADP_ERROR_BASE + 14;   // 加入多播组失败
        public static Int32 SADP_NETWORK_SEND_ERROR = SADP_ERROR_BASE + 15;      // 网络发送失败
        public static Int32 SADP_NETWORK_RECV_ERROR = SADP_ERROR_BASE + 16;      // 网络接受失败
        public static Int32 SADP_XML_PARSE_ERROR = SADP_ERROR_BASE + 17;         // xml解析出错
        public static Int32 SADP_LOCKED = SADP_ERROR_BASE + 18;                  // 设备已经被锁定
        public static Int32 SADP_NOT_ACTIVATED = SADP_ERROR_BASE + 19;           // 设备未激活
        public static Int32 SADP_RISK_PASSWORD = SADP_ERROR_BASE + 20;           // 设备密码有安全风险
        public static Int32 SADP_HAS_ACTIVATED = SADP_ERROR_BASE + 21;           // 设备已经被激活
        public static Int32 SADP_EMPTY_ENCRYPT_STRING = SADP_ERROR_BASE + 22;    // 设备加密串为空
        public static Int32 SADP_EXPORT_FILE_OVERDUE = SADP_ERROR_BASE + 23;     // 解锁请求导出文件已经过期
        public static Int32 SADP_PASSWORD_ERROR = SADP_ERROR_BASE + 24;          // 设备密码错误
        public static Int32 SADP_LONG_SECURITY_ANSWER = SADP_ERROR_BASE + 25;    // 密保问题的答案长度太大
        public static Int32 SADP_INVALID_GUID = SADP_ERROR_BASE + 26;            // 解锁请求文件里的unlock code无效
        public static Int32 SADP_ANSWER_ERROR = SADP_ERROR_BASE + 27;            // 密保问题回答错误
        public static Int32 SADP_QUESTION_NUM_ERR = SADP_ERROR_BASE + 28;        // 解锁请求回答问题数目错误
        public static Int32 SADP_LOAD_WPCAP_FAIL = SADP_ERROR_BASE + 30;         // 加载wpcap.dll失败，未安装WinPcap或者WinPcap未加到环境变量Path里面
        public static Int32 SADP_ILLEGAL_VERIFICATION_CODE = SADP_ERROR_BASE + 33; // 验证码不合法, 验证码应由6到12个数字或大小写字母组合
        public static Int32 SADP_BIND_ERROR_DEV = SADP_ERROR_BASE + 34;          // 绑定错误的设备
        public static Int32 SADP_EXTED_MAX_BIND_NUM = SADP_ERROR_BASE + 35;      // 绑定的设备个数超出设备支持的绑定个数
        public static Int32 SADP_MAILBOX_NOT_EXIST = SADP_ERROR_BASE + 36;       // 邮箱不存在

        /// <summary>
        /// Embedding SADP_DEVICE_INFO as the first field makes this layout begin with the complete
        /// older struct. With no StructLayout attribute, C# structs default to sequential layout,
        /// so the declaration order here is the marshalled order, with natural alignment padding
        /// wherever a wider field follows single bytes.
        /// </summary>
        public struct SADP_DEVICE_INFO_V40
        {
            public SADP_DEVICE_INFO struSadpDeviceInfo;
            public byte byLicensed;
            public byte bySystemMode;
            public byte byControllerType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szEhmoeVersion;
            public byte bySpecificDeviceType;
            public UInt32 dwSDKOverTLSPort;
            public byte bySecurityMode;
            public byte bySDKServerStatus;
            public byte bySDKOverTLSServerStatus;
            /// <summary>
            /// Thirty-three bytes hold at most 32 characters plus the terminating null, the same 32
            /// as MAX_USERNAME_LEN.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
            public string szUserName;
            /// <summary>
            /// A fixed 452-byte block stored inline and marshalled as raw bytes without
            /// interpretation.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 452, ArraySubType = UnmanagedType.I1)]
            public byte[] byRes;
        }

        /// <summary>
        /// Field order and widths set the marshalled layout byte for byte, and each ByValTStr
        /// string takes exactly SizeConst bytes inline whatever its managed length.
        /// </summary>
        public struct SADP_DEVICE_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public string szSeries;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
            public string szSerialNO;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string szMAC;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szIPv4Address;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szIPv4SubnetMask;
            public Int32 dwDeviceType;
            public Int32 dwPort;
            public Int32 dwNumberOfEncoders;
            public Int32 dwNumberOfHardDisk;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
            public string szDeviceSoftwareVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
            public string szDSPVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
            public string szBootTime;
            public Int32 iResult;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string szDevDesc;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string szOEMinfo;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szIPv4Gateway;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            public string szIPv6Address;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            public string szIPv6Gateway;
            public Byte byIPv6MaskLen;
            public Byte bySupport;
            public Byte byDhcpEnabled;
            public Byte byDeviceAbility;
            public UInt16 wHttpPort;          //增加了HTTP端口
            public UInt16 wDigitalChannelNum; //数字接入类型设备的最大IP接入通道数
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szCmsIPv4;      //CMS的IP地址
            public UInt16 wCmsPort;           //CMS的服务端口
            public byte byOEMCode;        //OEM code
            public byte byActivated;      //设备是否激活，该字段无效
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string szBaseDesc;     //设备识别描述信息
            public byte bySupport1;       //是否支持能力扩充
            public byte byHCPlatform;     //是否接入HC平台
            public byte byEnableHCPlatform;    //是否开启接入HC平台开关
            public byte byEZVIZCode;           //能力扩充字段,认证码对应的OEM信息
            /// <summary>
            /// The declared UInt16, not the dw prefix, sets this field's two-byte width and so the
            /// offsets of every field after it.
            /// </summary>
            public UInt16 dwDetailOEMCode;
            public byte byModifyVerificationCode;  //当前设备是否支持在线修改认证码，0-不支持，1-支持
            public byte byMaxBindNum;              //设备最大的绑定设备个数
            public UInt16 wOEMCommandPort;     //OEM命令端口，0-无效，其他值-端口号
            public byte bySupportWifiRegion;   //是否支持设置Wifi环境，0-不支持，1-支持
            public byte byEnableWifiEnhancement; //是否开启Wifi环境优化，0-不开启，1-开启
            public byte byWifiRegion;        //Wifi环境参数
            public byte bySupport2;          //能力扩充字段2,按位表示，bit0表示如果设备已经激活，那么修改IP地址或密码时是否需要验证设备密码
        };

        /// <summary>
        /// Sequential layout gives 48 bytes for the three IPv4 strings and 256 for the two IPv6
        /// strings, and wPort, the two bytes and wHttpPort then end at offset 310. Two padding
        /// bytes put dwSDKOverTLSPort at 312 and byRes at 316, giving 438 bytes, which four-byte
        /// alignment rounds up to 440.
        /// </summary>
        public struct SADP_DEV_NET_PARAM
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szIPv4Address;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szIPv4SubNetMask;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szIPv4Gateway;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szIPv6Address;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szIPv6Gateway;
            public UInt16 wPort;
            public byte byIPv6MaskLen;
            public byte byDhcpEnable;
            public UInt16 wHttpPort;
            public UInt32 dwSDKOverTLSPort;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 122, ArraySubType = UnmanagedType.I1)]
            public byte[] byRes;
        }

        /// <summary>
        /// The two leading fields have no access modifier, so they are private: only the marshaler
        /// writes them, and callers can read just byRes. The struct is 1 + 1 + 126 = 128 bytes with
        /// no padding.
        /// </summary>
        public struct SADP_DEV_RET_NET_PARAM
        {
            byte byRetryModifyTime;
            byte bySurplusLockTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 126, ArraySubType = UnmanagedType.I1)]
            public byte[] byRes;
        }

        /// <summary>
        /// All fields are byte-aligned, so the struct marshals to 256 + 260 + 16 + 1 + 511 = 1044
        /// bytes with no padding.
        /// </summary>
        public struct SADP_RESET_PARAM
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]       //设备验证码或安全码
            public string szCode;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]       //解锁/GUID文件导出路径
            public string szAuthFile;
            /// <summary>
            /// With 16 bytes inline, at most 15 password characters reach native code, and anything
            /// longer is truncated without an error.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]        //admin密码，重置设备密码时用不到
            public string szPassword;
            public byte byEnableSyncIPCPW;      //是否开启同步IPC通道密码
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 511, ArraySubType = UnmanagedType.I1)]
            public byte[] byRes;
        }


        /// <summary>
        /// dwCodeSize occupies the first four bytes, ahead of the 128-byte string, so the struct
        /// marshals to 4 + 128 + 128 = 260 bytes.
        /// </summary>
        public struct SADP_SAFE_CODE
        {
            public int dwCodeSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szDeviceCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            public byte[] byRes;
        }


        /// <summary>
        /// The layout is 4 + 128 + 1 + 1 + 254 = 388 bytes, already a multiple of four, so no tail
        /// padding is added.
        /// </summary>
        public struct SADP_GUID_FILE
        {
            public int dwGUIDSize;                                  //GUID文件字节数
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szGUID;                                   //GUID文件内容保存buffer
            public byte byRetryGUIDTime;                            //密保问题密码错误最大尝试次数
            public byte bySurplusLockTime;                          //密保问题密码已经错误次数
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254, ArraySubType = UnmanagedType.I1)]
            public byte[] byRes;
        }

        /// <summary>
        /// This struct is 16 + 128 = 144 bytes, and the 16-byte password field carries at most 15
        /// characters plus its null.
        /// </summary>
        public struct SADP_GUID_FILE_COND
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szPassword;                               //管理员密码，用于导出时设备把该密码加密到GUID里面
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            public byte[] byRes;
        }

        /// <summary>
        /// The struct marshals to 4 + 256 + 128 = 388 bytes, and szEncryptString keeps at most 255
        /// characters.
        /// </summary>
        public struct SADP_ENCRYPT_STRING
        {
            public int dwEncryptStringSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szEncryptString;             //设备加密串
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            public byte[] byRes;
        }
    }
}
