/*
 * Finds devices either by probing again every entry already in UID_MDEVICE or by probing each
 * address in an IP range. Both scans run in a background task with Parallel.ForEach and return at
 * once, so results arrive only through the callback, plus a console line per address for range
 * scans. Each probe, MDEVICE_GO, fetches system info, system log and multicast IP, stores a UID
 * under the device's MAC in UID_MDEVICE and UID_SCAN, and then invokes the callback. Because
 * probes run in parallel, the callback can be called from several worker threads at the same time.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Threading.Tasks;

using EVVADEX.FORM;

namespace EVVADEX.FLOW
{
    public static class FLOW_MDEVICE_SCAN
    {
        /* CALLBACK */
        public delegate void CALLBACK_MDEVICE(IntPtr userparam, MDEVICE_INFO Data);

        /* CLR FUNC */
        public static void SET_MDEVICE_CALLBACK(this G H, IntPtr userparam, CALLBACK_MDEVICE callback)
        {
            if (callback == null) throw new ArgumentNullException("callback");
            H.MDEVICE_CALLBACK_USER_PARAM = userparam;
            H.MDEVICE = callback;
        }

        /* FUNC */
        public static void MDEVICE_CLEAR(this G H)
        {
            // After this, MDEVICE_SCAN on G does nothing until MDEVICE_GO stores devices again.
            H.UID_MDEVICE.Clear();
        }

        public static void MDEVICE_SCAN(this G H)
        {
            // An empty list returns before any task is started.
            if (H.UID_MDEVICE.Count == 0) return;

            // The task is not returned, so callers cannot wait on the scan or observe its
            // exceptions.
            Task.Factory.StartNew(() => Parallel.ForEach(H.UID_MDEVICE.Values, (connect) =>
            {
                CONNECT CN = (CONNECT)connect;
                MDEVICE_GO(CN);
            }));
        }

        public static void MDEVICE_SCAN(this IP_ZONE ipZone)
        {
            Task.Factory.StartNew(() =>
            {
                IEnumerable<IPAddress> ips = FUNC.FUNC_NET.IPS_ZONE(ipZone.StartIp, ipZone.EndIp, -1);
                Parallel.ForEach(ips, (ip) =>
                {
                    G H = ipZone.H;

                    CONNECT CN = new CONNECT(H, ip.ToString(), ipZone.Port);
                    STATUS status = MDEVICE_GO(CN);

                    // Every address is logged with its status, failures included, since a failed
                    // probe raises no callback.
                    FUNC.FUNC_OUTPUT.CONSOLE(H, string.Format("{0} status: {1}", ip, status));
                });
            });
        }

        public static STATUS MDEVICE_GO(this CONNECT xConnect)
        {
            G h = xConnect.H;

            // SYSTEM_INFO 網址擷取!!!
            URL_RESULT result = FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.SYSTEM_INFO);

            STATUS status = FUNC.FUNC_URL.CK_URL(result, STATUS.GET_SYSTEM_INFO_NG);
            if (status != STATUS.NULL) return status;

            SYSTEM_INFO SINFO = FUNC.FUNC_DATA.SYSTEM_INFO(result);

            // SYSTEM_LOG 網址擷取!!!
            result = FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.SYSTEM_LOG);

            status = FUNC.FUNC_URL.CK_URL(result, STATUS.GET_SYSTEM_LOG_NG);
            if (status != STATUS.NULL) return status;

            SYSTEM_LOG SLOG = FUNC.FUNC_DATA.SYSTEM_LOG(result);

            // V2_MULTICAST_IP 網址擷取!!!
            result = FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.V2_MULTICAST_IP);

            status = FUNC.FUNC_URL.CK_URL(result, STATUS.GET_V2_MULTICAST_IP_NG);
            if (status != STATUS.NULL) return status;

            string V2_MULTICAST_IP = FUNC.FUNC_DATA.GET_VALUE(result);

            MDEVICE_INFO MDEVICE = new MDEVICE_INFO()
            {
                SYSTEM_INFO = SINFO,
                SYSTEM_LOG = SLOG,
                MULTICAST_IP = V2_MULTICAST_IP
            };

            // MAC, firmware version and production ID come from the device's own system info, not
            // from the connection, so the stored key is the MAC the device reports.
            UID uid = new UID(h, SINFO.MAC_ADDRESS, xConnect.Ip, xConnect.Port, SINFO.FIRMWARE_VERSION, SINFO.PRODUCTION_ID);

            // The same UID is stored in both dictionaries under its MAC, which makes the device
            // available to later MDEVICE_SCAN calls on G.
            FUNC.FUNC_DATA.CD_STORE(h.UID_MDEVICE, uid.MAC, uid);
            FUNC.FUNC_DATA.CD_STORE(h.UID_SCAN, uid.MAC, uid);

            // The callback fires only after both stores, and only when all three requests
            // succeeded.
            if (h.MDEVICE != null)
                h.MDEVICE(h.MDEVICE_CALLBACK_USER_PARAM, MDEVICE);

            return STATUS.MDEVICE_SCAN_OK;
        }
    }
}
