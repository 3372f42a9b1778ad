/*
 * Reads a device's camera name, system info, audio flag and port settings through four URL
 * requests, or five when the port reply gives RTSP port 0. It formats each value as "KEY=value"
 * text in an ADVANCE_INFO and passes that to the callback stored on the shared G object.
 * SET_ADVANCE_INFO_CALLBACK must be called first for results to reach the caller; without it the
 * scan still runs and returns ADVANCE_INFO_SCAN_OK, but the data is dropped. Each reply is checked
 * by CK_URL, and the first status other than NULL ends the run with that status and no callback.
 */
using System;
using System.Linq;

namespace EVVADEX.FLOW
{
    public static class FLOW_ADVANCE_INFO_SCAN
    {
        /* CALLBACK */
        public delegate void CALLBACK_ADVANCE_INFO(IntPtr userparam, ADVANCE_INFO Data);

        /* CLR FUNC */
        public static void SET_ADVANCE_INFO_CALLBACK(this G h, IntPtr userparam, CALLBACK_ADVANCE_INFO callback)
        {
            // Null is refused here, yet the call site still checks for null because the field
            // stays unset until this runs.
            if (callback == null) throw new ArgumentNullException("callback");
            // The user parameter is kept next to the delegate and handed back unchanged on every
            // callback.
            h.ADVANCE_INFO_CALLBACK_USER_PARAM = userparam;
            h.ADVANCE_INFO = callback;
        }

        /* FUNC */
        public static STATUS ADVANCE_INFO_GO(this CONNECT xConnect)
        {
            G h = xConnect.H;

            // VIDEO_CAMERA_NAME 網址擷取!!!
            URL_RESULT result = FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.VIDEO_CAMERA_NAME);

            STATUS status = FUNC.FUNC_URL.CK_URL(result, STATUS.GET_VIDEO_CAMERA_NAME_NG);
            if (status != STATUS.NULL) return status;

            string VIDEO_CAMERA_NAME = FUNC.FUNC_DATA.GET_VALUE(result);

            // SYSTEM_INFO 網址擷取!!!
            result = FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.SYSTEM_INFO);

            status = FUNC.FUNC_URL.CK_URL(result, STATUS.GET_SYSTEM_INFO_NG);
            if (status != STATUS.NULL) return status;

            SYSTEM_INFO SINFO = FUNC.FUNC_DATA.SYSTEM_INFO(result);

            // V2_AUDIO_ENABLED 網址擷取!!!
            result = FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.V2_AUDIO_ENABLED);

            status = FUNC.FUNC_URL.CK_URL(result, STATUS.GET_V2_AUDIO_ENABLED_NG);
            if (status != STATUS.NULL) return status;

            string V2_AUDIO_ENABLED = FUNC.FUNC_DATA.GET_VALUE(result);

            // PORT 網址擷取!!!
            result = FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PORT);

            status = FUNC.FUNC_URL.CK_URL(result, STATUS.GET_PORT_NG);
            if (status != STATUS.NULL) return status;

            PORT_INFO PINFO = FUNC.FUNC_DATA.PORT_INFO(result);
            // A zero RTSP port in the port reply sends a separate V2_PORT_RTSP request to fill it
            // in.
            if (PINFO.V2_PORT_RTSP == 0)
            {
                result = FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.V2_PORT_RTSP);

                status = FUNC.FUNC_URL.CK_URL(result, STATUS.GET_V2_PORT_RTSP_NG);
                if (status != STATUS.NULL) return status;

                // If the reply text is not a number, TryParse leaves the port at 0, so the output
                // reads "V2_PORT_RTSP=0".
                int.TryParse(FUNC.FUNC_DATA.GET_STATUS(result), out PINFO.V2_PORT_RTSP);
            }

            // The current values are ';'-separated lists and only the first entry is kept, e.g.
            // "A;B" gives "A". Split always returns at least one element, so ElementAt(0) has an
            // entry to return.
            string VIDEO_RESOLUTION = SINFO.VIDEO_RESOLUTION_CURRENT.Split(';').ElementAt(0);
            string VIDEO_ENCODER = SINFO.ENCODER_CURRENT.Split(';').ElementAt(0);
            // The FPS entry also loses a "MODE1," or "MODE2," prefix, e.g. "MODE1,30" becomes
            // "30".
            string VIDEO_FPS = SINFO.VIDEO_FPS_CURRENT.Split(';').ElementAt(0).Replace("MODE1,", string.Empty).Replace("MODE2,", string.Empty);

            ADVANCE_INFO ADVANCE_INFO = new ADVANCE_INFO()
            {
                CAMERA_NAME = VIDEO_CAMERA_NAME,
                VIDEO_RESOLUTION = string.Format("VIDEO_RESOLUTION={0}", VIDEO_RESOLUTION),
                VIDEO_ENCODER = string.Format("VIDEO_ENCODER={0}", VIDEO_ENCODER),
                VIDEO_FPS = string.Format("VIDEO_FPS={0}", VIDEO_FPS),
                AUDIO_ENABLE = string.Format("V2_AUDIO_ENABLED={0}", V2_AUDIO_ENABLED),
                PORT_VIDEO = string.Format("PORT_VIDEO={0}", PINFO.PORT_VIDEO),
                PORT_CONTROL = string.Format("PORT_CONTROL={0}", PINFO.PORT_CONTROL),
                PORT_RTSP = string.Format("V2_PORT_RTSP={0}", PINFO.V2_PORT_RTSP),
                PORT_HTTP = string.Format("PORT_HTTP={0}", PINFO.PORT_HTTP)
            };

            // The callback runs on the calling thread before the success status is returned.
            if (h.ADVANCE_INFO != null)
                h.ADVANCE_INFO(h.ADVANCE_INFO_CALLBACK_USER_PARAM, ADVANCE_INFO);

            return STATUS.ADVANCE_INFO_SCAN_OK;
        }
    }
}
