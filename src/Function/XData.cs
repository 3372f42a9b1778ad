/*
 * XData turns discovery replies from network devices into RowViewFormat rows, and also holds
 * file-lookup, platform-code and configuration-parsing helpers. Raw UDP payloads or SDK structs
 * enter one of the *DataReceive methods. Each checks a vendor signature or filter, parses the
 * fields, and returns a RowViewFormat boxed as object, or null when the reply is rejected or fails
 * to parse. Fill then adds or updates that row on a background task, using the shared G.Lmac MAC
 * set under a lock to choose between the two. The hex helpers ByteToString, HexToString and
 * HexToInt chain together to turn fixed-size byte fields into text and numbers.
 */
namespace IP_Utility.Function {
    using IP_Utility.Hikvision;
    using ProbeMatch = IP_Utility.Hikvision.HikvisionXMLLibrary.ProbeMatch;
    using IP_Utility.Onvif;
    using IP_Utility.Parameter;
    using System;
    using System.CodeDom.Compiler;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;

    internal class XData {
        /// <summary>
        /// Encoding.ASCII replaces any non-ASCII character with '?' before the bytes are
        /// Base64-encoded.
        /// </summary>
        public static string EncodeTo64(string toEncode) {
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(toEncode));
        }

        /// <summary>
        /// The input is hashed as ASCII bytes, so non-ASCII characters become '?' before hashing;
        /// the 16-byte digest comes back as 32 uppercase hex characters.
        /// </summary>
        public static string EncodeToMD5(string toEncode) {
            using (MD5 md = MD5.Create())
            {
                // 將字串轉為 Byte[]， 再由其計算出 MD5 檔碼，為 Byte[]
                byte[] source = Encoding.ASCII.GetBytes(toEncode);

                byte[] crypto = md.ComputeHash(source);

                // 建立一個 Stringbuilder 來組成文字
                StringBuilder sBuilder = new StringBuilder();

                // derive hash code one character at a time
                for (int i = 0; i < crypto.Length; i++)
                {
                    // "X2" pads each byte to two uppercase digits (0x0A gives "0A"), which keeps
                    // the result at exactly 32 characters.
                    sBuilder.Append(crypto[i].ToString("X2"));
                }

                // return hexadecimal string
                return sBuilder.ToString();
            }
        }

        /// <summary>
        /// Turns hex text into an int. A 4-character value is read as two bytes, low byte first, so
        /// the pairs are swapped: "901F" becomes "1F90", which is 8080. Values that do not fit in
        /// an int come back as 0 because int.TryParse fails. Empty or non-hex text throws from
        /// long.Parse.
        /// </summary>
        private static int HexToInt(string hexValue) {
            // Combined with ByteToString, a port stored as {0x50,0x00} arrives here as "50",
            // because the zero byte was removed. It skips the swap and parses directly to 80.
            if (hexValue.Length.Equals(4)) {
                var fistValue = string.Format("{0}{1}", hexValue.Substring(2, 2), hexValue.Substring(0, 2));
                var lo = long.Parse(fistValue, NumberStyles.HexNumber);
                int.TryParse(lo.ToString(), out int dec);
                return dec;
            }
            int.TryParse(long.Parse(hexValue, NumberStyles.HexNumber).ToString(), out int dec1);
            return dec1;
        }

        /// <summary>
        /// Consumes two hex digits per step and appends the matching character: "41" gives 'A'.
        /// Input of odd length makes Substring throw on the last single digit.
        /// </summary>
        private static string HexToString(string hexValue) {
            var strValue = string.Empty;
            while (hexValue.Length > 0)
            {
                strValue += Convert.ToChar(Convert.ToUInt32(hexValue.Substring(0, 2), 16)).ToString(CultureInfo.InvariantCulture);
                hexValue = hexValue.Substring(2, hexValue.Length - 2);
            }
            return strValue;
        }

        private static string ByteToString(byte[] b) {
            // BitConverter gives "41-43-00-00". Removing "-00" drops every zero byte except one in
            // first position, because each dash is followed by exactly one byte's two digits. This
            // leaves "41-43" and then "4143". As a result, NUL padding never reaches HexToString,
            // except a leading zero byte, which stays as "00".
            return BitConverter.ToString(b).Replace("-00", "").Replace("-", "");
        }

        /// <summary>
        /// Loads the XML and reads it into a DataSet, then returns the first row of the first table
        /// built from it. An XML text with no table or an empty table makes the indexing throw,
        /// which callers handle in their own try blocks.
        /// </summary>
        private static DataRow XmlStringToDataTable(string xmlstring) {
            using (DataTable dt = new DataTable()) {
                var xmlDoc = new XmlDocument();
                Console.WriteLine(xmlstring);
                xmlDoc.LoadXml(xmlstring);
                var xmlReader = XmlReader.Create(new StringReader(xmlDoc.OuterXml));

                var xmlDataSet = new DataSet();
                xmlDataSet.ReadXml(xmlReader);

                var dataCollection = xmlDataSet.Tables[0].Rows;
                // Rows is indexed at 0 without a count check, so an empty row collection throws
                // here rather than returning null.
                return dataCollection != null ? dataCollection[0] : null;
            }
        }

        #region UDP相關

        /// <summary>
        /// Compares the first 10 bytes with a fixed prefix. On a match it returns everything after
        /// the prefix; otherwise it returns an empty array. Input shorter than 10 bytes throws an
        /// IndexOutOfRangeException, which UdpDynaColorDataReceive catches.
        /// </summary>
        private static byte[] removeHead(byte[] resource) {
            // ============ 比對頭 ==============
            byte[] head = new byte[] { 187, 134, 145, 158, 188, 144, 147, 144, 141, 211 };
            var isMatch = true;
            for (var i = 0; i < 10; i++) {
                if (head[i] != resource[i]) {
                    isMatch = false;
                    break;
                }
            }
            if (isMatch) {
                byte[] result = new byte[resource.Length - 10];
                Array.Copy(resource, 10, result, 0, result.Length);
                return result;
            }
            return new byte[0];
        }

        /// <summary>
        /// XOR with 0xFF flips every bit, for example 0x41 becomes 0xBE, and applying it twice
        /// restores the original bytes.
        /// </summary>
        private static byte[] XOR(byte[] resource) {
            byte[] result = new byte[resource.Length];
            for (int i = 0; i < resource.Length; i++) {
                result[i] = (byte)(resource[i] ^ 0xFF);
            }
            return result;
        }

        /// <summary>
        /// Works as a cursor reader. It copies length bytes starting at srcindex and advances
        /// srcindex by length, so consecutive calls walk a fixed record layout. A read past the end
        /// throws an ArgumentException.
        /// </summary>
        public static byte[] Getbyte(byte[] srcbyte, ref int srcindex, int length) {
            byte[] result = new byte[length];
            Array.Copy(srcbyte, srcindex, result, 0, result.Length);
            srcindex = srcindex + length;
            return result;
        }

        /// <summary>
        /// Accepts only replies over 50 bytes that match fixed signature values at bytes 0-3 and
        /// 5-9; byte 4 is not checked. Any exception during parsing is swallowed and null is
        /// returned.
        /// </summary>
        public static object UdpNexcomDataReceive(byte[] replyMsg) {
            object data = null;
            try {
                if (replyMsg.Length > 50 && replyMsg[0] == 20 && replyMsg[1] == 25 && replyMsg[2] == 214 && replyMsg[3] == 138 &&
                    replyMsg[5] == 223 && replyMsg[6] == 17 && replyMsg[7] == 191 && replyMsg[8] == 161 && replyMsg[9] == 15) {
                    // The layout walked below is: header 0-9, two MACs 10-21, model 28-85, serial
                    // 87-144, firmware 163-220, MAC 222-227, IP 231-234, mask 236-239, gateway
                    // 241-244, then two more 4-byte fields and a 6-byte text ending at 262. A
                    // reply shorter than 262 bytes passes the 50-byte check but throws in Getbyte,
                    // so null is returned.
                    var startByte = 0;
                    byte[] header = Getbyte(replyMsg, ref startByte, 10);
                    // Each byte is printed in uppercase hex and padded to two digits, so 0x0A
                    // becomes "A" and then "0A", giving "AA:BB:CC:DD:EE:FF" form.
                    string mac = String.Join(":", Getbyte(replyMsg, ref startByte, 6).Select(o => o.ToString("x").ToUpper()).Select(o => o.Length == 1 ? "0" + o : o));
                    string mac2 = String.Join(":", Getbyte(replyMsg, ref startByte, 6).Select(o => o.ToString("x").ToUpper()).Select(o => o.Length == 1 ? "0" + o : o));
                    // The bare increments and additions step over gap bytes between fields without
                    // reading them.
                    startByte = startByte + 5;
                    startByte++;
                    // Text fields are fixed 58-byte ASCII blocks; the NUL padding is removed and
                    // the remainder trimmed.
                    string modelName = Encoding.ASCII.GetString(Getbyte(replyMsg, ref startByte, 58)).Replace("\0", "").Trim();
                    startByte++;
                    string sn = Encoding.ASCII.GetString(Getbyte(replyMsg, ref startByte, 58)).Replace("\0", "").Trim();
                    startByte++;
                    startByte = startByte + 16;
                    startByte++;
                    string firmware = Encoding.ASCII.GetString(Getbyte(replyMsg, ref startByte, 58)).Replace("\0", "").Trim();
                    startByte++;
                    string mac3 = String.Join(":", Getbyte(replyMsg, ref startByte, 6).Select(o => o.ToString("x").ToUpper()).Select(o => o.Length == 1 ? "0" + o : o));
                    startByte++;
                    startByte++;
                    startByte++;
                    string ip = String.Join(".", Getbyte(replyMsg, ref startByte, 4).Select(o => o.ToString()));
                    startByte++;
                    string mask = String.Join(".", Getbyte(replyMsg, ref startByte, 4).Select(o => o.ToString()));
                    startByte++;
                    string gateway = String.Join(".", Getbyte(replyMsg, ref startByte, 4).Select(o => o.ToString()));
                    startByte++;
                    string ddns = String.Join(".", Getbyte(replyMsg, ref startByte, 4).Select(o => o.ToString()));
                    startByte++;
                    string dns = String.Join(".", Getbyte(replyMsg, ref startByte, 4).Select(o => o.ToString()));
                    startByte++;
                    string www = Encoding.ASCII.GetString(Getbyte(replyMsg, ref startByte, 6)).Replace("\0", "").Trim();
                    data = new RowViewFormat()
                    {
                        Ip = ip,
                        Gateway = gateway,
                        SubNetMask = mask,
                        Sn = sn,
                        Real_Sn = sn,
                        Mac = mac3,
                        Fw = firmware,
                        Model = modelName,
                        MulticastIp = string.Empty,
                        Port = 80,
                        Status = string.Empty,
                        Name = modelName,
                        Code = 0,
                        Platform = "Nexcom"
                    };
                }
            } catch (Exception) { }
            return data;
        }

        /// <summary>
        /// The payload is Base64 text. It is decoded, checked for the prefix that removeHead
        /// expects, bit-inverted by XOR and split on commas. Columns 1, 2, 4, 5, 6, 7 and 9 fill
        /// name, model, IP, port, mask, gateway and MAC.
        /// </summary>
        public static object UdpDynaColorDataReceive(byte[] source) {
            object data = null;
            try {
                byte[] base64 = Convert.FromBase64String(Encoding.ASCII.GetString(source).Replace("\0", "").Trim());
                byte[] headRemove = removeHead(base64);
                // An empty array means the prefix did not match, so the reply is ignored and null
                // is returned.
                if (headRemove.Length != 0) {
                    byte[] result = XOR(headRemove);
                    string Msg = Encoding.ASCII.GetString(result).Replace("\0", "");
                    // Fewer than 10 columns or a non-numeric column 5 throws, and the catch turns
                    // that into a null result.
                    string[] cols = Msg.Split(',');

                    data = new RowViewFormat()
                    {
                        Ip = cols[4],
                        Gateway = cols[7],//未知
                        SubNetMask = cols[6],
                        Sn = "--",
                        Real_Sn = string.Empty,
                        Mac = cols[9],
                        Fw = "--",
                        Model = cols[2],
                        MulticastIp = string.Empty,
                        Port = Convert.ToInt32(cols[5]),
                        Status = string.Empty,
                        Name = cols[1],
                        Code = 0,
                        Platform = "DynaColor"
                    };
                }
            } catch (Exception) { }
            return data;
        }

        /// <summary>
        /// Parses a WS-Discovery reply. For each IPv4 service address it reads the ONVIF scopes
        /// through ScopeHelper and builds a row only for devices whose scopes pass the filter
        /// below. When several IPv4 addresses pass, the last one overwrites data.
        /// </summary>
        public static object UdpOnvifDataReceive(byte[] source) {
            object data = null;
            try {
                string input = Encoding.UTF8.GetString(source, 0, source.Length).Replace("\0", "").Trim();

                XmlDocument doc = new XmlDocument();
                doc.Normalize();
                doc.LoadXml(input);
                // GetPrefixOfNamespace returns an empty string when the root element does not
                // declare the namespace; in that case the unprefixed local names are used for the
                // tag lookups.
                var discoveryNamespace = doc.DocumentElement.GetPrefixOfNamespace("http://schemas.xmlsoap.org/ws/2005/04/discovery");
                var addressingNamespace = doc.DocumentElement.GetPrefixOfNamespace("http://schemas.xmlsoap.org/ws/2004/08/addressing");
                var seekAddrs = doc.GetElementsByTagName(addressingNamespace + (addressingNamespace == "" ? "" : ":") + "Address");
                var xAddrs = doc.GetElementsByTagName(discoveryNamespace + (discoveryNamespace == "" ? "" : ":") + "XAddrs");
                var scopes = doc.GetElementsByTagName(discoveryNamespace + (discoveryNamespace == "" ? "" : ":") + "Scopes");
                if (seekAddrs.Count > 0) {
                    // Only the first XAddrs element is used. Its text holds space-separated URIs,
                    // and empty entries from repeated spaces are dropped.
                    var xaddrs = xAddrs[0].InnerText.Split(' ').Where(o => o != "").ToList();
                    foreach (var item in xaddrs) {
                        var uri = new Uri(item);
                        if (uri.HostNameType == UriHostNameType.IPv4) {
                            var scopeList = scopes[0].InnerText.Trim().Split(new string[] { "onvif://" }, StringSplitOptions.None).Where(o => o != "").Select(o => new Uri("onvif://" + o.Trim())).ToList();
                            var manufacturer = ScopeHelper.GetManufacturer(scopeList.ToList());//廠商
                            var macAddr = ScopeHelper.GetMacaddr(scopeList.ToList()).ToUpper();//mac
                            var serial = ScopeHelper.GetSerial(scopeList.ToList());//序號
                            var model = ScopeHelper.GetName(scopeList.ToList());//名稱
                            var type = ScopeHelper.GetType(scopeList.ToList());//類型
                            var version = ScopeHelper.GetVersion(scopeList.ToList());//版本

                            // A row is built only when the manufacturer contains "ACTi", MAC and
                            // serial are non-empty, the model contains "z" in any case, and the
                            // type contains "IPC".
                            if (manufacturer.Contains("ACTi") && macAddr != "" && serial != "" && model.ToLower().Contains("Z".ToLower()) && type.Contains("IPC")) {
                                string text = "";
                                // Inserts a colon after each hex pair. For "001122334455" the loop
                                // stops at i = 12 and yields "00:11:22:33:44:55:"; the Substring
                                // below then drops the trailing colon.
                                for (int i = 0; i < macAddr.Length; i += 2)
                                {
                                    if (i <= 12)
                                    {
                                        text += macAddr.Substring(i, 2) + ":";
                                    }
                                }

                                // A MAC shorter than 12 characters gives text shorter than 17, and
                                // Substring throws, so null is returned. A longer MAC is cut to
                                // six pairs.
                                text = text.Substring(0, 17).ToUpper();
                                data = new RowViewFormat()
                                {
                                    Ip = uri.Host,
                                    Sn = serial,
                                    Mac = text,
                                    Fw = version,
                                    Model = model,
                                    MulticastIp = string.Empty,
                                    Port = uri.Port,
                                    Status = string.Empty,
                                    Name = model,
                                    Code = 0,
                                    Platform = "UniView_IPC"
                                };
                            }
                        }
                    }
                }
            } catch (Exception) { }
            return data;
        }

        /// <summary>
        /// Builds a row from the SDK device struct. The device description is trimmed and
        /// lowercased and must start with one of the prefixes in G.Hikvision_Device; the comparison
        /// ignores case on both sides. byActivated equal to 0 maps to Code 0, and any other value
        /// maps to Code.Hikvision_INACTIVE.
        /// </summary>
        public static object SDKHikvisionDataReceive(SadpHelper.SADP_DEVICE_INFO_V40 data) {
            object result = null;
            try {
                var deviceInfo = data.struSadpDeviceInfo;

                if (G.Hikvision_Device.Any(o => deviceInfo.szDevDesc.Trim().ToLower().StartsWith(o.ToLower()))) {
                    result = new RowViewFormat() {
                        Ip = deviceInfo.szIPv4Address,
                        Gateway = deviceInfo.szIPv4Gateway,
                        SubNetMask = deviceInfo.szIPv4SubnetMask,
                        Sn = deviceInfo.szSerialNO,
                        Real_Sn = deviceInfo.szSerialNO,
                        Mac = deviceInfo.szMAC.ToUpper().Replace("-", ":"),
                        Fw = deviceInfo.szDeviceSoftwareVersion,
                        Model = deviceInfo.szDevDesc.Trim(),
                        MulticastIp = string.Empty,
                        Port = deviceInfo.wHttpPort,
                        ServerPort = deviceInfo.dwPort,
                        Status = string.Empty,
                        Name = deviceInfo.szDevDesc.Trim(),
                        Code = deviceInfo.byActivated == 0 ? 0 : Code.Hikvision_INACTIVE,
                        Platform = "Hikvision"
                    };
                }
            } catch (Exception) { }
            return result;
        }

        public static object UdpHikvisionDataReceive(byte[] source) {
            object data = null;
            try {
                // NULs are removed and the misspelled "flase" is replaced with "false" before
                // deserialization, so the boolean element can be read.
                string input = Encoding.UTF8.GetString(source, 0, source.Length).Replace("\0", "").Replace("flase", "false").Trim();
                XmlSerializer serializer = new XmlSerializer(typeof(ProbeMatch));
                using (StringReader reader = new StringReader(input)) {
                    ProbeMatch ProbeMatch = (ProbeMatch)serializer.Deserialize(reader);
                    // The same prefix filter as SDKHikvisionDataReceive. Here the Activated flag
                    // maps true to Code 0 and false to Code.Hikvision_INACTIVE.
                    if (G.Hikvision_Device.Any(o => ProbeMatch.DeviceDescription.Trim().ToLower().StartsWith(o.ToLower()))) {
                        string modelName = ProbeMatch.DeviceDescription.Trim();
                        data = new RowViewFormat()
                        {
                            Ip = ProbeMatch.IPv4Address,
                            Gateway = ProbeMatch.IPv4Gateway,
                            SubNetMask = ProbeMatch.IPv4SubnetMask,
                            Sn = ProbeMatch.DeviceSN,
                            Real_Sn = ProbeMatch.DeviceSN,
                            Mac = ProbeMatch.MAC.ToUpper().Replace("-", ":"),
                            Fw = ProbeMatch.SoftwareVersion,
                            Model = modelName,
                            MulticastIp = string.Empty,
                            Port = ProbeMatch.HttpPort,
                            ServerPort = ProbeMatch.CommandPort,
                            Status = string.Empty,
                            Name = modelName,
                            Code = ProbeMatch.Activated ? 0 : Code.Hikvision_INACTIVE,
                            Platform = "Hikvision"
                        };
                    }
                }
            } catch (Exception) { }
            return data;
        }

        /// <summary>
        /// Marshals the reply into a DevSearchResp2Pkt struct and reads each fixed-size field
        /// through ByteToString and HexToString, so trailing zero padding is removed before
        /// comparison or parsing. This method has no try block, so malformed fields throw to the
        /// caller.
        /// </summary>
        public static object UdpDataReceive(byte[] source) {
            UdpPack.DevSearchResp2Pkt structure = (UdpPack.DevSearchResp2Pkt)UdpPack.BytesToStruct(source, new UdpPack.DevSearchResp2Pkt());
            // The header field must read exactly "ACTi" once its zero bytes are removed; anything
            // else returns null.
            if (!HexToString(ByteToString(structure.Head)).Equals("ACTi")) {
                return null;
            }
            // The WAN IP field holds the address as text, not as four raw bytes; text that does
            // not parse returns null.
            if (!IPAddress.TryParse(HexToString(ByteToString(structure.WanIp)), out System.Net.IPAddress ip)) {
                return null;
            }

            // The cap field's hex text is parsed as a decimal integer: {0x00} gives "00", which is
            // 0 and maps to Code 0, while hex letters would throw. Platform keeps the field's hex
            // text, for example 0x0A gives "0A", or "00" when every byte was zero.
            var rowTmp = new RowViewFormat {
                Ip = ip.ToString(),
                Sn = HexToString(ByteToString(structure.SerialNum)),
                Mac = HexToString(ByteToString(structure.Mac)).ToUpper(),
                Fw = HexToString(ByteToString(structure.FirmwareVersion)),
                Model = HexToString(ByteToString(structure.ModelDescription)),
                MulticastIp = HexToString(ByteToString(structure.MulticastIp)),
                Port = HexToInt(ByteToString(structure.PortHttp)),
                Status = string.Empty,
                Name = HexToString(ByteToString(structure.ModelName)),
                Code = Convert.ToInt32(ByteToString(structure.cap)) == 0 ? 0 : Code.Hikvision_INACTIVE,//8是User,Auto是0，如果是32就是密碼保護
                Platform = Platform(ByteToString(structure.Platform))
            };
            // MAC text longer than 17 characters is cut to the 17-character "AA:BB:CC:DD:EE:FF"
            // length.
            if (rowTmp.Mac.Length > 17) rowTmp.Mac = rowTmp.Mac.Substring(0, 17);
            return rowTmp;
        }

        public static object UdpDataReceiveEnr(byte[] source) {
            try {
                // Converting to hex and back reproduces the payload as text without its zero
                // bytes, except a leading one.
                string input = HexToString(ByteToString(source));
                // Replies containing this fixed sequence are dropped, and the text must contain
                // both ENR tags before any XML parsing is attempted.
                if (input.IndexOf("80503736", StringComparison.Ordinal) != -1) return null;
                if (input.IndexOf("<ENR>", StringComparison.Ordinal) == -1) return null;
                if (input.IndexOf("</ENR>", StringComparison.Ordinal) == -1) return null;
                // Doubled closing angle brackets are collapsed so that LoadXml can parse the text.
                input = input.Replace(">>", ">");
                var dataRows = XmlStringToDataTable(input);
                if (dataRows == null) return null;
                // Any column missing from the first row makes the indexer throw; the catch writes
                // the message to the console and returns null.
                if (!IPAddress.TryParse(dataRows["IP"].ToString(), out System.Net.IPAddress ip)) {
                    return null;
                }
                // A non-numeric HttpPort leaves httpPort at 0.
                int.TryParse(dataRows["HttpPort"].ToString(), out int httpPort);
                RowViewFormat rowTmp = new RowViewFormat {
                    Ip = ip.ToString(),
                    Sn = dataRows["Serial"].ToString(),
                    Mac = dataRows["MAC"].ToString(),
                    Fw = dataRows["Firmware"].ToString(),
                    Model = dataRows["Model"].ToString(),
                    MulticastIp = string.Empty,
                    Port = httpPort,
                    Status = string.Empty,
                    Name = dataRows["Model"].ToString(),
                    Code = 0//8是User,Auto是0，如果是32就是密碼保護
                };
                // A Platform value containing "android" in any case takes priority; otherwise the
                // code is derived from the firmware string.
                if (dataRows["Platform"].ToString().ToLower().Contains("android")) {
                    rowTmp.Platform = "Android";
                } else {
                    rowTmp.Platform = EnrPlatform(dataRows["Firmware"].ToString());
                }
                return rowTmp;
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Recursively searches for files matching "*{keyword}*{keyword2}", so keyword "A1" and
        /// keyword2 ".bin" give "*A1*.bin". Returns the full path of the newest file by last write
        /// time. When nothing matches, or the directory cannot be read, it returns
        /// CText.IDS_ST_FINDFILE_FW instead of a path.
        /// </summary>
        public static string GetLastFile(string sourcpath, string keyword, string keyword2) {

            var fileName = "";
            var finalPath = "";
            try {
                var directoryInfo = new DirectoryInfo(sourcpath);
                var files = directoryInfo.GetFiles(string.Format("*{0}*{1}", keyword, keyword2), SearchOption.AllDirectories);
                DateTime[] lastWriteFileTime = { DateTime.MinValue };
                // Where is evaluated lazily as foreach advances, so each file is compared with the
                // newest time seen so far. Only strictly newer files replace the choice, so on
                // equal times the first file enumerated is kept.
                foreach (var fileInfo in files.Where(fileInfo => fileInfo.LastWriteTime > lastWriteFileTime[0])) {
                    lastWriteFileTime[0] = fileInfo.LastWriteTime;
                    fileName = fileInfo.Name;
                    finalPath = fileInfo.FullName;
                }
            } catch (Exception e) {
                Console.WriteLine("例外事件 {0}", e.Message);
            }

            return fileName.Equals(string.Empty) ? CText.IDS_ST_FINDFILE_FW : finalPath;
        }

        /// <summary>
        /// Same newest-file selection as GetLastFile, using the pattern
        /// "*{rev_Head}*-{fw_ZALVAREL}{fileNameExtension}". For example, "X", "Y" and ".zip" give
        /// "*X*-Y.zip".
        /// </summary>
        public static string GetLastFirmwareFile(string sourcpath, string rev_Head, string fw_ZALVAREL, string fileNameExtension) {

            var fileName = "";
            var finalPath = "";
            try {
                var directoryInfo = new DirectoryInfo(sourcpath);
                var files = directoryInfo.GetFiles(string.Format("*{0}*-{1}{2}", rev_Head, fw_ZALVAREL, fileNameExtension), SearchOption.AllDirectories);
                DateTime[] lastWriteFileTime = { DateTime.MinValue };
                foreach (var fileInfo in files.Where(fileInfo => fileInfo.LastWriteTime > lastWriteFileTime[0])) {
                    lastWriteFileTime[0] = fileInfo.LastWriteTime;
                    fileName = fileInfo.Name;
                    finalPath = fileInfo.FullName;
                }
            } catch (Exception e) {
                Console.WriteLine("例外事件 {0}", e.Message);
            }

            return fileName.Equals(string.Empty) ? CText.IDS_ST_FINDFILE_FW : finalPath;
        }

        /// <summary>
        /// Allocates a buffer of the file's length and fills it with one Read call. A missing file
        /// throws from the FileStream constructor.
        /// </summary>
        public static byte[] FileToStream(string path) {
            using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                byte[] bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, bytes.Length);
                return bytes;
            }
        }

        /// <summary>
        /// Returns the last iLength characters, for example "ABCDEF" with 2 gives "EF", or the
        /// whole string when iLength exceeds its length. Trimming is used only for the emptiness
        /// test, so "AB  " with 2 returns "  ", while a blank or empty source returns "".
        /// </summary>
        public static string Right(string sSource, int iLength) {
            return sSource.Trim().Length > 0 ? sSource.Substring((iLength > sSource.Length) ? 0 : (sSource.Length - iLength)) : string.Empty;
        }

        /// <summary>
        /// Processes the row on a thread-pool task, so the method returns before the row is stored.
        /// A null argument is ignored, and a non-RowViewFormat argument fails the cast inside the
        /// task, where the exception is swallowed.
        /// </summary>
        public static void Fill(object data) {
            if (data == null) return;
            Task.Factory.StartNew(() => {
                try {
                    RowViewFormat rowTmp = (RowViewFormat)data;
                    // The lock serializes the check-then-add on the shared MAC set, so two replies
                    // with the same MAC cannot both be treated as new.
                    lock (G.Lmac) {
                        if (G.Lmac.Contains(rowTmp.Mac)) Data.RowUpdate(data);
                        else {
                            // A row with an empty MAC is added but not recorded here, so a later
                            // row with an empty MAC is added again rather than updated.
                            if (rowTmp.Mac != string.Empty) G.Lmac.Add(rowTmp.Mac);
                            Data.RowAdd(data);
                        }
                    }
                } catch (Exception) { }

            });

        }

        /// <summary>
        /// Maps a case-sensitive platform letter code to a two-character id, returning "00" for
        /// unknown codes. For "V" and "V2" the ch argument chooses between two ids.
        /// </summary>
        public static string PlatformBySysInfo(string platform, string ch = "1") {
            string platformId;
            switch (platform) {
                case "W":
                    platformId = "01";
                    break;
                case "A":
                    platformId = "02";
                    break;
                case "T":
                    platformId = "03";
                    break;
                case "K":
                    platformId = "04";
                    break;
                case "E":
                case "D":
                case "B":
                case "I":
                    platformId = "05";
                    break;
                case "AS":
                    platformId = "06";
                    break;
                case "AB":
                    platformId = "07";
                    break;
                case "V":
                    // ch "1" gives "0A"; any other value, including null, gives "0B".
                    platformId = ch != null && ch.Equals("1") ? "0A" : "0B";
                    break;
                case "V2":
                    // ch "8" gives "0C"; any other value, including null, gives "0D".
                    platformId = ch != null && ch.Equals("8") ? "0C" : "0D";
                    break;
                case "AB2L":
                    platformId = "0E";
                    break;
                case "C":
                    platformId = "0F";
                    break;
                case "AH1":
                    platformId = "10";
                    break;
                default:
                    platformId = "00";
                    break;
            }
            return platformId;
        }

        /// <summary>
        /// An empty hex string, meaning the platform field held only zero bytes, becomes "00".
        /// </summary>
        private static string Platform(string x) {
            return x.Length.Equals(0) ? "00" : x;
        }

        /// <summary>
        /// Derives a platform id from the firmware text. "--" gives "00". Otherwise the first seven
        /// characters are matched against the ENR prefixes, then the first three against the
        /// others. For example, "ENR-020..." gives "31" and "MNR-1.0.0" gives "34".
        /// </summary>
        public static string EnrPlatform(string fw) {
            try
            {
                if (fw == "--") { return "00"; }
                // Firmware text shorter than seven characters, or null, throws here. The exception
                // is printed and rethrown, and UdpDataReceiveEnr catches it and returns null.
                switch (fw.Substring(0, 7))
                {
                    case "ENR-010":
                        return "30";
                    case "ENR-020":
                        return "31";
                    case "ENR-030":
                        return "33";
                    default:
                        switch (fw.Substring(0, 3))
                        {
                            case "ECD":
                                return "32";
                            case "MNR":
                                return "34";
                            case "BNR":
                                return "35";
                            default:
                                return "00";
                        }
                }
            }
            catch (Exception e) {
                Console.Write(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Holds the network settings parsed by WAN_STATUS. Any key missing from the response
        /// leaves its field at the default: 0 for WAN_TYPE, null for the others.
        /// </summary>
        public struct V2_WAN_STATUS {
            #region 其他
            /// <summary>
            /// WAN_TYPE='1' = Static.
            /// WAN_TYPE='2' = DHCP.
            /// WAN_TYPE='3' = PPPoE.
            /// </summary>
            public int WAN_TYPE;
            public IPAddress WAN_IP;
            public IPAddress WAN_NETMASK;
            public IPAddress WAN_GATEWAY;
            public IPAddress DNS_PRIMARY;
            public IPAddress DNS_SECONDARY;
            /// <summary>
            /// MAC是僅含數字的string
            /// (e.g.'0402D10ED891').
            /// </summary>
            public string MAC;
            public string BONJOUR_CONFIG;
            public IPAddress LLIP;
            #endregion
        }

        /// <summary>
        /// 抓取模組IP的設定值.
        /// </summary>
        /// <param name="ip">IP位置.</param>
        /// <returns>IP網卡設定.</returns>
        public static V2_WAN_STATUS WAN_STATUS(IPAddress ip, int port) {
            // Reads key='value' lines from the stream returned by CUrl.V2_WAN_STATUS and fills the
            // matching fields. Each key is found by substring search anywhere in the trimmed line,
            // and a later matching line overwrites an earlier one. Parse errors are not caught and
            // leave the method.
            V2_WAN_STATUS networkConfig = new V2_WAN_STATUS();
            using (StreamReader sr = CUrl.V2_WAN_STATUS(ip, port)) {
                // StreamReader.Null means there is no response, so an all-default struct is
                // returned.
                if (!sr.Equals(StreamReader.Null)) {
                    while (sr.Peek() >= 0) {
                        string wholeLine = sr.ReadLine();
                        if (wholeLine != null) {
                            string tmpLine = wholeLine.Trim(' ', '\r', '\n');

                            if (tmpLine.IndexOf("WAN_TYPE", StringComparison.Ordinal) != -1) {
                                // "WAN_TYPE='2'" becomes "2", which parses to 2; a value that does
                                // not parse becomes 0.
                                int.TryParse(tmpLine.Replace("WAN_TYPE=", "").Replace("'", ""), out int typeConvert);
                                networkConfig.WAN_TYPE = typeConvert;
                            }
                            // IPAddress.Parse throws on an empty or malformed value for WAN_IP,
                            // WAN_NETMASK, WAN_GATEWAY and LLIP.
                            if (tmpLine.IndexOf("WAN_IP", StringComparison.Ordinal) != -1)
                                networkConfig.WAN_IP = IPAddress.Parse(tmpLine.Replace("WAN_IP=", "").Replace("'", ""));
                            if (tmpLine.IndexOf("WAN_NETMASK", StringComparison.Ordinal) != -1)
                                networkConfig.WAN_NETMASK = IPAddress.Parse(tmpLine.Replace("WAN_NETMASK=", "").Replace("'", ""));
                            if (tmpLine.IndexOf("WAN_GATEWAY", StringComparison.Ordinal) != -1)
                                networkConfig.WAN_GATEWAY = IPAddress.Parse(tmpLine.Replace("WAN_GATEWAY=", "").Replace("'", ""));
                            if (tmpLine.IndexOf("DNS_PRIMARY", StringComparison.Ordinal) != -1) {
                                string Str = tmpLine.Replace("DNS_PRIMARY=", "").Replace("'", "");
                                if (Str == string.Empty) Str = "0.0.0.0";
                                networkConfig.DNS_PRIMARY = IPAddress.Parse(Str);
                            }
                            if (tmpLine.IndexOf("DNS_SECONDARY", StringComparison.Ordinal) != -1) {
                                string Str = tmpLine.Replace("DNS_SECONDARY=", "").Replace("'", "");
                                if (Str == string.Empty) Str = "0.0.0.0";
                                networkConfig.DNS_SECONDARY = IPAddress.Parse(Str);
                            }
                            // Any line that contains "MAC" matches. The value keeps whatever text
                            // remains after "MAC=" and the quotes are removed.
                            if (tmpLine.IndexOf("MAC", StringComparison.Ordinal) != -1)
                                networkConfig.MAC = tmpLine.Replace("MAC=", "").Replace("'", "");
                            if (tmpLine.IndexOf("LLIP", StringComparison.Ordinal) != -1)
                                networkConfig.LLIP = IPAddress.Parse(tmpLine.Replace("LLIP=", "").Replace("'", ""));
                        }
                    }
                }
            }
            return networkConfig;
        }
        #endregion
    }
}
