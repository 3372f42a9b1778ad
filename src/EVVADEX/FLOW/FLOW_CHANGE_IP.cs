/*
 * Changes device IP settings in parallel and reports one status per device through
 * FUNC_OUTPUT.STATUS. CHANGE_IP_RANGE sends a change request for each IPChgReq and then waits for
 * the device to go off and come back. Only for WanType 2 does it check the rescanned IP against
 * the requested one. CHANGE_IP_WITH_DHCP_RANGE reads a device's WAN settings through URL commands
 * and switches it to WAN type 1 with a reboot if it is not already there. It then writes the
 * captured settings back under WAN type 2, reboots again and checks that the WAN IP matches. Every
 * step stops at its first failing status, and that status becomes the reported result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EVVADEX.FUNC;

namespace EVVADEX.FLOW
{
    public static class FLOW_CHANGE_IP
    {
        public static void CHANGE_IP_RANGE
            (this IEnumerable<IPChgReq> REQs)
        {
            // Each request runs as a separate parallel task, so FUNC_OUTPUT.STATUS can be called
            // concurrently. The reported status is whatever CHANGE_IP_GO returns, including the
            // timeout codes.
            Parallel.ForEach(REQs, (REQ) =>
                {
                    var H = REQ.H;
                    // The output row is labelled with the requested WanIP rather than the address
                    // the device had before the change.
                    var CD = new UID(H, REQ.MAC, REQ.WanIP);
                    var STATUS = REQ.CHANGE_IP_GO();
                    FUNC_OUTPUT.STATUS(H, new FILL_STATUS(CD, STATUS));
                });
        }

        public static STATUS CHANGE_IP_GO
            (this IPChgReq REQ)
        {
            var H = REQ.H;
            // After the request is sent, the device is expected to restart. The flow waits for it
            // to go off, sleeps BOOT_ON_WAIT_TIME, and then waits for it to come back. It returns
            // BOOT_OFF_TM or BOOT_ON_TM if either wait does not reach its state.
            FUNC_SCAN.CHG_IP_SEND(REQ);
            var xUID = new UID(H, REQ.MAC, REQ.WanIP);
            STATUS STATUS = FUNC_WAIT.BOOT_OFF(xUID);
            if (!FUNC_DATA.IsBootOff(STATUS))
                return STATUS.BOOT_OFF_TM;
            FUNC_WAIT.NORMAL_WAIT(xUID, H.BOOT_ON_WAIT_TIME);
            STATUS = FUNC_WAIT.BOOT_ON(xUID);
            if (!FUNC_DATA.IsBootOn(STATUS))
                return STATUS.BOOT_ON_TM;
            // For any WanType other than 2, the flow ends as CHANGE_IP_OK without checking the new
            // address.
            if (REQ.WanType != 2)
                return STATUS.CHANGE_IP_OK;
            var GO_IP = FUNC_DATA.CD_GET(H.UID_SCAN, REQ.MAC).IP;
            STATUS =
                GO_IP == REQ.WanIP
                ? STATUS.CHANGE_IP_SUCCESS
                : STATUS.CHANGE_IP_FAULT;
            return STATUS;
        }

        public static void CHANGE_IP_WITH_DHCP_RANGE
            (IEnumerable<CONNECT> xConnects)
        {
            Parallel.ForEach(xConnects, (xConnect) =>
                {
                    var H = xConnect.H;
                    var CD = new UID(H, xConnect.MAC, xConnect.Ip);
                    var STATUS = xConnect.CHANGE_IP_WITH_DHCP();
                    FUNC_OUTPUT.STATUS(H, new FILL_STATUS(CD, STATUS));
                });
        }

        public static STATUS CHANGE_IP_WITH_DHCP
            (this CONNECT xConnect)
        {
            var H = xConnect.H;
            var xUID = new UID(H,xConnect.MAC, xConnect.Ip);
            // This first V2_WAN_STATUS read is kept as START_V2_WAN_STATUS. Its IP, netmask,
            // gateway and DNS values are written back later, and its WAN_IP is the reference for
            // the final check.
            var RESULT = xConnect.SEND_URL(URL_CMD.V2_WAN_STATUS);
            STATUS STATUS = RESULT.CK_URL(STATUS.V2_WAN_STATUS_NG);
            if (STATUS != STATUS.SUCCESS) return STATUS;
            var START_V2_WAN_STATUS = RESULT.V2_WAN_STATUS();

            FUNC_OUTPUT.STATUS(H, new FILL_STATUS(xUID, STATUS.SETTING));
            // When the WAN type is not 1, the device is set to 1, saved and rebooted, then found
            // again by MAC because its IP may change. xConnect.Ip is updated so later SEND_URL
            // calls reach the new address, and START_V2_WAN_STATUS is read again from that state.
            if (START_V2_WAN_STATUS.WAN_TYPE != 1)
            {
                RESULT = xConnect.SEND_URL(URL_CMD.WAN_TYPE, 1);
                STATUS = RESULT.CK_URL(STATUS.SET_WAN_TYPE_NG);
                if (STATUS != STATUS.SUCCESS) return STATUS;
                RESULT = xConnect.SEND_URL(URL_CMD.SAVE_REBOOT);
                STATUS = RESULT.CK_URL(STATUS.SET_SAVE_REBOOT_NG);
                if (STATUS != STATUS.SUCCESS) return STATUS;
                STATUS = FUNC_WAIT.BOOT_OFF(xUID);
                if (!FUNC_DATA.IsBootOff(STATUS))
                    return STATUS.BOOT_OFF_TM;
                FUNC_WAIT.NORMAL_WAIT(xUID, H.BOOT_ON_WAIT_TIME);
                STATUS = FUNC_WAIT.BOOT_ON(xUID);
                if (!FUNC_DATA.IsBootOn(STATUS))
                    return STATUS.BOOT_ON_TM;
                xUID = FUNC_DATA.CD_GET(H.UID_SCAN, xUID.MAC);
                xConnect.Ip = xUID.IP;
                FUNC_OUTPUT.STATUS(H, new FILL_STATUS(xUID, STATUS.CHECKING));
                
                RESULT = xConnect.SEND_URL(URL_CMD.V2_WAN_STATUS);
                STATUS = RESULT.CK_URL(STATUS.V2_WAN_STATUS_NG);
                if (STATUS != STATUS.SUCCESS) return STATUS;
                START_V2_WAN_STATUS = RESULT.V2_WAN_STATUS();
            }
            // After switching to WAN type 2, each captured value is written separately with its
            // own NG status, so the returned code names the first setting that failed.
            RESULT = xConnect.SEND_URL(URL_CMD.WAN_TYPE, 2);
            STATUS = RESULT.CK_URL(STATUS.SET_WAN_TYPE_NG);
            if (STATUS != STATUS.SUCCESS) return STATUS;
            RESULT = xConnect.SEND_URL(URL_CMD.WAN_IP, START_V2_WAN_STATUS.WAN_IP);
            STATUS = RESULT.CK_URL(STATUS.SET_WAN_IP_NG);
            if (STATUS != STATUS.SUCCESS) return STATUS;
            RESULT = xConnect.SEND_URL(URL_CMD.WAN_NETMASK, START_V2_WAN_STATUS.WAN_NETMASK);
            STATUS = RESULT.CK_URL(STATUS.SET_WAN_NETMASK_NG);
            if (STATUS != STATUS.SUCCESS) return STATUS;
            RESULT = xConnect.SEND_URL(URL_CMD.WAN_GATEWAY, START_V2_WAN_STATUS.WAN_GATEWAY);
            STATUS = RESULT.CK_URL(STATUS.SET_WAN_GATEWAY_NG);
            if (STATUS != STATUS.SUCCESS) return STATUS;
            RESULT = xConnect.SEND_URL(URL_CMD.DNS_PRIMARY, START_V2_WAN_STATUS.DNS_PRIMARY);
            STATUS = RESULT.CK_URL(STATUS.SET_DNS_PRIMARY_NG);
            if (STATUS != STATUS.SUCCESS) return STATUS;
            RESULT = xConnect.SEND_URL(URL_CMD.DNS_SECONDARY, START_V2_WAN_STATUS.DNS_SECONDARY);
            STATUS = RESULT.CK_URL(STATUS.SET_DNS_SECONDARY_NG);
            if (STATUS != STATUS.SUCCESS) return STATUS;

            // A second save and reboot applies the settings. It uses the same off, wait and on
            // sequence, then finds the device by MAC again and updates xConnect.Ip.
            RESULT = xConnect.SEND_URL(URL_CMD.SAVE_REBOOT);
            STATUS = RESULT.CK_URL(STATUS.SET_SAVE_REBOOT_NG);
            if (STATUS != STATUS.SUCCESS) return STATUS;
            STATUS = FUNC_WAIT.BOOT_OFF(xUID);
            if (!FUNC_DATA.IsBootOff(STATUS))
                return STATUS.BOOT_OFF_TM;
            FUNC_WAIT.NORMAL_WAIT(xUID, H.BOOT_ON_WAIT_TIME);
            STATUS = FUNC_WAIT.BOOT_ON(xUID);
            if (!FUNC_DATA.IsBootOn(STATUS))
                return STATUS.BOOT_ON_TM;
            xUID = FUNC_DATA.CD_GET(H.UID_SCAN, xUID.MAC);
            xConnect.Ip = xUID.IP;
            FUNC_OUTPUT.STATUS(H, new FILL_STATUS(xUID, STATUS.CHECKING));

            RESULT = xConnect.SEND_URL(URL_CMD.V2_WAN_STATUS);
            STATUS = RESULT.CK_URL(STATUS.V2_WAN_STATUS_NG);
            if (STATUS != STATUS.SUCCESS) return STATUS;
            var GO_V2_WAN_STATUS = RESULT.V2_WAN_STATUS();
            // Success means the WAN IP read after the reboot equals the WAN_IP captured before the
            // changes.
            return (GO_V2_WAN_STATUS.WAN_IP == START_V2_WAN_STATUS.WAN_IP)
                ? STATUS.CHANGE_IP_WITH_DHCP_SUCCESS
                : STATUS.CHANGE_IP_WITH_DHCP_FAULT;
        }
    }
}
