/*
 * Pushes a file to a device's update CGI in two HTTP steps: GetKeyword fetches the device's update
 * page for a command and extracts the name of its file-input field, then Send posts the file as
 * multipart form data under that name to the matching ..._SAVE URL. Go, CmdGo and GoEnr share this
 * sequence and differ only in URL building and logging, each returning a Code value for the caller
 * to map to a status. NeedUpg2Times runs one extra full Go pass and wait cycle for certain file
 * names before the caller's own upgrade.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;
using IP_Utility.Parameter;
using IP_Utility.XForm;

namespace IP_Utility.Function
{
    static class Update
    {
        /// <summary>
        /// The keyword checks come before any upload: the auth-failure and not-supported markers
        /// map straight to their codes, and an empty keyword, which GetKeyword returns when the
        /// page cannot be read or has no file input, is also treated as not supported.
        /// </summary>
        public static int Go(Upgrade o)
        {
            string keyword = GetKeyword(o.Ip, o.Port, o.Cmd);
            if (keyword.Equals(CText.IDS_ST_AUTH_FAIL))
            {
                return Code.IDS_ST_AUTH_FAIL;
            }
            if (keyword.Equals(CText.NEW_NOT_SUPPORT))
            {
                return Code.NEW_NOT_SUPPORT;
            }
            if (keyword.Length.Equals(0))
            {
                return Code.NEW_NOT_SUPPORT;
            }

            Console.WriteLine("Your Update Key = {0}", keyword);
            // CONFIG_SET posts to the CONFIG_SAVE endpoint; any other command is used as is, so
            // FIRMWARE gives /cgi-bin/update?FIRMWARE_SAVE.
            string cmd = string.Format("http://{0}:{1}/cgi-bin/update?{2}_SAVE",
          o.Ip,
          o.Port,
          o.Cmd.Equals("CONFIG_SET") ? "CONFIG" : o.Cmd);
            Console.WriteLine("Your Update Cmd = {0}", cmd);
            byte[] data = XData.FileToStream(o.File);
            return Send(cmd, keyword, o.File, data);
        }

        /// <summary>
        /// Same sequence as Go, but the command goes into the URL unchanged, so CONFIG_SET posts to
        /// CONFIG_SET_SAVE.
        /// </summary>
        public static int CmdGo(Upgrade o)
        {
            string keyword = GetKeyword(o.Ip, o.Port, o.Cmd);
            if (keyword.Equals(CText.IDS_ST_AUTH_FAIL))
            {
                return Code.IDS_ST_AUTH_FAIL;
            }
            if (keyword.Equals(CText.NEW_NOT_SUPPORT))
            {
                return Code.NEW_NOT_SUPPORT;
            }
            if (keyword.Length.Equals(0))
            {
                return Code.NEW_NOT_SUPPORT;
            }

            Console.WriteLine("Your Update Key = {0}", keyword);
            string cmd = string.Format("http://{0}:{1}/cgi-bin/update?{2}_SAVE",
          o.Ip,
          o.Port,
          o.Cmd);
            Console.WriteLine("Your Update Cmd = {0}", cmd);
            byte[] data = XData.FileToStream(o.File);
            return Send(cmd, keyword, o.File, data);
        }

        public static int GoEnr(Upgrade o)
        {
            string keyword = GetKeyword(o.Ip, o.Port, o.Cmd);
            if (keyword.Equals(CText.IDS_ST_AUTH_FAIL))
            {
                return Code.IDS_ST_AUTH_FAIL;
            }
            if (keyword.Equals(CText.NEW_NOT_SUPPORT))
            {
                return Code.NEW_NOT_SUPPORT;
            }
            if (keyword.Length.Equals(0))
            {
                return Code.NEW_NOT_SUPPORT;
            }

            Console.WriteLine("ENR Your Update Key = {0}", keyword);
            string cmd = string.Format("http://{0}:{1}/cgi-bin/update?{2}_SAVE",
          o.Ip,
          o.Port,
          o.Cmd);
            byte[] data = XData.FileToStream(o.File);
            Console.WriteLine("ENR Your Update Cmd = {0}", cmd);
            return Send(cmd, keyword, o.File, data);
        }

        /// <summary>
        /// Returns true when this call has already run a first upgrade pass. Only names of at least
        /// 13 characters that start with A1D-500-V6 and whose two characters at index 11 parse
        /// below 9 qualify: A1D-500-V6-08x.upg gives 8 and runs, -09 gives 9 and returns false. Two
        /// non-digit characters leave ver at 0, which also qualifies.
        /// </summary>
        public static bool NeedUpg2Times(Upgrade o)
        {
            string fileName = Path.GetFileName(o.File);
            if (fileName.Length < 13)
            {
                return false;
            }
            string key = fileName.Substring(0, 10);
            int ver;
            int.TryParse(fileName.Substring(3 + 8, 2), out ver);
            if (ver >= 9 || !key.Equals("A1D-500-V6"))
            {
                return false;
            }
            Console.WriteLine("升級兩次 Key = {0} Ver = {1}", key, ver);
            int ret = Update.Go(o);
            string mac = (string)Data.QGet(o.Ip.ToString(), "DEVICE_MAC_ADDRESS", false);
            if (ret != Code.IDS_ST_REBOOTING)
            {
                // Upgrade.Set reads this DEVICE_UPG_FAIL back through CMD_RETURN to skip its own
                // pass.
                Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_UPG_FAIL, (int)CReturn.DEVICE_UPG_FAIL);
                return true;
            }
            // noshow true makes VerCheck keep the current status text and change only the result
            // code.
            Wait.Ping(mac, o.Ip.ToString(), false, true);
            Wait.Loop(120, mac);
            string status = (string)Data.QGet(mac, "DEVICE_STATUS_REPORT", false);
            Wait.AutoScan(mac, status);
            Upgrade.VerCheck(mac, o.File, o.Mode, true);
            return true;
        }

        /// <summary>
        /// Returns the file field's name, an empty string when the reader is StreamReader.Null or
        /// no file input exists, or a CText marker for a rejected login or an unparsable field.
        /// </summary>
        static string GetKeyword(IPAddress ip, int port, string cmd)
        {
            using (StreamReader src = CUrl.UpdateCmd(ip, port, cmd))
            {
                if (src.Equals(StreamReader.Null))
                {
                    return string.Empty;
                }
                string htmlAll = src.ReadToEnd();
                Console.WriteLine(htmlAll);

                if (CUrl.BadAccount(htmlAll, ip.ToString()))
                    return CText.IDS_ST_AUTH_FAIL;


                int posstart = htmlAll.IndexOf("input type=\"FILE\" name=", StringComparison.Ordinal);
                if (posstart == -1)
                {
                    return string.Empty;
                }

                int posend = htmlAll.IndexOf("value=\"\"", posstart, StringComparison.Ordinal);
                if (posend == -1)
                {
                    posend = htmlAll.IndexOf("value", posstart, StringComparison.Ordinal);
                }
                if (posend == -1)
                {
                    return CText.NEW_NOT_SUPPORT;
                }

                // Offset 24 skips the 23-character search text plus the opening quote, and the
                // length ends two characters before posend to drop the closing quote and space.
                // For input type="FILE" name="abc" value="" at 0, posend is 29, length 29 - 26 - 0
                // = 3, giving abc.
                return htmlAll.Length > (posstart + 24) ? htmlAll.Substring((posstart + 24), (posend - 26) - posstart) : CText.NEW_NOT_SUPPORT;
            }
        }

        /// <summary>
        /// Any body containing OK maps to IDS_ST_REBOOTING, any other body to IDS_ST_UPLOAD_FAIL; a
        /// WebException maps to IDS_ST_UPLOAD_TM on timeout and IDS_ST_UPLOAD_FAIL otherwise, and a
        /// null response leaves the result at 0.
        /// </summary>
        static int Send(string postUrl, string name, string file, byte[] data)
        {
            int returnvalue = 0;
            Dictionary<string, object> formData = new Dictionary<string, object>();
            formData.Add(name, new Upload.FileParameter(data, file, "application/octet-stream"));
            try
            {
                using (var webResponse = Upload.MultipartFormDataPost(postUrl, "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1)", formData))
                {
                    if (webResponse != null)
                    {
                        var responseStream = webResponse.GetResponseStream();
                        var responseReader = new StreamReader(responseStream);
                        var response = responseReader.ReadToEnd();
                        Console.WriteLine("=================WebResponse===================");
                        Console.WriteLine(response);
                        returnvalue = (response.IndexOf("OK", StringComparison.Ordinal) != -1) ? Code.IDS_ST_REBOOTING : Code.IDS_ST_UPLOAD_FAIL;
                    }
                }
            }
            catch (WebException webEx)
            {
                Console.WriteLine(webEx);
                if (webEx.Status == WebExceptionStatus.Timeout)
                {
                    returnvalue = Code.IDS_ST_UPLOAD_TM;
                }
                else
                {
                    returnvalue = Code.IDS_ST_UPLOAD_FAIL;
                }
            }
            return returnvalue;
        }
    }
}
