/*
 * Sets a device's MAC with a URL command and, on request, checks the result after the device
 * reboots. Both overloads run the same order: send the command, wait for the device to go down,
 * stop if REQ.CK is false, wait for it to come back, find it again by MAC, then compare a product
 * number with REQ.SN. Each failed step returns its own status at once.
 */
namespace EVVADEX.FLOW
{
    public static class FLOW_SETMAC
    {
        public static STATUS SETMAC(this SETMAC_REQ REQ)
        {
            CONNECT CN = REQ.XCONNECT;
            G H = CN.H;
            UID uid = new UID(H, CN.MAC, CN.Ip, CN.Port);

            // 發送設定 MAC 網址開始設定!!!
            URL_RESULT result = FUNC.FUNC_URL.SEND_URL(CN, URL_CMD.MACDEV, REQ);
            STATUS status = FUNC.FUNC_URL.CK_URL(result, STATUS.MACDEV_NG);
            // A status other than NULL from CK_URL ends the flow and is returned unchanged.
            if (status != STATUS.NULL) return status;

            // 重開機等待-關
            status = FUNC.FUNC_WAIT.BOOT_OFF(uid);
            if (!FUNC.FUNC_DATA.IsBootOff(status)) return STATUS.BOOT_OFF_TM;

            // Without the check flag, success is reported once the device goes down; nothing
            // confirms it came back.
            if (REQ.CK == false) return STATUS.SETMAC_OK;

            // 重開機等待-開
            status = FUNC.FUNC_WAIT.BOOT_ON(uid);
            if (!FUNC.FUNC_DATA.IsBootOn(status)) return STATUS.BOOT_ON_TM;

            // The device is found again by MAC in H.UID_SCAN, and CN takes that record's IP and
            // port, so the SYSTEM_INFO query goes to the address found after reboot.
            uid = FUNC.FUNC_DATA.CD_GET(H.UID_SCAN, uid.MAC);
            CN.Ip   = uid.IP;
            CN.Port = uid.PORT;

            // 裝置開始確認!!!
            FUNC.FUNC_OUTPUT.STATUS(H, new FILL_STATUS(uid, STATUS.CHECKING));

            // <SYSTEM INFO> 確認
            result = FUNC.FUNC_URL.SEND_URL(CN, URL_CMD.SYSTEM_INFO);
            status = FUNC.FUNC_URL.CK_URL(result, STATUS.CHECK_SOURCE_NOT_FOUND);
            if (status != STATUS.NULL) return status;

            string productNumber = FUNC.FUNC_DATA.SYSTEM_INFO(result).PRODUCTION_ID;
            // An empty production ID counts as a missing source, not a mismatch.
            if (productNumber == string.Empty) return STATUS.CHECK_SOURCE_NOT_FOUND;

            return (productNumber == REQ.SN) ? STATUS.CHECK_SETMAC_OK : STATUS.CHECK_SETMAC_NG;
        }

        public static STATUS SETMAC(this SETMAC_ENR_REQ REQ)
        {
            CONNECT CN = REQ.XCONNECT;
            G H = CN.H;
            UID uid = new UID(H, CN.MAC, CN.Ip, CN.Port);

            // 發送設定 MAC 網址開始設定!!!
            URL_RESULT result = FUNC.FUNC_URL.SEND_URL(CN, URL_CMD.MACDEV_ENR, REQ);
            STATUS status = FUNC.FUNC_URL.CK_URL(result, STATUS.MACDEV_NG);
            if (status != STATUS.NULL) return status;

            // 重開機等待-關
            status = FUNC.FUNC_WAIT.BOOT_OFF(uid);
            if (!FUNC.FUNC_DATA.IsBootOff(status)) return STATUS.BOOT_OFF_TM;

            if (REQ.CK == false) return STATUS.SETMAC_OK;

            // 重開機等待-開
            status = FUNC.FUNC_WAIT.BOOT_ON(uid);
            if (!FUNC.FUNC_DATA.IsBootOn(status)) return STATUS.BOOT_ON_TM;

            // CN is not updated here, because the serial is read from the scan record rather than
            // queried from the device.
            uid = FUNC.FUNC_DATA.CD_GET(H.UID_SCAN, uid.MAC);

            // 裝置開始確認!!!
            FUNC.FUNC_OUTPUT.STATUS(H, new FILL_STATUS(uid, STATUS.CHECKING));

            // <SN> 確認
            string productNumber = uid.SN;
            if (productNumber == string.Empty) return STATUS.CHECK_SOURCE_NOT_FOUND;

            return (productNumber == REQ.SN) ? STATUS.CHECK_SETMAC_OK : STATUS.CHECK_SETMAC_NG;
        }
    }
}
