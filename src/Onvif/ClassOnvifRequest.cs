/*
 * Sends ONVIF device-management SOAP requests over HTTP and turns the replies into small result
 * objects. Each public operation creates its result object and builds a POST request through
 * DeviceClient with that operation's SOAPAction. It takes the request body from OnvifXmlLibrary
 * and sends it through DeviceClientRequest, which returns either the response text or a string
 * that starts with "ERROR||". Read operations deserialize the text into OnvifXmlLibrary.Envelope
 * and copy fields out, while write operations only check for the error prefix. Send and parse
 * errors are caught inside each operation and reported through IsException and Msg on the returned
 * object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace IP_Utility.Onvif
{
    /// <summary>
    /// Values meant for the factoryDefaultType argument of SetSystemFactoryDefault. They are plain
    /// static fields rather than constants, so an assignment anywhere changes them for every later
    /// caller.
    /// </summary>
    public static class FactoryDefaultType
    {
        public static string Soft = "Soft";
        public static string Hard = "Hard";
    }

    /// <summary>
    /// Result of GetScopes. Scopes starts as an empty list and gets one string per scope item in
    /// reply order, so a failed call returns an empty list, never null.
    /// </summary>
    public class ScopeInfo : OnvifDataBasic
    {
        public List<string> Scopes = new List<string>();
    }

    public class DeviceInformation : OnvifDataBasic
    {
        public string Manufacturer
        {
            get;
            set;
        }
        public string Model
        {
            get;
            set;
        }
        public string FirmwareVersion
        {
            get;
            set;
        }
        public string SerialNumber
        {
            get;
            set;
        }
        public string HardwareId
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Serves as the parsed reply of GetSystemDateAndTime and as the input to SetSystemDateAndTime.
    /// The reboot, factory-default and set-time calls also return it, but with only the
    /// OnvifDataBasic status fields filled.
    /// </summary>
    public class SystemDateAndTime : OnvifDataBasic
    {
        public string DateTimeType
        {
            get;
            set;
        }
        /// <summary>
        /// Stays false unless a GetSystemDateAndTime reply is parsed successfully.
        /// </summary>
        public bool DaylightSavings = false;
        public string TimeZone
        {
            get;
            set;
        }
        public DateTime UTCDateTime
        {
            get;
            set;
        }
        public DateTime LocalDateTime
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Carries the IPv4 settings of one interface. GetNetworkInterfaces fills the token, DHCP flag,
    /// address and mask, and SetNetworkInterfaces fills only RebootNeeded. The two set calls read
    /// their input from an instance passed in.
    /// </summary>
    public class NetworkInterfaces : OnvifDataBasic
    {
        public string InterfaceToken
        {
            get;
            set;
        }

        public string Address
        {
            get;
            set;
        }
        /// <summary>
        /// Holds the mask text that OnvifXmlLibrary.PrefixLengthToSubmask produces from the prefix
        /// length, not the prefix length itself.
        /// </summary>
        public string Submask
        {
            get;
            set;
        }
        public bool DHCP
        {
            get;
            set;
        }

        public bool RebootNeeded
        {
            get;
            set;
        }
        public string Defaultgateway
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Status fields shared by every result type. No method here changes Status, so callers must
    /// test IsException to detect failure. Msg is set only to "NotAuthorized" and otherwise stays
    /// null.
    /// </summary>
    public class OnvifDataBasic
    {
        public string Status = "SUCCESS";
        public bool IsException = false;
        public string Msg
        {
            get;
            set;
        }
    }

    public class OnvifDeviceClient
    {
        public static string Targeturl(string ip, string port)
        {
            return string.Format("http://{0}:{1}/onvif/device_service", ip, port);
        }

        //设置默认网关
        public static NetworkInterfaces SetNetworkDefaultGateway(string targeturl, NetworkInterfaces interfaces, DateTime devicetime)
        {
            // Nothing is read from a successful reply here. Any text without the error prefix
            // counts as success, including the empty string DeviceClientRequest returns for a
            // non-OK success status.
            NetworkInterfaces networkInterfaces = new NetworkInterfaces();

            HttpWebRequest deviceClient = DeviceClient(targeturl, "http://www.onvif.org/ver10/device/wsdl/SetNetworkDefaultGateway");
            string response = DeviceClientRequest(deviceClient, OnvifXmlLibrary.SetNetworkDefaultGatewayXML(interfaces, devicetime));
            if (!response.Contains("ERROR||"))
            {

            }
            else
            {
                // The error text is either the device's HTTP error body or an exception's text.
                // Both sides are lowercased, so any casing of NotAuthorized matches.
                if (response.ToLower().Contains("NotAuthorized".ToLower()))
                {
                    networkInterfaces.Msg = "NotAuthorized";
                }
                networkInterfaces.IsException = true;
            }
            return networkInterfaces;
        }

        //设置网络参数
        public static NetworkInterfaces SetNetworkInterfaces(string targeturl, NetworkInterfaces interfaces, DateTime devicetime)
        {
            NetworkInterfaces networkInterfaces = new NetworkInterfaces();
            HttpWebRequest deviceClient = DeviceClient(targeturl, "http://www.onvif.org/ver10/device/wsdl/SetNetworkInterfaces");
            string response = DeviceClientRequest(deviceClient, OnvifXmlLibrary.SetNetworkInterfacesXML(interfaces, devicetime));
            if (!response.Contains("ERROR||"))
            {
                // A new serializer is built for every call, and it is outside the try below.
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(OnvifXmlLibrary.Envelope));
                using (StringReader sr = new StringReader(response))
                {
                    try
                    {
                        OnvifXmlLibrary.Envelope envelope = (OnvifXmlLibrary.Envelope)serializer.Deserialize(sr);
                        // Only RebootNeeded is copied back. The caller learns from it whether the
                        // device needs a restart to apply the new settings.
                        networkInterfaces.RebootNeeded = envelope.Body.SetNetworkInterfacesResponse.RebootNeeded;
                    }
                    catch (Exception)
                    {
                        // An empty result string also fails to deserialize, so it lands here and
                        // is reported as an exception.
                        networkInterfaces.IsException = true;
                    }
                }
            }
            else
            {
                if (response.ToLower().Contains("NotAuthorized".ToLower()))
                {
                    networkInterfaces.Msg = "NotAuthorized";
                }
                networkInterfaces.IsException = true;
            }
            return networkInterfaces;
        }

        //取得网络参数
        public static NetworkInterfaces GetNetworkInterfaces(string targeturl, DateTime devicetime)
        {
            NetworkInterfaces networkInterfaces = new NetworkInterfaces();

            HttpWebRequest deviceClient = DeviceClient(targeturl, "http://www.onvif.org/ver10/device/wsdl/GetNetworkInterfaces");
            string response = DeviceClientRequest(deviceClient, OnvifXmlLibrary.GetNetworkInterfacesXML(devicetime));
            if (!response.Contains("ERROR||"))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(OnvifXmlLibrary.Envelope));
                using (StringReader sr = new StringReader(response))
                {
                    try
                    {
                        OnvifXmlLibrary.Envelope envelope = (OnvifXmlLibrary.Envelope)serializer.Deserialize(sr);
                        // Only the single NetworkInterfaces element and its IPv4.Config are read.
                        // If any element on this path is absent, the resulting null access is
                        // caught below and sets IsException.
                        OnvifXmlLibrary.NetworkInterfaces getNetworkInterfaces = envelope.Body.GetNetworkInterfacesResponse.NetworkInterfaces;
                        OnvifXmlLibrary.Config config = getNetworkInterfaces.IPv4.Config;
                        networkInterfaces.InterfaceToken = getNetworkInterfaces.Token;
                        networkInterfaces.DHCP = config.DHCP;
                        // The DHCP flag picks the source block: FromDHCP holds the leased address
                        // and Manual holds the static one. The unused block is not read.
                        if (networkInterfaces.DHCP)
                        {
                            networkInterfaces.Address = config.FromDHCP.Address;
                            networkInterfaces.Submask = OnvifXmlLibrary.PrefixLengthToSubmask(config.FromDHCP.PrefixLength).ToString();
                        }
                        else
                        {
                            networkInterfaces.Address = config.Manual.Address;
                            networkInterfaces.Submask = OnvifXmlLibrary.PrefixLengthToSubmask(config.Manual.PrefixLength).ToString();
                        }
                    }
                    catch (Exception)
                    {
                        networkInterfaces.IsException = true;
                    }
                }
            }
            else
            {
                if (response.ToLower().Contains("NotAuthorized".ToLower()))
                {
                    networkInterfaces.Msg = "NotAuthorized";
                }
                networkInterfaces.IsException = true;
            }
            return networkInterfaces;
        }

        //设备重启
        public static SystemDateAndTime SystemReboot(string targeturl, DateTime devicetime)
        {
            // The reply is never parsed; the SystemDateAndTime object only carries the status
            // fields.
            SystemDateAndTime systemDateAndTime = new SystemDateAndTime();

            HttpWebRequest deviceClient = DeviceClient(targeturl, "http://www.onvif.org/ver10/device/wsdl/SystemReboot");
            string response = DeviceClientRequest(deviceClient, OnvifXmlLibrary.SystemRebootXML(devicetime));
            if (!response.Contains("ERROR||"))
            {

            }
            else
            {
                if (response.ToLower().Contains("NotAuthorized".ToLower()))
                {
                    systemDateAndTime.Msg = "NotAuthorized";
                }
                systemDateAndTime.IsException = true;
            }
            return systemDateAndTime;
        }

        //恢复出厂
        //      入参格式:FactoryDefaultType：Soft:软恢复出厂;Hard:硬恢复出厂
        public static SystemDateAndTime SetSystemFactoryDefault(string targeturl, string factoryDefaultType, DateTime devicetime)
        {
            // The factoryDefaultType argument is passed to the XML builder unchecked, so callers
            // should use FactoryDefaultType.Soft or Hard.
            SystemDateAndTime systemDateAndTime = new SystemDateAndTime();
            HttpWebRequest deviceClient = DeviceClient(targeturl, "http://www.onvif.org/ver10/device/wsdl/SetSystemFactoryDefault");
            string response = DeviceClientRequest(deviceClient, OnvifXmlLibrary.SetSystemFactoryDefaultXML(factoryDefaultType, devicetime));
            if (!response.Contains("ERROR||"))
            {

            }
            else
            {
                if (response.ToLower().Contains("NotAuthorized".ToLower()))
                {
                    systemDateAndTime.Msg = "NotAuthorized";
                }
                systemDateAndTime.IsException = true;
            }
            return systemDateAndTime;
        }

        //取得名称
        public static ScopeInfo GetScopes(string targeturl, DateTime devicetime)
        {
            ScopeInfo scopeInfo = new ScopeInfo();
            HttpWebRequest deviceClient = DeviceClient(targeturl, "http://www.onvif.org/ver10/device/wsdl/GetScopes");
            string response = DeviceClientRequest(deviceClient, OnvifXmlLibrary.GetScopesXML(devicetime));
            if (!response.Contains("ERROR||"))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(OnvifXmlLibrary.Envelope));
                using (StringReader sr = new StringReader(response))
                {
                    try
                    {
                        OnvifXmlLibrary.Envelope envelope = (OnvifXmlLibrary.Envelope)serializer.Deserialize(sr);
                        // Scope items are appended in reply order. A reply with no scopes leaves
                        // the list empty but not flagged as an exception.
                        List<OnvifXmlLibrary.Scopes> scopes = envelope.Body.GetScopesResponse.Scopes;
                        foreach (OnvifXmlLibrary.Scopes scope in scopes)
                        {
                            scopeInfo.Scopes.Add(scope.ScopeItem);
                        }
                    }
                    catch (Exception)
                    {
                        scopeInfo.IsException = true;
                    }

                }
            }
            else
            {
                if (response.ToLower().Contains("NotAuthorized".ToLower()))
                {
                    scopeInfo.Msg = "NotAuthorized";
                }

                scopeInfo.IsException = true;
            }
            return scopeInfo;
        }

        //取得时间
        public static SystemDateAndTime GetSystemDateAndTime(string targeturl)
        {
            SystemDateAndTime systemDateAndTime = new SystemDateAndTime();

            HttpWebRequest deviceClient = DeviceClient(targeturl, "http://www.onvif.org/ver10/device/wsdl/GetSystemDateAndTime");
            // This builder takes no devicetime argument, unlike every other request built in this
            // class.
            string response = DeviceClientRequest(deviceClient, OnvifXmlLibrary.GetSystemDateAndTimeXML());
            if (!response.Contains("ERROR||"))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(OnvifXmlLibrary.Envelope));
                using (StringReader sr = new StringReader(response))
                {
                    try
                    {
                        OnvifXmlLibrary.Envelope envelope = (OnvifXmlLibrary.Envelope)serializer.Deserialize(sr);
                        OnvifXmlLibrary.SystemDateAndTime systemTime = envelope.Body.GetSystemDateAndTimeResponse.SystemDateAndTime;
                        systemDateAndTime.DateTimeType = systemTime.DateTimeType;
                        systemDateAndTime.DaylightSavings = systemTime.DaylightSavings;
                        systemDateAndTime.TimeZone = systemTime.TimeZone.TZ;

                        OnvifXmlLibrary.Time utcTime = systemTime.UTCDateTime.Time;
                        OnvifXmlLibrary.Date utcDate = systemTime.UTCDateTime.Date;
                        // Builds text shaped like Year/Month/Day Hour:Minute:Second and parses it
                        // with Convert.ToDateTime. That parse uses the current culture and yields
                        // a DateTime of Unspecified kind, even for the UTC value.
                        systemDateAndTime.UTCDateTime = Convert.ToDateTime(utcDate.Year + "/" + utcDate.Month + "/" + utcDate.Day + " " + utcTime.Hour + ":" + utcTime.Minute + ":" + utcTime.Second);
                        OnvifXmlLibrary.Time localTime = systemTime.LocalDateTime.Time;
                        OnvifXmlLibrary.Date localDate = systemTime.LocalDateTime.Date;
                        systemDateAndTime.LocalDateTime = Convert.ToDateTime(localDate.Year + "/" + localDate.Month + "/" + localDate.Day + " " + localTime.Hour + ":" + localTime.Minute + ":" + localTime.Second);

                    }
                    catch (Exception)
                    {
                        systemDateAndTime.IsException = true;
                    }
                }
            }
            else
            {
                if (response.ToLower().Contains("NotAuthorized".ToLower()))
                {
                    systemDateAndTime.Msg = "NotAuthorized";
                }
                systemDateAndTime.IsException = true;
            }
            return systemDateAndTime;
        }

        //设置时间
        public static SystemDateAndTime SetSystemDateAndTime(string targeturl, SystemDateAndTime dateAndTime, DateTime devicetime)
        {
            SystemDateAndTime systemDateAndTime = new SystemDateAndTime();

            HttpWebRequest deviceClient = DeviceClient(targeturl, "http://www.onvif.org/ver10/device/wsdl/SetSystemDateAndTime");
            // The new clock values come from dateAndTime, while devicetime goes to the XML builder
            // separately.
            string response = DeviceClientRequest(deviceClient, OnvifXmlLibrary.SetSystemDateAndTimeXML(dateAndTime, devicetime));
            if (!response.Contains("ERROR||"))
            {

            }
            else
            {
                if (response.ToLower().Contains("NotAuthorized".ToLower()))
                {
                    systemDateAndTime.Msg = "NotAuthorized";
                }
                systemDateAndTime.IsException = true;
            }
            return systemDateAndTime;
        }

        /// <summary>
        /// Returns a fresh POST request with the SOAPAction header and a UTF-8 XML content type. An
        /// HttpWebRequest can be sent only once, so each operation builds its own.
        /// </summary>
        public static HttpWebRequest DeviceClient(string targeturl, string action)
        {
            HttpWebRequest deviceRequest = (HttpWebRequest)WebRequest.Create(targeturl);
            deviceRequest.Headers.Set("SOAPAction", action);
            deviceRequest.ContentType = "text/xml;charset=\"utf-8\"";
            deviceRequest.Method = "POST";
            return deviceRequest;
        }

        public static string DeviceClientRequest(HttpWebRequest deviceClient, string xml)
        {
            // This is a process-wide setting. It stops every later HttpWebRequest in the program
            // from sending an Expect: 100-continue header.
            ServicePointManager.Expect100Continue = false;
            string result = "";
            try
            {
                byte[] b = System.Text.Encoding.UTF8.GetBytes(xml);
                // The length is set from the encoded byte count, not the string length, because
                // non-ASCII characters take several UTF-8 bytes. It must be set before the request
                // stream is opened.
                deviceClient.ContentLength = b.Length;
                using (Stream newStream = deviceClient.GetRequestStream())
                {
                    newStream.Write(b, 0, b.Length);
                    using (HttpWebResponse httpWebResponse = (HttpWebResponse)deviceClient.GetResponse())
                    {
                        // Any other success status leaves result as the empty string, which
                        // callers do not treat as an error.
                        if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (Stream stream = httpWebResponse.GetResponseStream())
                            {
                                // 读取返回的body值
                                result = new StreamReader(stream).ReadToEnd().Replace("\0", "").Trim();
                            }
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                //进入异常处理程序
                if (ex.Response != null)
                {
                    // HttpWebRequest throws WebException for HTTP error statuses. Such a response
                    // body, for example a SOAP fault, is kept after the prefix so callers can
                    // search it.
                    using (HttpWebResponse exRes = (HttpWebResponse)ex.Response)
                    {
                        using (StreamReader sr = new StreamReader(exRes.GetResponseStream()))
                        {
                            result = "ERROR||" + sr.ReadToEnd();
                        }
                    }
                }
                else
                {
                    // With no HTTP response at all, such as a refused connection or timeout, the
                    // exception text is used instead.
                    result = "ERROR||" + ex.ToString();
                }
            }
            catch (Exception e)
            {
                // Any other failure, for example an encoding or stream error, is also turned into
                // an error string rather than thrown.
                result = "ERROR||" + e.ToString();
            }
            return result;
        }
    }
}
