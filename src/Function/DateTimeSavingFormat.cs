/*
 * Plain data holder for daylight-saving start and end fields (type, month, week, weekday, time), a
 * time-server flag, server or date text, period or time text, and a zone id, with no logic of its
 * own.
 */
namespace IP_Utility.Function
{
    class DateTimeSavingFormat
    {
        public bool Saving { get; set; }
        public int StartType { get; set; }
        public int StartMonth { get; set; }
        public int StartWeek { get; set; }
        public string StartTime { get; set; }
        public int StartDay { get; set; }
        public int EndType { get; set; }
        public int EndMonth { get; set; }
        public int EndWeek { get; set; }
        public string EndTime { get; set; }
        public int EndDay { get; set; }
        public bool TimeServer { get; set; }
        public string ServerOrDate { get; set; }
        public string PeriodOrTime { get; set; }
        public string ZoneId { get; set; }
    }
}
