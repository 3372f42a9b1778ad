/*
 * Declares classes that XmlSerializer binds to the XML a device returns, plus one static helper
 * that builds an outgoing time-settings body. Callers deserialize a reply into a root type such as
 * DeviceInfo, ResponseStatus, NetworkInterfaceList or AdminAccessProtocolList. Nested types such
 * as IPAddress, Discovery and Link are filled from child elements of those roots rather than read
 * on their own. Most types match elements in one fixed XML namespace, while ProbeMatch matches
 * unqualified names. No state is shared: every class is a plain property bag, and the static
 * method only formats a string.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IP_Utility.Hikvision
{
    /// <summary>
    /// Acts only as a container with no instance members, so the nested types are reached by
    /// qualified name, for example HikvisionXMLLibrary.DeviceInfo, and that is the type a
    /// serializer must be constructed with.
    /// </summary>
    public class HikvisionXMLLibrary
    {
        
        /// <summary>
        /// Root for the device identity reply. Every element maps to a string, so version and
        /// release-date fields stay raw text and no element content can make deserialization fail
        /// on a type conversion. An element absent from the reply leaves its property null.
        /// </summary>
        [XmlRoot(ElementName = "DeviceInfo", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class DeviceInfo
        {
            /// <summary>
            /// Matched by local name plus namespace, so a deviceName element in a different
            /// namespace, or in none, is skipped and leaves this null.
            /// </summary>
            [XmlElement(ElementName = "deviceName", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string DeviceName { get; set; }
            [XmlElement(ElementName = "deviceID", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string DeviceID { get; set; }
            [XmlElement(ElementName = "deviceDescription", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string DeviceDescription { get; set; }
            [XmlElement(ElementName = "deviceLocation", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string DeviceLocation { get; set; }
            [XmlElement(ElementName = "systemContact", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string SystemContact { get; set; }
            [XmlElement(ElementName = "model", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Model { get; set; }
            [XmlElement(ElementName = "serialNumber", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string SerialNumber { get; set; }
            [XmlElement(ElementName = "macAddress", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string MacAddress { get; set; }
            [XmlElement(ElementName = "firmwareVersion", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string FirmwareVersion { get; set; }
            [XmlElement(ElementName = "firmwareReleasedDate", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string FirmwareReleasedDate { get; set; }
            [XmlElement(ElementName = "encoderVersion", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string EncoderVersion { get; set; }
            [XmlElement(ElementName = "encoderReleasedDate", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string EncoderReleasedDate { get; set; }
            [XmlElement(ElementName = "bootVersion", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string BootVersion { get; set; }
            [XmlElement(ElementName = "bootReleasedDate", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string BootReleasedDate { get; set; }
            [XmlElement(ElementName = "hardwareVersion", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string HardwareVersion { get; set; }
            [XmlElement(ElementName = "deviceType", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string DeviceType { get; set; }
            [XmlElement(ElementName = "telecontrolID", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string TelecontrolID { get; set; }
            [XmlElement(ElementName = "supportBeep", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string SupportBeep { get; set; }
            [XmlElement(ElementName = "supportVideoLoss", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string SupportVideoLoss { get; set; }
            [XmlElement(ElementName = "firmwareVersionInfo", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string FirmwareVersionInfo { get; set; }
            /// <summary>
            /// An unprefixed attribute has no namespace in XML, which is why the attribute bindings
            /// here give none even though the elements do.
            /// </summary>
            [XmlAttribute(AttributeName = "version")]
            public string Version { get; set; }
            [XmlAttribute(AttributeName = "xmlns")]
            public string Xmlns { get; set; }
        }

        /// <summary>
        /// Generic result envelope. StatusCode and SubStatusCode are strings, so callers must
        /// compare them as text rather than as numbers.
        /// </summary>
        [XmlRoot(ElementName = "ResponseStatus", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class ResponseStatus
        {
            /// <summary>
            /// Kept as a plain string; nothing here parses or validates it as a URI.
            /// </summary>
            [XmlElement(ElementName = "requestURL", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string RequestURL { get; set; }
            [XmlElement(ElementName = "statusCode", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string StatusCode { get; set; }
            [XmlElement(ElementName = "statusString", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string StatusString { get; set; }
            [XmlElement(ElementName = "subStatusCode", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string SubStatusCode { get; set; }
            [XmlAttribute(AttributeName = "version")]
            public string Version { get; set; }
            [XmlAttribute(AttributeName = "xmlns")]
            public string Xmlns { get; set; }
        }

        /// <summary>
        /// Unlike the other types, neither the root nor its elements carry a namespace, so this
        /// binds only XML whose elements are unqualified. The same names inside a namespace would
        /// be skipped, leaving nulls and defaults.
        /// </summary>
        [XmlRoot(ElementName = "ProbeMatch")]
        public class ProbeMatch
        {
            /// <summary>
            /// Stored as raw text; nothing here checks its format.
            /// </summary>
            [XmlElement(ElementName = "Uuid")]
            public string Uuid { get; set; }
            [XmlElement(ElementName = "Types")]
            public string Types { get; set; }
            [XmlElement(ElementName = "DeviceType")]
            public string DeviceType { get; set; }
            [XmlElement(ElementName = "DeviceDescription")]
            public string DeviceDescription { get; set; }
            [XmlElement(ElementName = "DeviceSN")]
            public string DeviceSN { get; set; }
            /// <summary>
            /// Integer-typed, so the serializer parses the element text. A missing element leaves
            /// 0, while non-numeric content makes Deserialize throw an InvalidOperationException.
            /// HttpPort below behaves the same way.
            /// </summary>
            [XmlElement(ElementName = "CommandPort")]
            public int CommandPort { get; set; }
            [XmlElement(ElementName = "HttpPort")]
            public int HttpPort { get; set; }
            [XmlElement(ElementName = "MAC")]
            public string MAC { get; set; }
            [XmlElement(ElementName = "IPv4Address")]
            public string IPv4Address { get; set; }
            [XmlElement(ElementName = "IPv4SubnetMask")]
            public string IPv4SubnetMask { get; set; }
            [XmlElement(ElementName = "IPv4Gateway")]
            public string IPv4Gateway { get; set; }
            [XmlElement(ElementName = "IPv6Address")]
            public string IPv6Address { get; set; }
            [XmlElement(ElementName = "IPv6Gateway")]
            public string IPv6Gateway { get; set; }
            [XmlElement(ElementName = "IPv6MaskLen")]
            public string IPv6MaskLen { get; set; }
            [XmlElement(ElementName = "DHCP")]
            public string DHCP { get; set; }
            /// <summary>
            /// Counts and versions in this type stay strings, so CommandPort, HttpPort and
            /// Activated are the only members whose content can fail to convert.
            /// </summary>
            [XmlElement(ElementName = "AnalogChannelNum")]
            public string AnalogChannelNum { get; set; }
            [XmlElement(ElementName = "DigitalChannelNum")]
            public string DigitalChannelNum { get; set; }
            [XmlElement(ElementName = "SoftwareVersion")]
            public string SoftwareVersion { get; set; }
            [XmlElement(ElementName = "DSPVersion")]
            public string DSPVersion { get; set; }
            [XmlElement(ElementName = "BootTime")]
            public string BootTime { get; set; }
            [XmlElement(ElementName = "ResetAbility")]
            public string ResetAbility { get; set; }
            [XmlElement(ElementName = "DiskNumber")]
            public string DiskNumber { get; set; }
            /// <summary>
            /// Parsed as an XML Schema boolean, so only true, false, 1 or 0 are accepted. Other
            /// text, such as a capitalised True, makes deserialization throw, and a missing element
            /// leaves false.
            /// </summary>
            [XmlElement(ElementName = "Activated")]
            public bool Activated { get; set; }
            [XmlElement(ElementName = "PasswordResetAbility")]
            public string PasswordResetAbility { get; set; }
            [XmlElement(ElementName = "DeviceLock")]
            public string DeviceLock { get; set; }
            [XmlElement(ElementName = "SupportHCPlatform")]
            public string SupportHCPlatform { get; set; }
            [XmlElement(ElementName = "HCPlatformEnable")]
            public string HCPlatformEnable { get; set; }
            [XmlElement(ElementName = "IsModifyVerificationCode")]
            public string IsModifyVerificationCode { get; set; }
        }
                    
        /// <summary>
        /// Child of IPAddress. When it is nested, the XmlElement name on the parent property
        /// decides which element fills it; XmlRoot applies only if this type is deserialized on its
        /// own.
        /// </summary>
        [XmlRoot(ElementName = "DefaultGateway", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class DefaultGateway
        {
            [XmlElement(ElementName = "ipAddress", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string IpAddress { get; set; }
            [XmlElement(ElementName = "ipv6Address", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Ipv6Address { get; set; }
        }

        /// <summary>
        /// Same shape as SecondaryDNS; the two differ only in the root element name they bind to.
        /// </summary>
        [XmlRoot(ElementName = "PrimaryDNS", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class PrimaryDNS
        {
            [XmlElement(ElementName = "ipAddress", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string IpAddress { get; set; }
        }

        [XmlRoot(ElementName = "SecondaryDNS", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class SecondaryDNS
        {
            [XmlElement(ElementName = "ipAddress", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string IpAddress { get; set; }
        }

        /// <summary>
        /// One IPv6 entry. Every field, including bitMask, is a string, so a prefix length must be
        /// parsed by the caller before it is used as a number.
        /// </summary>
        [XmlRoot(ElementName = "v6Address", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class V6Address
        {
            [XmlElement(ElementName = "id", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Id { get; set; }
            [XmlElement(ElementName = "type", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Type { get; set; }
            [XmlElement(ElementName = "address", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Address { get; set; }
            [XmlElement(ElementName = "bitMask", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string BitMask { get; set; }
        }

        /// <summary>
        /// Wrapper element that holds the IPv6 address entries.
        /// </summary>
        [XmlRoot(ElementName = "ipv6AddressList", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class Ipv6AddressList
        {
            /// <summary>
            /// A single property rather than a collection, so this type holds one v6Address entry.
            /// </summary>
            [XmlElement(ElementName = "v6Address", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public V6Address V6Address { get; set; }
        }

        [XmlRoot(ElementName = "Ipv6Mode", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class Ipv6Mode
        {
            /// <summary>
            /// Addressing mode kept as raw text; no enum mapping limits which values deserialize.
            /// </summary>
            [XmlElement(ElementName = "ipV6AddressingType", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string IpV6AddressingType { get; set; }
            [XmlElement(ElementName = "ipv6AddressList", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public Ipv6AddressList Ipv6AddressList { get; set; }
        }

        /// <summary>
        /// Address block of a network interface. IPv4 fields (ipAddress, subnetMask) and IPv6
        /// fields (ipv6Address, bitMask) sit side by side, and the ones the reply leaves out stay
        /// null.
        /// </summary>
        [XmlRoot(ElementName = "IPAddress", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class IPAddress
        {
            [XmlElement(ElementName = "ipVersion", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string IpVersion { get; set; }
            [XmlElement(ElementName = "addressingType", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string AddressingType { get; set; }
            [XmlElement(ElementName = "ipAddress", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string IpAddress { get; set; }
            [XmlElement(ElementName = "subnetMask", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string SubnetMask { get; set; }
            [XmlElement(ElementName = "ipv6Address", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Ipv6Address { get; set; }
            [XmlElement(ElementName = "bitMask", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string BitMask { get; set; }
            /// <summary>
            /// Nested objects stay null when their element is missing, so code reading
            /// IPAddress.DefaultGateway.IpAddress must check each level for null.
            /// </summary>
            [XmlElement(ElementName = "DefaultGateway", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public DefaultGateway DefaultGateway { get; set; }
            [XmlElement(ElementName = "PrimaryDNS", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public PrimaryDNS PrimaryDNS { get; set; }
            [XmlElement(ElementName = "SecondaryDNS", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public SecondaryDNS SecondaryDNS { get; set; }
            [XmlElement(ElementName = "Ipv6Mode", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public Ipv6Mode Ipv6Mode { get; set; }
            [XmlAttribute(AttributeName = "version")]
            public string Version { get; set; }
            [XmlAttribute(AttributeName = "xmlns")]
            public string Xmlns { get; set; }
        }

        /// <summary>
        /// Enabled holds the raw element text rather than a bool, so callers compare strings and
        /// any value deserializes without error. Zeroconf below works the same way.
        /// </summary>
        [XmlRoot(ElementName = "UPnP", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class UPnP
        {
            [XmlElement(ElementName = "enabled", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Enabled { get; set; }
        }

        [XmlRoot(ElementName = "Zeroconf", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class Zeroconf
        {
            [XmlElement(ElementName = "enabled", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Enabled { get; set; }
        }

        /// <summary>
        /// Groups the UPnP and Zeroconf switches of an interface; either child is null if its
        /// element is absent.
        /// </summary>
        [XmlRoot(ElementName = "Discovery", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class Discovery
        {
            [XmlElement(ElementName = "UPnP", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public UPnP UPnP { get; set; }
            [XmlElement(ElementName = "Zeroconf", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public Zeroconf Zeroconf { get; set; }
            [XmlAttribute(AttributeName = "version")]
            public string Version { get; set; }
            [XmlAttribute(AttributeName = "xmlns")]
            public string Xmlns { get; set; }
        }

        /// <summary>
        /// Physical link settings. Speed and MTU are strings, so callers must parse them explicitly
        /// before any numeric check.
        /// </summary>
        [XmlRoot(ElementName = "Link", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class Link
        {
            [XmlElement(ElementName = "MACAddress", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string MACAddress { get; set; }
            [XmlElement(ElementName = "autoNegotiation", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string AutoNegotiation { get; set; }
            [XmlElement(ElementName = "speed", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Speed { get; set; }
            [XmlElement(ElementName = "duplex", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Duplex { get; set; }
            [XmlElement(ElementName = "MTU", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string MTU { get; set; }
            [XmlAttribute(AttributeName = "version")]
            public string Version { get; set; }
            [XmlAttribute(AttributeName = "xmlns")]
            public string Xmlns { get; set; }
        }

        /// <summary>
        /// Composes IPAddress, Discovery and Link into one interface record; each part is filled
        /// only when its element is present.
        /// </summary>
        [XmlRoot(ElementName = "NetworkInterface", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class NetworkInterface
        {
            /// <summary>
            /// String id, so selecting an interface by number needs a text comparison or parsing by
            /// the caller.
            /// </summary>
            [XmlElement(ElementName = "id", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Id { get; set; }
            [XmlElement(ElementName = "IPAddress", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public IPAddress IPAddress { get; set; }
            [XmlElement(ElementName = "Discovery", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public Discovery Discovery { get; set; }
            [XmlElement(ElementName = "Link", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public Link Link { get; set; }
            [XmlAttribute(AttributeName = "version")]
            public string Version { get; set; }
            [XmlAttribute(AttributeName = "xmlns")]
            public string Xmlns { get; set; }
        }

        [XmlRoot(ElementName = "NetworkInterfaceList", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class NetworkInterfaceList
        {
            /// <summary>
            /// A single property rather than a collection, so this type models one interface entry
            /// under the list root.
            /// </summary>
            [XmlElement(ElementName = "NetworkInterface", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public NetworkInterface NetworkInterface { get; set; }
            [XmlAttribute(AttributeName = "version")]
            public string Version { get; set; }
            [XmlAttribute(AttributeName = "xmlns")]
            public string Xmlns { get; set; }
        }

        /// <summary>
        /// One access protocol entry. PortNo is the only integer here: non-numeric content throws
        /// during deserialization, and a missing element leaves 0.
        /// </summary>
        [XmlRoot(ElementName = "AdminAccessProtocol", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class AdminAccessProtocol
        {
            [XmlElement(ElementName = "id", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Id { get; set; }
            [XmlElement(ElementName = "protocol", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Protocol { get; set; }
            [XmlElement(ElementName = "portNo", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public int PortNo { get; set; }
            [XmlAttribute(AttributeName = "version")]
            public string Version { get; set; }
            [XmlAttribute(AttributeName = "xmlns")]
            public string Xmlns { get; set; }
            [XmlElement(ElementName = "enabled", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public string Enabled { get; set; }
        }

        [XmlRoot(ElementName = "AdminAccessProtocolList", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public class AdminAccessProtocolList
        {
            /// <summary>
            /// XmlElement on a list means the AdminAccessProtocol elements sit directly under the
            /// root with no extra wrapper element. Each one is deserialized and appended in
            /// document order.
            /// </summary>
            [XmlElement(ElementName = "AdminAccessProtocol", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
            public List<AdminAccessProtocol> AdminAccessProtocol { get; set; }
            [XmlAttribute(AttributeName = "version")]
            public string Version { get; set; }
            [XmlAttribute(AttributeName = "xmlns")]
            public string Xmlns { get; set; }
        }

        /// <summary>
        /// Builds the request body by plain string substitution. TimeMode, LocalTime and TimeZone
        /// fill the three placeholders in order through their ToString, and a null property yields
        /// an empty element. With values A, B and C the result begins
        /// &lt;Time&gt;&lt;timeMode&gt;A&lt;/timeMode&gt;&lt;localTime&gt;B&lt;/localTime&gt;&lt;timeZone&gt;C&lt;/timeZone&gt;&lt;/Time&gt;.
        /// A null data argument throws NullReferenceException when its first property is read.
        /// </summary>
        public static String GetHik_DateAndTimeXML(Hik_DateAndTime data)
        {
            // The verbatim literal runs onto the next source line, so the returned string ends
            // with a line break and the indentation spaces after </Time>. The Time element carries
            // no namespace, unlike the response types above.
            return String.Format(@"<Time><timeMode>{0}</timeMode><localTime>{1}</localTime><timeZone>{2}</timeZone></Time>
            ", data.TimeMode, data.LocalTime, data.TimeZone);
        
        }
    }
}
