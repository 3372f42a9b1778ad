/*
 * Loads a UI language and pushes its strings into the main window. ChangeLanguage parses the XML
 * string table embedded for a culture and copies each child element's text into the CText static
 * field of the same name. RefreshMainPage then relabels labels, buttons, grid column headers and
 * the search combo from those fields. As its last step it calls
 * StatusLanguage.ChangeStatusLanguage, which turns each grid row's CMD_RETURN number into
 * translated status text by pairing Code and CText members that share a name. The CText string
 * fields are shared mutable state: they start empty and hold text only after ChangeLanguage has
 * run.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using IP_Utility.Function;
using System.Globalization;

namespace IP_Utility.Parameter
{
    /// <summary>
    /// Rewrites the status column of every grid row from the CText text currently loaded, so it
    /// gives translated output only after CText.ChangeLanguage has filled the fields.
    /// </summary>
    static class StatusLanguage
    {
        /// <summary>
        /// Called at the end of RefreshMainPage, after the CText fields hold the new language, so
        /// the status text it copies is already translated.
        /// </summary>
        public static void ChangeStatusLanguage()
        {
            // Works on rows already in the grid; rows added later are not touched until this runs
            // again.
            for (int i = 0; i < CDataGridView.View.Rows.Count; i++)
            {
                var item = CDataGridView.View.Rows[i];
                // Each row is expected to have a non-null CMD_RETURN value, because Equals is
                // called on it directly. A match also needs the same boxed type: an int 20 equals
                // Code.IDS_ST_OK, but a string "20" equals nothing.
                var value = item.Cells["CMD_RETURN"].Value;

                // Join by name: take each public Code member whose value equals the cell, then the
                // CText member with exactly the same name (case-sensitive). Aliases such as
                // ConfigSetOk and UpgradeOk (both 20) match the value but have no CText twin, so
                // only IDS_ST_OK gives text. Likewise Code.Ok does not pair with CText.OK. Methods
                // and the constructor return null from GetMemberValue and never match.
                var list = from mi in typeof(Code).GetMembers()
                    where value.Equals(GetMemberValue(mi, mi.Name))
                    from mi2 in typeof(CText).GetMembers()
                    where mi.Name.Equals(mi2.Name)
                    select mi2;

                // If nothing pairs, the status cell keeps its old value. If several pairs exist,
                // each is written in turn and the last one stays.
                foreach (var item2 in list)
                {
                    var value2 = GetMemberValue(item2, item2.Name);
                    item.Cells["DEVICE_STATUS_REPORT"].Value = value2;
                }
            }
        }

        /// <summary>
        /// Reads a field or property value through reflection, returning null for other kinds of
        /// members. Callers pass the member name as target. For the static and const fields of Code
        /// and CText that target is ignored, because FieldInfo.GetValue does not use an instance
        /// for static fields.
        /// </summary>
        private static object GetMemberValue(MemberInfo member, object target)
        {
            switch (member.MemberType)
            {
                case MemberTypes.Field:
                    var field = (FieldInfo)member;
                    // For a const field this returns its literal boxed, such as an int for Code
                    // members or a string for CText members.
                    return field.GetValue(target);
                case MemberTypes.Property:
                    try
                    {
                        var property = (PropertyInfo)member;
                        // The null index array means only non-indexed properties can be read. An
                        // indexer raises TargetParameterCountException, which the catch below
                        // rethrows as an ArgumentException naming the member parameter.
                        return property.GetValue(target, null);
                    }
                    catch (TargetParameterCountException e)
                    {
                        throw new ArgumentException("MemberInfo has index parameters", "member", e);
                    }
                // These member kinds have no value to compare, so null is returned. Comparing a
                // cell value with null in the query is false, which skips them quietly.
                case MemberTypes.Constructor:
                case MemberTypes.Event:
                case MemberTypes.Method:
                case MemberTypes.TypeInfo:
                case MemberTypes.Custom:
                case MemberTypes.NestedType:
                case MemberTypes.All:
                    return null;
                // Every named MemberTypes kind is handled above, so this branch is reached only
                // for a value outside the named ones.
                default:
                    throw new ArgumentException("MemberInfo is not of type FieldInfo or PropertyInfo", "member");
            }
        }
    }

    /// <summary>
    /// Numeric status codes matched against the grid's CMD_RETURN cells. Several names share one
    /// number (13, 20, 21 and 25 each appear more than once), and the status text shown comes only
    /// from the name that also exists as a CText field.
    /// </summary>
    class Code
    {
        public const int RowAdd = 0;

        public const int Ok = 1;

        public const int Ng = 2;

        public const int IDS_ST_PROCESS = 3;

        public const int IDS_ST_UPGRADING = 4;

        public const int IDS_ST_TCP_FAIL = 5;

        public const int IDS_ST_AUTH_FAIL = 6;

        public const int UdpOkListen = 7;

        public const int UdpOkSend = 8;

        public const int UdpNgListen = 9;

        public const int UdpNgSend = 10;

        public const int AutoUpdate = 11;

        public const int AutoUpdateOk = 12;

        public const int IDS_ST_UPLOAD_TM = 13;

        public const int PingStart = 14;

        public const int PingOn = 15;

        public const int PingOff = 16;

        /// <summary>
        /// Same value as IDS_ST_UPLOAD_TM and UploadTm. A cell of 13 therefore always shows
        /// IDS_ST_UPLOAD_TM's text, whichever of these names set it.
        /// </summary>
        public const int PingTm = 13;

        public const int IDS_ST_OK_SETIP = 18;

        public const int IDS_ST_FAIL_SETIP = 19;

        public const int IDS_ST_OK = 20;

        public const int IDS_ST_FAIL = 21;

        public const int IDS_ST_REBOOTING = 22;

        public const int IDS_ST_UPLOAD_FAIL = 23;

        public const int UploadTm = 13;

        public const int IDS_ST_FINDFILE_FW = 25;

        public const int NEW_NOT_SUPPORT = 26;

        /// <summary>
        /// ConfigSetOk, ConfigSetNg and UpgradeOk reuse the values of IDS_ST_OK and IDS_ST_FAIL, so
        /// their rows show those general texts.
        /// </summary>
        public const int ConfigSetOk = 20;

        public const int ConfigSetNg = 21;

        public const int UpgradeOk = 20;

        public const int IDS_ST_UPG_FAIL = 30;

        public const int IDS_ST_MANUALADD_OK = 31;

        public const int IDS_ST_MANUALADD_FAIL = 32;

        public const int IDS_ST_OK_REBOOT = 33;

        public const int IDS_ST_FAIL_REBOOT = 34;

        public const int IDOK = 35;

        public const int IDS_PP_VERSION = 36;

        public const int IDS_ST_IPCONFLICT = 37;

        /// <summary>
        /// Shares 25 with IDS_ST_FINDFILE_FW, whose CText text is the one shown.
        /// </summary>
        public const int NoNewFwFile = 25;

        public const int NEW_DOWNLOAD_CENTER_ERROR = 39;
        public const int NEW_DOWNLOAD_CENTER_GET_NEW_FW = 40;
        public const int NEW_DOWNLOAD_CENTER_DOWNLOAD_FAIL = 41;

        public const int IDS_ST_OK_RESET = 42;

        public const int IDS_ST_FAIL_RESET = 43;

        public const int IDS_ST_URLSET_FAIL = 44;

        public const int Hikvision_INACTIVE = 45;
        public const int NEW_CHANGE_SETTING_FAIL = 46;
    }

    /// <summary>
    /// Holds the UI text. Const members are fixed identifiers and labels, while the static string
    /// fields are overwritten by ChangeLanguage from the XML table. Field names must match the XML
    /// element names, and must match the Code names for status texts.
    /// </summary>
    class CText
    {
        /// <summary>
        /// Each of these constants equals its own name, so it can serve as a grid column or cell
        /// key.
        /// </summary>
        public const string DEVICE_MAC_ADDRESS = "DEVICE_MAC_ADDRESS", DEVICE_WAN_IP = "DEVICE_WAN_IP", DEVICE_PORT = "DEVICE_PORT", DEVICE_FIRMWARE_VERSION = "DEVICE_FIRMWARE_VERSION", DEVICE_STATUS_REPORT = "DEVICE_STATUS_REPORT", DEVICE_PLATFORM = "DEVICE_PLATFORM", CMD_RETURN = "CMD_RETURN";
        /// <summary>
        /// Codec, resolution and bitrate labels stay the same in every language, because
        /// ChangeLanguage writes only into fields the XML supplies.
        /// </summary>
        public const string H264 = "H264";

        public const string H265 = "H265";

        public const string MPEG4 = "MPEG4";

        public const string MJPEG = "MJPEG";

        public const string AV_1080P = "1080P";

        public const string AV_720P = "720P";

        public const string AV_D1 = "D1";

        public const string AV_VGA = "VGA";

        public const string AV_CIF = "CIF";

        public const string AV_QVGA = "QVGA";

        public const string AV_QCIF = "QCIF";

        public const string AV_QQVGA = "QQVGA";

        public const string AV_N2048X1536 = "2048x1536";

        public const string AV_N1440X1080 = "1440x1080";

        public const string AV_N1280X960 = "1280x960";

        public const string AV_N800X600 = "800x600";

        public const string AV_6M = "6M";

        public const string AV_5D5M = "5.5M";

        public const string AV_5M = "5M";

        public const string AV_4D5M = "4.5M";

        public const string AV_4M = "4M";

        public const string AV_3D5M = "3.5M";

        public const string AV_3M = "3M";

        public const string AV_2D5M = "2.5M";

        public const string AV_2M = "2M";

        public const string AV_1D5M = "1.5M";

        public const string AV_1D2M = "1.2M";

        public const string AV_1M = "1M";

        public const string AV_750K = "750K";

        public const string AV_500K = "500K";

        public const string AV_384K = "384K";

        public const string AV_256K = "256K";

        public const string AV_128K = "128K";

        public const string AV_56K = "56K";

        public const string AV_28K = "28K";

        public const string OK = "OK";

        /// <summary>
        /// Every translatable field starts empty. A field with no element in the loaded table keeps
        /// its previous language's text, or stays empty if no table has supplied it yet.
        /// </summary>
        public static string IDS_PP_SELECTDEVICE = string.Empty;

        public static string IDS_PP_NOGLOBAL = string.Empty;

        public static string IDC_BT_ADD = string.Empty;

        public static string IDC_BT_REMOVE = string.Empty;

        public static string IDS_UI_TOTAL = string.Empty;

        public static string IDS_UI_DT_TITLE = string.Empty;

        public static string IDS_UI_MT_TITLE = string.Empty;

        public static string IDS_UI_AV_TITLE = string.Empty;

        public static string IDS_UI_URL_TITLE = string.Empty;

        public static string IDC_CHK_DT_ENABLE = string.Empty;

        public static string IDC_CHK_MT_ENABLE = string.Empty;

        public static string IDC_CHK_VA_ENABLE = string.Empty;

        public static string IDC_CHK_URL_ENABLE = string.Empty;

        public static string IDC_RA_SERVER = string.Empty;

        public static string IDC_RA_MANUAL = string.Empty;

        public static string IDC_RA_LOCALTIME = string.Empty;

        public static string IDC_CHK_DLS = string.Empty;

        public static string IDS_UI_DT_SYNC = string.Empty;

        public static string IDS_UI_DT_ZONE = string.Empty;

        public static string IDS_UI_DT_DATE = string.Empty;

        public static string IDS_UI_DT_TIME = string.Empty;

        public static string SELECT_DATE_TIME_UPDATE_5MINS = string.Empty;

        public static string SELECT_DATE_TIME_UPDATE_1HOUR = string.Empty;

        public static string SELECT_DATE_TIME_UPDATE_6HOURS = string.Empty;

        public static string SELECT_DATE_TIME_UPDATE_12HOURS = string.Empty;

        public static string SELECT_DATE_TIME_UPDATE_1DAY = string.Empty;

        public static string SELECT_DATE_TIME_TYPE1 = string.Empty;

        public static string SELECT_DATE_TIME_TYPE2 = string.Empty;

        public static string SELECT_DATE_TIME_FIRST = string.Empty;

        public static string SELECT_DATE_TIME_SECOND = string.Empty;

        public static string SELECT_DATE_TIME_THIRD = string.Empty;

        public static string SELECT_DATE_TIME_LAST = string.Empty;

        public static string IDC_BT_APPLY = string.Empty;

        public static string IDC_RA_AUDIO_ENABLE = string.Empty;

        public static string IDC_RA_AUDIO_DISABLE = string.Empty;

        public static string IDS_AUDIO_HIGH = string.Empty;

        public static string IDS_AUDIO_LOW = string.Empty;

        public static string IDS_UI_MT_SENSITIVE = string.Empty;

        public static string IDS_UI_MT_TM = string.Empty;

        public static string IDS_UI_MT_REGION = string.Empty;

        public static string IDS_UI_MT_SIZE = string.Empty;

        public static string IDC_RA_FULL1 = string.Empty;

        public static string IDC_BT_KEEPSIZE1 = string.Empty;

        public static string IDS_UI_MT_TH = string.Empty;

        public static string IDS_UI_MT_PIR_TITLE = string.Empty;

        public static string IDS_UI_AV_STREAM = string.Empty;

        public static string IDS_UI_AV_STREAMSET = string.Empty;

        public static string IDS_UI_AV_ENCODER = string.Empty;

        public static string IDS_UI_AV_RESOLUTION = string.Empty;

        public static string IDS_UI_AV_FRATE = string.Empty;

        public static string IDS_UI_AV_BMODE = string.Empty;

        public static string IDS_UI_AV_MAXBRATE = string.Empty;

        public static string IDS_UI_AV_BRATE = string.Empty;

        public static string IDS_UI_AV_QUALITY = string.Empty;

        public static string IDS_UI_AV_GOP = string.Empty;

        public static string IDS_UI_AV_ASTATE = string.Empty;

        public static string IDS_UI_AV_ASENSITIVE = string.Empty;

        public static string IDS_UI_AV_AVOLUME = string.Empty;

        public static string IDC_RA_SINGLE = string.Empty;

        public static string IDC_RA_DUAL = string.Empty;

        public static string IDC_RA_TRIPLE = string.Empty;

        public static string IDS_VAL_MAX = string.Empty;

        public static string IDS_VAL_CONSTANT = string.Empty;

        public static string IDS_VAL_VARIABLE = string.Empty;

        public static string IDS_VAL_HALF = string.Empty;

        public static string IDS_VAL_QUARTER = string.Empty;

        public static string IDS_MAXBRATE_UNLIMITED = string.Empty;

        public static string IDS_UI_URL_CGI = string.Empty;

        public static string IDS_UI_URL_COMMAND = string.Empty;

        public static string IDS_UI_DT_STIME = string.Empty;

        public static string IDS_UI_DT_ETIME = string.Empty;

        public static string IDS_UI_ACCOUNT = string.Empty;

        public static string IDS_UI_PASSWORD = string.Empty;

        public static string IDS_UI_AR_IP = string.Empty;

        public static string IDS_UI_HTTPPORT = string.Empty;

        public static string IDC_BT_REFRESH = string.Empty;

        public static string IDC_BT_DEV_SET = string.Empty;

        public static string IDC_BT_IP_SET = string.Empty;

        public static string IDC_BT_FW_UPG = string.Empty;

        public static string IDC_BT_CONFIG_BK = string.Empty;

        public static string IDC_BT_CONFIG_RS = string.Empty;

        public static string IDC_BT_RESET = string.Empty;

        public static string IDS_TT_REBOOT = string.Empty;

        public static string IDC_BT_DEBUG = string.Empty;

        public static string IDS_UI_DT_IP = string.Empty;

        public static string IDS_HEAD_SN = string.Empty;

        public static string IDS_HEAD_MAC = string.Empty;

        public static string IDS_HEAD_FW = string.Empty;

        public static string IDS_HEAD_NAME = string.Empty;

        public static string IDS_HEAD_MODEL = string.Empty;

        public static string IDS_HEAD_MULTI_IP = string.Empty;

        public static string IDS_HEAD_STATUS = string.Empty;

        public static string IDC_RA_DYNAMIC = string.Empty;

        public static string IDC_RA_STATIC = string.Empty;

        public static string IDS_UI_IP_STARTIP = string.Empty;

        public static string IDS_UI_IP_MASK = string.Empty;

        public static string IDS_UI_IP_GATEWAY = string.Empty;

        public static string IDS_PP_WAITING = string.Empty;

        public static string IDS_UI_BK_RULE = string.Empty;

        public static string IDC_BT_UPG_BROWSE = string.Empty;

        public static string IDC_RA_CR_LATEST = string.Empty;

        public static string IDC_RA_CR_MANUAL = string.Empty;


        public static string IDC_RA_FW_LATEST = string.Empty;

        public static string IDC_RA_FW_MANUAL = string.Empty;

        public static string IDC_RA_FW_LATEST_HIT = string.Empty;

        public static string IDS_PP_WAITING_FW = string.Empty;

        public static string IDS_UI_FW_PATH = string.Empty;

        public static string IDS_UI_FW_UPGFILE = string.Empty;

        public static string IDS_ST_AUTH_FAIL = string.Empty;

        public static string IDS_ST_TCP_FAIL = string.Empty;

        public static string IDS_ST_PROCESS = string.Empty;

        public static string IDS_ST_UPGRADING = string.Empty;

        public static string IDS_ST_UPLOAD_TM = string.Empty;

        public static string IDS_ST_OK_SETIP = string.Empty;

        public static string IDS_ST_FAIL_SETIP = string.Empty;

        public static string IDS_ST_FAIL = string.Empty;

        public static string IDS_ST_FINDFILE_FW = string.Empty;

        public static string IDS_ST_REBOOTING = string.Empty;

        public static string IDS_ST_UPLOAD_FAIL = string.Empty;

        public static string IDS_ST_OK = string.Empty;

        public static string IDS_ST_UPG_FAIL = string.Empty;

        public static string IDS_ST_MANUALADD_OK = string.Empty;

        public static string IDS_ST_MANUALADD_FAIL = string.Empty;

        public static string IDS_ST_OK_GLOBAL = string.Empty;

        public static string IDS_ST_OK_RESET = string.Empty;

        public static string IDS_ST_FAIL_RESET = string.Empty;

        public static string IDOK = string.Empty;

        public static string IDS_PP_VERSION = string.Empty;

        public static string IDS_PP_RESET = string.Empty;

        public static string IDCANCEL = string.Empty;

        public static string IDS_PP_REBOOT = string.Empty;

        public static string IDS_ST_OK_REBOOT = string.Empty;

        public static string IDS_ST_FAIL_REBOOT = string.Empty;

        public static string IDS_ST_IPCONFLICT = string.Empty;

        public static string IDS_UI_MT_HELP1 = string.Empty;

        public static string IDS_UI_MT_HELP2 = string.Empty;

        public static string IDS_UI_MT_HELP3 = string.Empty;

        public static string IDS_UI_URL_HELP1 = string.Empty;

        public static string IDS_UI_URL_HELP2 = string.Empty;

        public static string IDS_UI_BASIC = string.Empty;

        public static string IDS_UI_ADVANCE = string.Empty;

        public static string IDS_PP_CHECKDEVICE = string.Empty;

        public static string IDS_PP_PLATFORM = string.Empty;

        public static string IDS_ST_URLSET_FAIL = string.Empty;

        public static string IDS_UI_CR_PATH = string.Empty;

        public static string IDS_UI_CR_FILE = string.Empty;

        public static string NEW_NOT_SUPPORT = string.Empty;

        public static string NEW_CHANGE_SETTING_FAIL = string.Empty;

        public static string NEW_CHANGE_IP_FOLLOW_DHCP = string.Empty;

        public static string NEW_SELECT = string.Empty;

        public static string NEW_UNSELECT = string.Empty;

        public static string NEW_DOWNLOAD_CENTER_ERROR = string.Empty;

        public static string NEW_DOWNLOAD_CENTER = string.Empty;

        public static string NEW_END_RANGE = string.Empty;

        public static string NEW_XSCAN = string.Empty;

        public static string NEW_XSCAN_GO = string.Empty;

        public static string NEW_XSCAN_STOP = string.Empty;

        public static string NEW_QTY = string.Empty;

        public static string NEW_RANGE = string.Empty;

        public static string NEW_SAVE_FILE_PATH= string.Empty;

        public static string NEW_DOWNLOAD_CENTER_DOWNLOAD_FAIL = string.Empty;

        public static string NEW_DOWNLOAD_CENTER_GET_NEW_FW = string.Empty;

        public static string NEW_FW_CK_HIT_MSG = string.Empty;

        public static string NEW_IS_NOT_SAME_SUBNET = string.Empty;

        public static string Hikvision_INACTIVE = string.Empty;

        public static string IDC_ACTIVE_SET = string.Empty;

        /// <summary>
        /// Chooses the embedded XML resource for the culture, saves the choice, copies each
        /// matching element's text into the CText field of the same name, then relabels the main
        /// window.
        /// </summary>
        public static void ChangeLanguage(CultureInfo ci)
        {
            XDocument xDocument;
            // Only the exact culture names listed here are matched, so a culture such as en-GB
            // does not match en-US and falls to the default.
            switch (ci.Name)
            {
                case "cs-CZ":
                    // XDocument.Parse throws on malformed XML before anything is saved or changed.
                    xDocument = XDocument.Parse(Properties.Resources.cs_CZ);
                    break;
                case "es-ES":
                    xDocument = XDocument.Parse(Properties.Resources.es_ES);
                    break;
                case "en-US":
                    xDocument = XDocument.Parse(Properties.Resources.en_US);
                    break;
                case "fr-FR":
                    xDocument = XDocument.Parse(Properties.Resources.fr_FR);
                    break;
                case "hu-HU":
                    xDocument = XDocument.Parse(Properties.Resources.hu_HU);
                    break;
                case "it-IT":
                    xDocument = XDocument.Parse(Properties.Resources.it_IT);
                    break;
                case "ja-JP":
                    xDocument = XDocument.Parse(Properties.Resources.ja_JP);
                    break;
                case "nl-NL":
                    xDocument = XDocument.Parse(Properties.Resources.nl_NL);
                    break;
                case "ro-RO":
                    xDocument = XDocument.Parse(Properties.Resources.ro_RO);
                    break;
                case "ru-RU":
                    xDocument = XDocument.Parse(Properties.Resources.ru_RU);
                    break;
                case "zh-CN":
                    xDocument = XDocument.Parse(Properties.Resources.zh_CN);
                    break;
                case "zh-TW":
                    xDocument = XDocument.Parse(Properties.Resources.zh_TW);
                    break;
                case "pl-PL":
                    xDocument = XDocument.Parse(Properties.Resources.pl_PL);
                    break;
                // Any unlisted culture loads the English table.
                default:
                    xDocument = XDocument.Parse(Properties.Resources.en_US);
                    break;
            }


            // Saves the requested culture, not the fallback, so an unlisted culture is stored even
            // though English text is loaded. This happens before the table check, so it is saved
            // even when the table turns out to be missing.
            LoadSave.SaveLanguage(ci);

            // Elements on the document looks only at the root, so the root element itself must be
            // STRING_TABLE. Otherwise no field changes and the window is not refreshed.
            XElement table = xDocument.Elements("STRING_TABLE").FirstOrDefault();
            if (table == null)
            {
                return;
            }
            // GetMembers returns the public consts, static fields, ChangeLanguage and the
            // inherited public methods as well. Only names that appear as elements in the table
            // get past the checks below.
            MemberInfo[] members = typeof(CText).GetMembers();
            foreach (MemberInfo memberInfo in members)
            {
                // Turning a name into an XName rejects a name that starts with a dot. The public
                // constructor's ".ctor" would throw there, and removing dots turns it into "ctor".
                string name = string.Format("{0}", memberInfo.Name).Replace(".", "");
                if (!table.Elements(name).Any())
                {
                    continue;
                }
                // If the table repeats an element name, Element returns the first one, so that
                // text wins.
                XElement text = table.Element(name);
                if (text == null)
                {
                    continue;
                }
                FieldInfo field = typeof(CText).GetField(memberInfo.Name);
                // The null target works because the fields are static. The element's Value joins
                // all its descendant text, so nested markup ends up as plain text.
                field.SetValue(null, text.Value);
            }
            // Refreshing only after every field is assigned means the window never mixes old and
            // new language text.
            RefreshMainPage();
        }

        /// <summary>
        /// Copies the current CText strings into the main window controls and finally refreshes the
        /// status column. It relies on ChangeLanguage having just filled those fields.
        /// </summary>
        private static void RefreshMainPage()
        {
            // Label and count are joined with no separator. With IDS_UI_TOTAL "X" and 12 grid rows
            // this shows "X12", so any spacing must come from the loaded string.
            CLabel.DeviceTotal.Text = string.Format("{0}{1}", CText.IDS_UI_TOTAL, CDataGridView.View.Rows.Count);
            CLabel.User.Text = CText.IDS_UI_ACCOUNT;
            CLabel.Pwd.Text = CText.IDS_UI_PASSWORD;
            CLabel.AddRemove.Text = CText.IDS_UI_AR_IP;
            CLabel.Port.Text = CText.IDS_UI_HTTPPORT;
            CButon.Reset.Text = CText.IDC_BT_REFRESH;
            CButon.OpenSetting.Text = CText.IDC_BT_DEV_SET;
            CButon.OpenChangeIp.Text = CText.IDC_BT_IP_SET;
            CButon.OpenUpdate.Text = CText.IDC_BT_FW_UPG;
            CButon.OpenConfigGet.Text = CText.IDC_BT_CONFIG_BK;
            CButon.OpenConfigSet.Text = CText.IDC_BT_CONFIG_RS;
            CButon.OpenConfigReset.Text = CText.IDC_BT_RESET;
            CButon.OpenSaveReboot.Text = CText.IDS_TT_REBOOT;
            CButon.OpenXScan.Text = CText.NEW_XSCAN;
            CButon.OpenTroubleShooting.Text = CText.IDC_BT_DEBUG;
            CButon.OpenACtive.Text = CText.IDC_ACTIVE_SET;
            // This caption is a fixed literal and stays English in every language.
            CButon.OpenForgetPwd.Text = "Forget Password?";
            // Columns looked up by name give null when the grid lacks that column, so each header
            // is set only if the column exists.
            var devIp = CDataGridView.View.Columns["DEVICE_WAN_IP"];
            if (devIp != null) devIp.HeaderText = CText.IDS_UI_DT_IP;
            var devPid = CDataGridView.View.Columns["DEVICE_PRODUCTION_ID"];
            if (devPid != null) devPid.HeaderText = CText.IDS_HEAD_SN;
            var devMac = CDataGridView.View.Columns["DEVICE_MAC_ADDRESS"];
            if (devMac != null) devMac.HeaderText = CText.IDS_HEAD_MAC;
            var devFw = CDataGridView.View.Columns["DEVICE_FIRMWARE_VERSION"];
            if (devFw != null) devFw.HeaderText = CText.IDS_HEAD_FW;
            var devModel = CDataGridView.View.Columns["DEVICE_MODEL"];
            if (devModel != null) devModel.HeaderText = CText.IDS_HEAD_MODEL;
            var devMulti = CDataGridView.View.Columns["DEVICE_MULTICAST_IP"];
            if (devMulti != null) devMulti.HeaderText = CText.IDS_HEAD_MULTI_IP;
            var devStatus = CDataGridView.View.Columns["DEVICE_STATUS_REPORT"];
            if (devStatus != null) devStatus.HeaderText = CText.IDS_HEAD_STATUS;
            var devName = CDataGridView.View.Columns["DEVICE_NAME"];
            if (devName != null) devName.HeaderText = CText.IDS_HEAD_NAME;
            // The two search types and the G.M1 to G.M3 texts are relabelled only when the combo
            // holds exactly two items. With any other count all five keep their old text.
            if (CComboBox.SearchType.Items.Count == 2)
            {
                CComboBox.SearchType.Items[0] = CText.IDS_UI_BASIC;
                CComboBox.SearchType.Items[1] = CText.IDS_UI_ADVANCE;
                G.M1.Text = CText.NEW_SELECT;
                G.M2.Text = CText.NEW_UNSELECT;
                G.M3.Text = CText.IDC_BT_REMOVE;
            }
            // Redraws the picture boxes and the grid so the new text appears right away.
            CPictureBox.Add.Refresh();
            CPictureBox.Remove.Refresh();
            CDataGridView.View.Refresh();
            // Runs last so the status cells are rebuilt from the language just loaded into CText.
            StatusLanguage.ChangeStatusLanguage();
        }
    }
}
