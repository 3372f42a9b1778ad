using System.Collections.Generic;

namespace IP_Utility.Uniview
{
    // Uniview LAPI 的 JSON 資料
    public class RootObject
    {
        public Response Response { get; set; }
    }

    public class Response
    {
        public string ResponseURL { get; set; }
        public int CreatedID { get; set; }
        public int ResponseCode { get; set; }
        public int SubResponseCode { get; set; }
        public string ResponseString { get; set; }
        public int StatusCode { get; set; }
        public string StatusString { get; set; }
        public object Data { get; set; }
    }

    public enum IPGetType
    {
        Static = 0,
        DHCP = 1
    }

    public class InterfacesData
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string MAC { get; set; }
        public int MTU { get; set; }
        public int NegotiationMode { get; set; }
        public IPv4Data IPv4 { get; set; }
        public object IPv6 { get; set; }
    }

    public class IPv4Data
    {
        public int IPGetType { get; set; }
        public int AddressNum { get; set; }
        public List<AddressList> AddressList { get; set; } = new List<AddressList>();
    }

    public class AddressList
    {
        public string Address { get; set; }
        public string Netmask { get; set; }
        public string Gateway { get; set; }
    }

    public class WeekPlanDayData
    {
        public int DayNum { get; set; }
        public List<Day> Day { get; set; } = new List<Day>();
    }

    public class Day
    {
        public int ID { get; set; }
        public int SectionNum { get; set; }
        public List<TimeSection> TimeSection { get; set; } = new List<TimeSection>();
    }

    public class TimeSection
    {
        public string Begin { get; set; }
        public string End { get; set; }
    }

    public class RectangleData
    {
        public int Num { get; set; }
        public List<RectangleArea> RectangleAreas { get; set; } = new List<RectangleArea>();
    }

    public class RectangleArea
    {
        public int ID { get; set; }
        public int Enabled { get; set; }
        public int Sensitivity { get; set; }
        public int Duration { get; set; }
        public int TargetSize { get; set; }
        public Area Area { get; set; } = new Area();
    }

    public class Area
    {
        public TopLeft TopLeft { get; set; } = new TopLeft();
        public BottomRight BottomRight { get; set; } = new BottomRight();
    }

    public class TopLeft
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    public class BottomRight
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    public class VideoModeData
    {
        public Resolution Resolution { get; set; }
    }

    public class Resolution
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
