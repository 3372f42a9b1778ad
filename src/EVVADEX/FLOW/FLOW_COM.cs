/*
 * Tests a device serial port by echo. The flow reads SYSTEM_INFO for the port count, selects the
 * requested port, and registers a control-message filter on SEND_TEXT. It then sends the text as
 * hex, waits one second, and checks whether H.COM_STATUS holds an entry for the device IP. Each
 * failing URL step returns its own NG status.
 */
using System;
using EVVADEX.FUNC;

namespace EVVADEX.FLOW
{
    public static class FLOW_COM
    {
        public static STATUS COM_TEST
            (this COM_REQ REQ)
        {
            CONNECT xConnect = REQ.XCONNECT;

            G H = xConnect.H;
            var RESULT = xConnect.SEND_URL(URL_CMD.SYSTEM_INFO);
            STATUS STATUS = RESULT.CK_URL(STATUS.CHECK_SOURCE_NOT_FOUND);
            if (STATUS != STATUS.SUCCESS)
                return STATUS;

            int COMPORT_NUM_MAX;
            // If SERIAL_PORT does not parse, COMPORT_NUM_MAX is left at 0, so any requested port
            // above 0 returns SERIAL_PORT_MAX_NG.
            int.TryParse(RESULT.SYSTEM_INFO().SERIAL_PORT, out COMPORT_NUM_MAX);

            FUNC_OUTPUT.CONSOLE(H, String.Format("{0} =>comport_max ={1} , go_serial_port_num ={2}"
                , xConnect.Ip, COMPORT_NUM_MAX, REQ.SERIAL_PORT));

            if (REQ.SERIAL_PORT > COMPORT_NUM_MAX)
                return STATUS.SERIAL_PORT_MAX_NG;


            // The port selection command is sent only when the device reports two or more ports.
            if (COMPORT_NUM_MAX >=2)
            {
                RESULT = xConnect.SEND_URL(URL_CMD.SERIAL_PORT, REQ.SERIAL_PORT);
                STATUS = RESULT.CK_URL(STATUS.SET_SERIAL_PORT_NG);
                if (STATUS != STATUS.SUCCESS)
                    return STATUS;
            }


            var GET_CTRL_MSG = new SET_ASYNC_URL
            {
                CMD = "SERIAL,1",
                FILTER = REQ.SEND_TEXT
            };
            RESULT = xConnect.SEND_URL(URL_CMD.GET_CTRL_MSG, GET_CTRL_MSG);
            STATUS = RESULT.CK_URL(STATUS.SET_GET_CTRL_MSG_NG);
            if (STATUS != STATUS.SUCCESS)
                return STATUS;

            // Clearing this IP's entry before sending means only an entry recorded after this send
            // can count as an echo.
            H.COM_STATUS.CD_KILL(xConnect.Ip);
            var HEXSTRING = FUNC_DATA.S2H(REQ.SEND_TEXT);
            FUNC_OUTPUT.CONSOLE(H, String.Format("{0} orignal=> {1}  hexstring=> {2}", xConnect.Ip, REQ.SEND_TEXT, HEXSTRING));
            RESULT = xConnect.SEND_URL(URL_CMD.SERIAL_HEX, HEXSTRING);
            STATUS = RESULT.CK_URL(STATUS.SET_SERIAL_HEX_NG);
            if (STATUS != STATUS.SUCCESS)
                return STATUS;

            // This one-second delay is the whole window in which the echo must arrive.
            FUNC_WAIT.DELAY(1000).Wait();

            return (H.COM_STATUS.CD_FIND(xConnect.Ip))
                ? STATUS.COM_ECHO_OK
                : STATUS.COM_ECHO_NG;
        }
    }
}
