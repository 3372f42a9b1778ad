/*
 * Runs upgrades of networked devices over HTTP and confirms each one by waiting for a reboot and
 * reading back versions. UPGRADE_GO checks the local file and may read the device's system info
 * and log. It picks a key URL and save URL pair from a private factory method by command and mode,
 * fetches an upgrade key, and uploads the file through DO_UPGRADE. It then waits for the device to
 * go off and come back before CK_UPG_VERR compares versions. AUTO_UPGRADE instead asks the device
 * to fetch new firmware itself and only follows the reboot. Settings, timeouts, scan results and
 * console and status output all go through the shared object held in the connection's H member.
 */
using EVVADEX.FUNC;
using System;
using System.IO;
using System.Net;

namespace EVVADEX.FLOW
{
    /// <summary>
    /// Holds no fields, so all shared state lives in the xG object and the scan table reached
    /// through it.
    /// </summary>
    public static class FLOW_UPGRADE
    {
        /// <summary>
        /// Returns the first failing status, or else the result of CK_UPG_VERR. The order is: file
        /// check, device reads, check of the file name against the current version, key fetch,
        /// upload, boot-off wait, boot-on wait, then version check. An early return skips every
        /// later step, so a status such as BOOT_ON_TM comes back after the upload has already been
        /// sent.
        /// </summary>
        public static STATUS UPGRADE_GO(this UPGRADE_REQ REQ)
        {
            var xConnect = REQ.XCONNECT;
            var xG = xConnect.H;
            // UID bundles xG with the device MAC, IP and port, and every wait and status report
            // below uses it as the handle.
            var UID = new UID(xG, xConnect.MAC, xConnect.Ip, xConnect.Port);
            // A missing file returns FILE_NOT_FOUND before any request reaches the device.
            if (!File.Exists(REQ.FILE_FULL_PATH)) return STATUS.FILE_NOT_FOUND;
            // Replace removes every occurrence of each extension anywhere in the string, not only
            // a suffix. If GetNameFormPath yields "FW_A.bin.upg", the name becomes "FW_A". This
            // name is compared with the device's version strings both before the upload and in
            // CK_UPG_VERR, so it must match the reported text exactly.
            var name = FUNC_DATA.GetNameFormPath(REQ.FILE_FULL_PATH).Replace(".upg", "").Replace(".bin", "").Replace(".img", "");
            // These defaults stay in place when the reads below are skipped for ENR and
            // CONFIG_SET, so later uses such as si.PLATFORM see default objects.
            SYSTEM_INFO si = new SYSTEM_INFO();
            SYSTEM_LOG sl = new SYSTEM_LOG();
            URL_RESULT urlResult;
            STATUS status;
            // ENR and CONFIG_SET skip the system info and log reads. Every other command needs
            // both reads to succeed, and CK_URL is given CHECK_SOURCE_NOT_FOUND as the status for
            // a failed read.
            if (REQ.UPGRADE_CMD != UPGRADE_CMD.ENR && REQ.UPGRADE_CMD != UPGRADE_CMD.CONFIG_SET)
            {
                urlResult = FUNC_URL.SEND_URL(xConnect, URL_CMD.SYSTEM_INFO);
                status = FUNC_URL.CK_URL(urlResult, STATUS.CHECK_SOURCE_NOT_FOUND);
                if (status != STATUS.OK) return status;
                si = FUNC_DATA.SYSTEM_INFO(urlResult);

                urlResult = FUNC_URL.SEND_URL(xConnect, URL_CMD.SYSTEM_LOG);
                status = FUNC_URL.CK_URL(urlResult, STATUS.CHECK_SOURCE_NOT_FOUND);
                if (status != STATUS.OK) return status;
                sl = FUNC_DATA.SYSTEM_LOG(urlResult);
            }
            UPG_TEMP upgTemp;
            // Each case can first check the file name against the version the device reports now,
            // then picks the key/save URL pair; NOT_CHECK skips the check. An unknown command
            // throws only after the file check and the device reads above have already run.
            switch (REQ.UPGRADE_CMD)
            {
                case UPGRADE_CMD.FIRMWARE:
                    if (!REQ.NOT_CHECK && !FUNC_DATA.CK_UPG_FILE_FORMAT(name, si.FIRMWARE_VERSION)) return STATUS.FILE_FORMAT_NG;
                    upgTemp = FIRMWARE(xConnect, REQ.UPGRADE_MODE);
                    break;
                case UPGRADE_CMD.ISP_IMAGE:
                    // ISP image and bootloader names are checked against the system log, not the
                    // system info.
                    if (!REQ.NOT_CHECK && !FUNC_DATA.CK_UPG_FILE_FORMAT(name, sl.ISP_FIRMWARE)) return STATUS.FILE_FORMAT_NG;
                    upgTemp = ISP_IMAGE(xConnect, REQ.UPGRADE_MODE);
                    break;
                case UPGRADE_CMD.BOOTLOADER:
                    // The two extra arguments are passed through to CK_UPG_FILE_FORMAT as they
                    // stand.
                    if (!REQ.NOT_CHECK && !FUNC_DATA.CK_UPG_FILE_FORMAT(name, sl.BOOTLOADER, 0, 14)) return STATUS.FILE_FORMAT_NG;
                    upgTemp = BOOTLOADER(xConnect, REQ.UPGRADE_MODE);
                    break;
                case UPGRADE_CMD.BOOTLOADER_FIRMWARE:
                    if (!REQ.NOT_CHECK && !FUNC_DATA.CK_UPG_FILE_FORMAT(name, si.FIRMWARE_VERSION)) return STATUS.FILE_FORMAT_NG;
                    upgTemp = BOOTLOADER_FIRMWARE(xConnect, REQ.UPGRADE_MODE);
                    break;
                case UPGRADE_CMD.CONFIG_SET:
                    upgTemp = CONFIG_SET(xConnect, REQ.UPGRADE_MODE);
                    break;
                case UPGRADE_CMD.ENR:
                    // ENR takes the current version from the scan table entry that matches the
                    // MAC, not from a device read. An empty FW there skips the name check
                    // entirely.
                    var uid = FUNC_DATA.CD_GET(xG.UID_SCAN, xConnect.MAC);
                    var oldFw = uid.FW;
                    if (oldFw != string.Empty && !REQ.NOT_CHECK && !FUNC_DATA.CK_UPG_FILE_FORMAT(name, oldFw)) return STATUS.FILE_FORMAT_NG;
                    upgTemp = FIRMWARE_ENR(xConnect, REQ.UPGRADE_MODE);
                    break;
                case UPGRADE_CMD.PROFILE:
                    upgTemp = PROFILE(xConnect, REQ.UPGRADE_MODE);
                    break;
                case UPGRADE_CMD.DEVCAP:
                    upgTemp = DEVCAP(xConnect, REQ.UPGRADE_MODE);
                    break;
                case UPGRADE_CMD.OEM:
                    upgTemp = OEM(xConnect, REQ.UPGRADE_MODE);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // The key URL is requested directly, and a failure here is reported as
            // UPGRADE_NOT_SUPPORT. The key parsed from the reply is reused for every upload below.
            urlResult = FUNC_URL.SEND_URL_DIRECT(xConnect, upgTemp.UPG_KEY);
            status = FUNC_URL.CK_URL(urlResult, STATUS.UPGRADE_NOT_SUPPORT);
            if (status != STATUS.OK) return status;
            var upgKey = FUNC_DATA.GET_UPG_KEY(urlResult);
            
            FUNC_OUTPUT.CONSOLE(xG, string.Format("{0} GET_UPG_KEY= {1}", xConnect.MAC, upgKey));
            // 80030001更新需要兩次檢查
            var NEED_UPG_TWO_TIMES = FUNC_SP_CASE.IsNeedUpgTwoTimes(name);

            FUNC_OUTPUT.CONSOLE(xG, "UPLOADING");
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.LONG_WATING_START));
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.UPLOAD_START));
            // The upload goes to the UPG_SAVE URL and carries the key, the file and the MD5 file
            // path.
            UPLOAD_REQ req = new UPLOAD_REQ(xG, upgTemp.UPG_SAVE, upgKey, REQ.FILE_FULL_PATH, REQ.MD5_FILE_FULL_PATH);

            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.LONG_WATING_START));
            // The upload status is only written to the console. Success is judged afterwards by
            // the boot-off and boot-on waits and the version check.
            STATUS uploadResult = req.DO_UPGRADE();
            FUNC_OUTPUT.CONSOLE(xG, string.Format("{0} UPLOAD_RESULT : {1}", xConnect.MAC, uploadResult));
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.LONG_WATING_END));
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.UPLOAD_END));
            // The device must first be seen going down. If IsBootOff rejects the result, the flow
            // stops with BOOT_OFF_TM and never waits for boot-on.
            STATUS bootResult = FUNC_WAIT.BOOT_OFF(UID);
            if (!FUNC_DATA.IsBootOff(bootResult)) return STATUS.BOOT_OFF_TM;

            FUNC_WAIT.NORMAL_WAIT(UID, xG.BOOT_ON_WAIT_TIME);

            // The extra wait tops the fixed BOOT_ON_WAIT_TIME up to AFTER_UPG_WAIT_TIME: with 120
            // and 30 it adds 90. If both this branch and the ENR branch apply, both run, giving 30
            // + 90 + 90 = 210 in total.
            if (FUNC_SP_CASE.IsNeedUpgWaitTwoMin(si.PLATFORM))
            {
                var wtTime = xG.AFTER_UPG_WAIT_TIME - xG.BOOT_ON_WAIT_TIME;
                FUNC_WAIT.NORMAL_WAIT(UID, wtTime);// M:sec
            }
            if (REQ.UPGRADE_CMD == UPGRADE_CMD.ENR)
            {
                var wtTime = xG.AFTER_UPG_WAIT_TIME - xG.BOOT_ON_WAIT_TIME;
                FUNC_WAIT.NORMAL_WAIT(UID, wtTime);// M:sec
            }
            // BOOT_ON waits for the device to come back, and BOOT_ON_TM is returned if IsBootOn
            // rejects the result.
            bootResult = FUNC_WAIT.BOOT_ON(UID);

            if (!FUNC_DATA.IsBootOn(bootResult)) return STATUS.BOOT_ON_TM;
            // Most names take one pass. When IsNeedUpgTwoTimes matches, the whole upload and
            // reboot cycle below runs a second time before the version check.
            if (!NEED_UPG_TWO_TIMES)
            {
                FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.CHECKING));
                return CK_UPG_VERR(name, REQ, xConnect);
            }

            FUNC_OUTPUT.CONSOLE(xG, "UPLOADING");
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.LONG_WATING_START));
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.UPLOAD_START));
            // The second pass builds a new request but keeps the key fetched once above; no new
            // key is requested.
            req = new UPLOAD_REQ(xG, upgTemp.UPG_SAVE, upgKey, REQ.FILE_FULL_PATH, REQ.MD5_FILE_FULL_PATH);
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.LONG_WATING_START));
            uploadResult = req.DO_UPGRADE();
            FUNC_OUTPUT.CONSOLE(xG, string.Format("{0} UPLOAD_RESULT : {1}", xConnect.MAC, uploadResult));
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.LONG_WATING_END));
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.UPLOAD_END));
            bootResult = FUNC_WAIT.BOOT_OFF(UID);
            if (!FUNC_DATA.IsBootOff(bootResult)) return STATUS.BOOT_OFF_TM;

            FUNC_WAIT.NORMAL_WAIT(UID, xG.BOOT_ON_WAIT_TIME);

            if (FUNC_SP_CASE.IsNeedUpgWaitTwoMin(si.PLATFORM))
            {
                var wtTime = xG.AFTER_UPG_WAIT_TIME - xG.BOOT_ON_WAIT_TIME;
                FUNC_WAIT.NORMAL_WAIT(UID, wtTime);// M:sec
            }
            if (REQ.UPGRADE_CMD == UPGRADE_CMD.ENR)
            {
                var wtTime = xG.AFTER_UPG_WAIT_TIME - xG.BOOT_ON_WAIT_TIME;
                FUNC_WAIT.NORMAL_WAIT(UID, wtTime);// M:sec
            }
            bootResult = FUNC_WAIT.BOOT_ON(UID);

            if (!FUNC_DATA.IsBootOn(bootResult)) return STATUS.BOOT_ON_TM;
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.CHECKING));
            return CK_UPG_VERR(name, REQ, xConnect);
        }

        /// <summary>
        /// Lets the device download and install new firmware itself. Returns UPGRADE_NOT_SUPPORT
        /// for platforms that IsCanAutoUpgrade rejects and NO_NEW_UPG_FILE when the device reports
        /// zero new firmware. Otherwise it returns UPGRADE_OK or a timeout status from the reboot
        /// waits, with no version read-back.
        /// </summary>
        public static STATUS AUTO_UPGRADE(this CONNECT xConnect)
        {
            var xG = xConnect.H;
            var UID = new UID(xG, xConnect.MAC, xConnect.Ip, xConnect.Port);
            
            var urlResult = FUNC_URL.SEND_URL(xConnect, URL_CMD.SYSTEM_INFO);
            var status = FUNC_URL.CK_URL(urlResult, STATUS.CHECK_SOURCE_NOT_FOUND);
            if (status != STATUS.OK) return status;
            var SI = FUNC_DATA.SYSTEM_INFO(urlResult);
            if(!FUNC_SP_CASE.IsCanAutoUpgrade(SI.PLATFORM)) return STATUS.UPGRADE_NOT_SUPPORT;
            urlResult = FUNC_URL.SEND_URL(xConnect, URL_CMD.CHECK_NEW_FIRMWARE);
            status = FUNC_URL.CK_URL(urlResult, STATUS.DOWNLOAD_CENTER_NG);
            if (status != STATUS.OK) return status;
            var AFW = FUNC_DATA.AUTO_FIRMWARE_INFO(urlResult);
            FUNC_OUTPUT.CONSOLE(xG, string.Format("NEW_FIRMWARE_COUNT={0}", AFW.NEW_FIRMWARE_COUNT));
            if (AFW.NEW_FIRMWARE_COUNT == 0) return STATUS.NO_NEW_UPG_FILE;

            // For this one request, the shared URL timeout on xG is swapped to
            // UPLOAD_TIMEOUT_MTIME and restored before the status check. Anything else using xG
            // meanwhile sees the longer value.
            var timeOutCache = xG.URL_TIMEOUT_MTIME;
            xG.URL_TIMEOUT_MTIME = xG.UPLOAD_TIMEOUT_MTIME;
            urlResult = FUNC_URL.SEND_URL(xConnect, URL_CMD.FIRMWARE_NETWORK);
            status = FUNC_URL.CK_URL(urlResult, STATUS.DOWNLOAD_CENTER_NG);
            xG.URL_TIMEOUT_MTIME = timeOutCache;
            if (status != STATUS.OK) return status;
            FUNC_OUTPUT.CONSOLE(xG, string.Format("{0} UPLOAD_RESULT : {1}", xConnect.MAC, urlResult.STATUS));
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.LONG_WATING_END));
            FUNC_OUTPUT.STATUS(xG, new FILL_STATUS(UID, STATUS.UPLOAD_END));
            // Unlike UPGRADE_GO, there is no BOOT_ON_WAIT_TIME wait after boot-off, only the
            // platform-specific wait of AFTER_UPG_WAIT_TIME minus BOOT_ON_WAIT_TIME.
            var bootResult = FUNC_WAIT.BOOT_OFF(UID);
            if (!FUNC_DATA.IsBootOff(bootResult)) return STATUS.BOOT_OFF_TM;

            if (FUNC_SP_CASE.IsNeedUpgWaitTwoMin(SI.PLATFORM))
            {
                var wtTime = xG.AFTER_UPG_WAIT_TIME - xG.BOOT_ON_WAIT_TIME;
                FUNC_WAIT.NORMAL_WAIT(UID, wtTime);// M:sec
            }
            
            bootResult = FUNC_WAIT.BOOT_ON(UID);
            return FUNC_DATA.IsBootOn(bootResult) ? STATUS.UPGRADE_OK : STATUS.BOOT_ON_TM;
        }

        #region PRIVATE
        /// <summary>
        /// Posts the file as multipart form data through Upload.MultipartFormDataPost and reads the
        /// whole reply. The reply is checked with an ordinal, case-sensitive search for "OK"
        /// anywhere in the text: "UPLOAD OK" gives UPLOAD_OK, while "ok" gives UPLOAD_NG. A
        /// WebException with Timeout status maps to UPLOAD_NG_TM and any other WebException to
        /// UPLOAD_ERROR; other exception types are not caught here.
        /// </summary>
        private static STATUS DO_UPGRADE(this UPLOAD_REQ req) // upload
        {
            G xG = req.H;
            try
            {
                using (HttpWebResponse resp = Upload.MultipartFormDataPost(req))
                {
                    Stream streamResp = resp.GetResponseStream();
                    StreamReader streamRead = new StreamReader(streamResp);

                    var result = streamRead.ReadToEnd();
                    FUNC_OUTPUT.CONSOLE(xG, result);
                    return result.IndexOf("OK", StringComparison.Ordinal) != -1 ? STATUS.UPLOAD_OK : STATUS.UPLOAD_NG;// 上傳
                }
            }
            catch (WebException ex)
            {
                return ex.Status == WebExceptionStatus.Timeout ? STATUS.UPLOAD_NG_TM : STATUS.UPLOAD_ERROR;
            }
        }

        /// <summary>
        /// Builds the URL pair for a firmware upgrade: UPG_KEY is requested first to get a key, and
        /// UPG_SAVE receives the upload. In UPDATE mode the user and password go into the key URL's
        /// query string, while the save URL here carries neither. Any other mode throws
        /// ArgumentOutOfRangeException, as in every factory below.
        /// </summary>
        private static UPG_TEMP FIRMWARE(this CONNECT xConnect, UPGRADE_MODE mode)
        {
            UPG_TEMP r = new UPG_TEMP();
            switch (mode)
            {
                case UPGRADE_MODE._80503736:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/80503736?FIRMWARE", xConnect.Ip, xConnect.Port);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/80503736?FIRMWARE_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                case UPGRADE_MODE.UPDATE:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/update?USER={2}&PWD={3}&FIRMWARE", xConnect.Ip, xConnect.Port, xConnect.User, xConnect.Pwd);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/update?FIRMWARE_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
            return r;
        }

        /// <summary>
        /// Same shape as FIRMWARE, with ISP_IMAGE query names.
        /// </summary>
        private static UPG_TEMP ISP_IMAGE(this CONNECT xConnect, UPGRADE_MODE mode)
        {
            UPG_TEMP r = new UPG_TEMP();
            switch (mode)
            {
                case UPGRADE_MODE._80503736:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/80503736?ISP_IMAGE", xConnect.Ip, xConnect.Port);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/80503736?ISP_IMAGE_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                case UPGRADE_MODE.UPDATE:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/update?USER={2}&PWD={3}&ISP_IMAGE", xConnect.Ip, xConnect.Port, xConnect.User, xConnect.Pwd);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/update?ISP_IMAGE_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
            return r;
        }

        /// <summary>
        /// Both modes build the same _80503736 URL pair, so UPGRADE_MODE does not change the
        /// bootloader target, and no credentials are sent.
        /// </summary>
        private static UPG_TEMP BOOTLOADER(this CONNECT xConnect, UPGRADE_MODE mode)
        {
            UPG_TEMP r = new UPG_TEMP();
            switch (mode)
            {
                case UPGRADE_MODE._80503736:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/80503736?BOOTLOADER", xConnect.Ip, xConnect.Port);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/80503736?BOOTLOADER_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                case UPGRADE_MODE.UPDATE:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/80503736?BOOTLOADER", xConnect.Ip, xConnect.Port);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/80503736?BOOTLOADER_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
            return r;
        }

        /// <summary>
        /// Same shape as FIRMWARE, with BOOTLOADER_FIRMWARE query names.
        /// </summary>
        private static UPG_TEMP BOOTLOADER_FIRMWARE(this CONNECT xConnect, UPGRADE_MODE mode)
        {
            UPG_TEMP r = new UPG_TEMP();
            switch (mode)
            {
                case UPGRADE_MODE._80503736:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/80503736?BOOTLOADER_FIRMWARE", xConnect.Ip, xConnect.Port);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/80503736?BOOTLOADER_FIRMWARE_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                case UPGRADE_MODE.UPDATE:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/update?USER={2}&PWD={3}&BOOTLOADER_FIRMWARE", xConnect.Ip, xConnect.Port, xConnect.User, xConnect.Pwd);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/update?BOOTLOADER_FIRMWARE_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
            return r;
        }

        /// <summary>
        /// Both modes use the update endpoint with credentials in the key URL, and the save query
        /// is CONFIG_SAVE.
        /// </summary>
        private static UPG_TEMP CONFIG_SET(this CONNECT xConnect, UPGRADE_MODE mode)
        {
            UPG_TEMP r = new UPG_TEMP();
            switch (mode)
            {
                case UPGRADE_MODE._80503736:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/update?USER={2}&PWD={3}&CONFIG_SET", xConnect.Ip, xConnect.Port, xConnect.User, xConnect.Pwd);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/update?CONFIG_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                case UPGRADE_MODE.UPDATE:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/update?USER={2}&PWD={3}&CONFIG_SET", xConnect.Ip, xConnect.Port, xConnect.User, xConnect.Pwd);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/update?CONFIG_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
            return r;
        }

        /// <summary>
        /// Both modes give the same pair that FIRMWARE builds in UPDATE mode.
        /// </summary>
        private static UPG_TEMP FIRMWARE_ENR(this CONNECT xConnect, UPGRADE_MODE mode)
        {
            UPG_TEMP r = new UPG_TEMP();
            switch (mode)
            {
                case UPGRADE_MODE._80503736:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/update?USER={2}&PWD={3}&FIRMWARE", xConnect.Ip, xConnect.Port, xConnect.User, xConnect.Pwd);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/update?FIRMWARE_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                case UPGRADE_MODE.UPDATE:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/update?USER={2}&PWD={3}&FIRMWARE", xConnect.Ip, xConnect.Port, xConnect.User, xConnect.Pwd);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/update?FIRMWARE_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
            return r;
        }

        /// <summary>
        /// OEM, PROFILE and DEVCAP each use the _80503736 endpoint in both modes and send no
        /// credentials.
        /// </summary>
        private static UPG_TEMP OEM(this CONNECT xConnect, UPGRADE_MODE mode)
        {
            UPG_TEMP r = new UPG_TEMP();
            switch (mode)
            {
                case UPGRADE_MODE._80503736:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/80503736?OEM", xConnect.Ip, xConnect.Port);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/80503736?OEM_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                case UPGRADE_MODE.UPDATE:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/80503736?OEM", xConnect.Ip, xConnect.Port);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/80503736?OEM_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
            return r;
        }

        private static UPG_TEMP PROFILE(this CONNECT xConnect, UPGRADE_MODE mode)
        {
            UPG_TEMP r = new UPG_TEMP();
            switch (mode)
            {
                case UPGRADE_MODE._80503736:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/80503736?PROFILE", xConnect.Ip, xConnect.Port);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/80503736?PROFILE_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                case UPGRADE_MODE.UPDATE:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/80503736?PROFILE", xConnect.Ip, xConnect.Port);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/80503736?PROFILE_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
            return r;
        }

        private static UPG_TEMP DEVCAP(this CONNECT xConnect, UPGRADE_MODE mode)
        {
            UPG_TEMP r = new UPG_TEMP();
            switch (mode)
            {
                case UPGRADE_MODE._80503736:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/80503736?DEVCAP", xConnect.Ip, xConnect.Port);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/80503736?DEVCAP_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                case UPGRADE_MODE.UPDATE:
                    r.UPG_KEY = string.Format("http://{0}:{1}/cgi-bin/80503736?DEVCAP", xConnect.Ip, xConnect.Port);
                    r.UPG_SAVE = string.Format("http://{0}:{1}/cgi-bin/80503736?DEVCAP_SAVE", xConnect.Ip, xConnect.Port);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
            return r;
        }

        /// <summary>
        /// Confirms the upgrade by comparing newfw, the stripped file name, with the version the
        /// device reports after reboot. NOT_CHECK returns UPGRADE_OK without any request.
        /// CONFIG_SET, OEM, PROFILE and DEVCAP return UPGRADE_OK once the reads pass, without any
        /// comparison.
        /// </summary>
        private static STATUS CK_UPG_VERR(this string newfw, UPGRADE_REQ REQ , CONNECT xConnect)
        {
            if (REQ.NOT_CHECK) return STATUS.UPGRADE_OK;

            var xG = xConnect.H;
            // In _80503736 mode the device is looked up in the scan table by MAC, and an empty MAC
            // means no entry, which returns CHECK_SOURCE_NOT_FOUND. Otherwise the connection's IP
            // and port are replaced with the scanned ones, and its user and password with fixed
            // values, before the reads.
            if (REQ.UPGRADE_MODE == UPGRADE_MODE._80503736)
            {
                var UID = FUNC_DATA.CD_GET(xG.UID_SCAN, xConnect.MAC);
                if (UID.MAC == string.Empty) return STATUS.CHECK_SOURCE_NOT_FOUND;
                xConnect.Ip = UID.IP;
                xConnect.Port = UID.PORT;
                xConnect.User = "admin";
                xConnect.Pwd = "123456";
            }
            SYSTEM_INFO SI = new SYSTEM_INFO();
            SYSTEM_LOG SL = new SYSTEM_LOG();
            // ENR skips the device reads and compares against the scan table's FW instead.
            if (REQ.UPGRADE_CMD != UPGRADE_CMD.ENR)
            {
                var urlResult = FUNC_URL.SEND_URL(xConnect, URL_CMD.SYSTEM_INFO);
                // Both requests are sent before either is checked. A failed log read fails the
                // check only for ISP_IMAGE and BOOTLOADER, the two commands that compare against
                // the log.
                var urlResult2 = FUNC_URL.SEND_URL(xConnect, URL_CMD.SYSTEM_LOG);
                var status = FUNC_URL.CK_URL(urlResult, STATUS.CHECK_SOURCE_NOT_FOUND);
                if (status != STATUS.OK) return status;
                if ((REQ.UPGRADE_CMD == UPGRADE_CMD.ISP_IMAGE || REQ.UPGRADE_CMD == UPGRADE_CMD.BOOTLOADER) && urlResult2.STATUS != URL_STATUS.OK) return STATUS.CHECK_SOURCE_NOT_FOUND;
                SI = FUNC_DATA.SYSTEM_INFO(urlResult);
                SL = FUNC_DATA.SYSTEM_LOG(urlResult2);
                if (SI.MAC_ADDRESS == string.Empty) return STATUS.CHECK_SOURCE_NOT_FOUND; // 用來標記無法讀到原始資訊狀態
            }
            switch (REQ.UPGRADE_CMD)
            {
                case UPGRADE_CMD.FIRMWARE:
                    // This is exact, case-sensitive string equality, so the name "V2.0" against a
                    // reported "V2.0 " gives UPGRADE_NG.
                    return newfw == SI.FIRMWARE_VERSION ? STATUS.UPGRADE_OK : STATUS.UPGRADE_NG;
                case UPGRADE_CMD.ISP_IMAGE:
                    return newfw == SL.ISP_FIRMWARE ? STATUS.UPGRADE_OK : STATUS.UPGRADE_NG;
                case UPGRADE_CMD.BOOTLOADER:
                    return newfw == SL.BOOTLOADER ? STATUS.UPGRADE_OK : STATUS.UPGRADE_NG;
                case UPGRADE_CMD.BOOTLOADER_FIRMWARE:
                    return newfw == SI.FIRMWARE_VERSION ? STATUS.UPGRADE_OK : STATUS.UPGRADE_NG;
                case UPGRADE_CMD.CONFIG_SET:
                    return STATUS.UPGRADE_OK;
                case UPGRADE_CMD.ENR:
                    // The scan entry is read again after the reboot, so UPGRADE_OK needs the scan
                    // table to hold the new FW for this MAC by now.
                    var uid = FUNC_DATA.CD_GET(xG.UID_SCAN, xConnect.MAC);
                    return  newfw == uid.FW ? STATUS.UPGRADE_OK : STATUS.UPGRADE_NG;
                case UPGRADE_CMD.OEM:
                    return  STATUS.UPGRADE_OK;
                case UPGRADE_CMD.PROFILE:
                    return  STATUS.UPGRADE_OK;
                case UPGRADE_CMD.DEVCAP:
                    return  STATUS.UPGRADE_OK;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
