using System;

namespace FormSystem.Model
{
    /// <summary>
    /// One alarm: its group and word code, when it was raised, and the work order and batch.
    /// </summary>
    public class AlarmModel
    {
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        public string AlarmGroup { get; set; }
        public string AlarmCode { get; set; }
        public DateTime AlarmTime { get; set; } = DateTime.Now;
    }
}
