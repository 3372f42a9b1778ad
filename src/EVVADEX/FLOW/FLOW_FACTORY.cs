/*
 * Restores a device to factory defaults and waits for it to reboot. RTC_GO sends a date
 * configuration first and FACTORY_GO skips that step. Both report SETTING through the output
 * helper, send FACTORY_DEFAULT, then wait for the device to go off and come back on. A failed
 * request returns its CK_URL status, and a wait that fails returns BOOT_OFF_TM or BOOT_ON_TM.
 */
namespace EVVADEX.FLOW
{
    public static class FLOW_FACTORY
    {
        /// <summary>
        /// When the caller gives no date_config, the default string is sent unchanged as the
        /// DATE_CONFIG parameter.
        /// </summary>
        public static STATUS RTC_GO(this CONNECT xConnect, string date_config = "1,080800002008,00:01:00,+00")
        {
            G H = xConnect.H;
            // The UID built from the connection's MAC, IP and port identifies this device to the
            // status output and to both wait helpers.
            UID uid = new UID(H, xConnect.MAC, xConnect.Ip, xConnect.Port);

            // 裝置開始設定!!!
            FUNC.FUNC_OUTPUT.STATUS(H, new FILL_STATUS(uid, STATUS.SETTING));
            // The date is set before the reset, so a failed date request means FACTORY_DEFAULT is
            // never sent.
            URL_RESULT result = FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.DATE_CONFIG, date_config);
            STATUS status = FUNC.FUNC_URL.CK_URL(result, STATUS.SET_DATE_CONFIG_NG);
            if (status != STATUS.NULL) return status;

            result = FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FACTORY_DEFAULT);
            status = FUNC.FUNC_URL.CK_URL(result, STATUS.SET_FACTORY_DEFAULT_NG);
            if (status != STATUS.NULL) return status;

            // The off wait comes first, so the on wait starts only after the device has gone down.
            status = FUNC.FUNC_WAIT.BOOT_OFF(uid);
            if (!FUNC.FUNC_DATA.IsBootOff(status)) return STATUS.BOOT_OFF_TM;

            status = FUNC.FUNC_WAIT.BOOT_ON(uid);
            return FUNC.FUNC_DATA.IsBootOn(status) ? STATUS.SET_RTC_AND_FACTORY_OK : STATUS.BOOT_ON_TM;
        }



        public static STATUS FACTORY_GO(this CONNECT xConnect)
        {
            G H = xConnect.H;
            UID uid = new UID(H, xConnect.MAC, xConnect.Ip, xConnect.Port);

            // 裝置開始設定!!!
            FUNC.FUNC_OUTPUT.STATUS(H, new FILL_STATUS(uid, STATUS.SETTING));

            // 發送網址開始設定!!!
            URL_RESULT result = FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FACTORY_DEFAULT);
            STATUS status = FUNC.FUNC_URL.CK_URL(result, STATUS.SET_FACTORY_DEFAULT_NG);
            if (status != STATUS.NULL) return status;

            // 重開機等待-關
            status = FUNC.FUNC_WAIT.BOOT_OFF(uid);
            if (!FUNC.FUNC_DATA.IsBootOff(status)) return STATUS.BOOT_OFF_TM;

            // 重開機等待-開
            status = FUNC.FUNC_WAIT.BOOT_ON(uid);
            return FUNC.FUNC_DATA.IsBootOn(status) ? STATUS.FACTORY_DEFAULT_OK : STATUS.BOOT_ON_TM;
        }
    }
}
