/*
 * Sends a date configuration, then a daylight-saving configuration, to the connected device as
 * comma-separated URL commands built from the request. Each command is logged before sending. The
 * second send happens only if CK_URL reports SUCCESS for the first. The first failing status is
 * returned; otherwise the result is DAY_NIGHT_SAVING_SUCCESS.
 */
using System;
using EVVADEX.FUNC;

namespace EVVADEX.FLOW
{
    public static class FLOW_DAY_NIGHT_SAVING_SETTING
    {
        public static STATUS DAY_NIGHT_SAVING_GO(this DATE_DAYLIGHT_SAVING_REQ REQ)
        {
            var H = REQ.XCONNECT.H;
            var DATE_CONFIG = REQ.DATE_CONFIG.GET_CMD();
            FUNC_OUTPUT.CONSOLE(H, String.Format("DATE_CONFIG={0}", DATE_CONFIG));
            var RESULT = REQ.XCONNECT.SEND_URL(URL_CMD.DATE_CONFIG, DATE_CONFIG);
            STATUS STATUS = RESULT.CK_URL(STATUS.SET_DATE_CONFIG_NG);
            // Stopping here means daylight-saving settings are never sent after a failed date
            // setting.
            if (STATUS != STATUS.SUCCESS) return STATUS;

            var DAYLIGHT_SAVING_CONFIG = REQ.DAYLIGHT_SAVING_CONFIG.GET_CMD();
            FUNC_OUTPUT.CONSOLE(H, String.Format("DAYLIGHT_SAVING_CONFIG={0}", DAYLIGHT_SAVING_CONFIG));
            RESULT = REQ.XCONNECT.SEND_URL(URL_CMD.DAYLIGHT_SAVING_CONFIG, DAYLIGHT_SAVING_CONFIG);
            STATUS = RESULT.CK_URL(STATUS.SET_DAYLIGHT_SAVING_CONFIG_NG);
            // Success is remapped to DAY_NIGHT_SAVING_SUCCESS, while failure statuses pass through
            // unchanged.
            return (STATUS != STATUS.SUCCESS)
                ? STATUS
                : STATUS.DAY_NIGHT_SAVING_SUCCESS;
        }

        private static string GET_CMD(this DATE_CONFIG req)
        {
            return String.Format("{0},{1},{2},{3}"
                , req.TYPE
                , req.CMD1
                , req.CMD2
                , req.ZONE);
        }

        private static string GET_CMD(this DAYLIGHT_SAVING_CONFIG req)
        {
            var START = String.Format("{0},{1},{2},{3}"
                , req.START.TYPE
                , req.START.MON
                , req.START.WEEK
                , req.START.TIME);
            // DAY is appended only for TYPE 1 with a nonzero DAY, so TYPE 1, MON 3, WEEK 2, TIME
            // 2, DAY 5 gives "1,3,2,2,5", and DAY 0 gives "1,3,2,2".
            if (req.START.TYPE == 1 && req.START.DAY != 0)
                START = String.Format("{0},{1}", START, req.START.DAY);

            var END = String.Format("{0},{1},{2},{3}"
                , req.END.TYPE
                , req.END.MON
                , req.END.WEEK
                , req.END.TIME);

            if (req.END.TYPE == 1 && req.END.DAY != 0)
                END = String.Format("{0},{1}", END, req.END.DAY);

            // ONOFF is written as its integer value, ahead of the start and end parts.
            return String.Format("{0},{1},{2}", (int)req.ONOFF, START, END);
        }
    }
}
