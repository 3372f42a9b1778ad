namespace IP_Utility.Parameter
{
    // 韌體更新的回傳碼 (同 Code 的數值)
    enum CReturn
    {
        UPGRADING = 4,
        TCP_FAIL = 5,
        AUTH_FAIL = 6,
        CONN_TIMEOUT = 13,
        OK = 20,
        REBOOTING = 22,
        FTP_FAIL = 23,
        FILE_NOT_FOUND = 25,
        NOT_SUPPORT = 26,
        DEVICE_UPG_FAIL = 30,
        FILE_MODEL_DIFF = 36,
        DOWNLOAD_CENTER_ERR = 39,
        DOWNLOAD_CENTER_GET_NEW_FW = 40,
        DOWNLOAD_CENTER_DOWNLOAD_FAIL = 41
    }

    class CEnum
    {
        // 啟用設備的狀態碼
        public enum Status
        {
            Process = 3,
            NetworkFail = 5,
            ActiveSuccess = 20,
            DangerousActiveFail = 21,
            NotSupportActive = 26
        }
    }

    class CIspfw
    {
        // FirmwareUpdate 的更新模式: 0 = FW Image, 1 = ISP Image
        public enum EMode
        {
            AllISP = 1
        }
    }

    // 系統記錄/黑盒子的狀態碼
    static class StatusReport
    {
        public const int NotSupport = 26;
        public const int GetBB = 35;
    }
}
