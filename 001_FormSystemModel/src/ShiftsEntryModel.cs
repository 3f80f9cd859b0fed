using System;

namespace FormSystem.Model
{
    /// <summary>
    /// One shift of a scheme: its name, its crew, and its time of day; an EndTime not after the
    /// StartTime runs past midnight.
    /// </summary>
    public class ShiftsEntryModel
    {
        public int id { get; set; }
        public string ShiftGuid { get; set; }
        public string EntryName { get; set; }
        public string GroupNo { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
        public int SN { get; set; }
    }
}
