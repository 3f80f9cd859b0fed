using System;

namespace FormSystem.Model
{
    /// <summary>
    /// One operation log row: who changed which field to what, on which form, and when.
    /// </summary>
    public class OperationLog
    {
        public string Operator { get; set; }
        public string OperatingForm { get; set; }
        public string OperatingType { get; set; }
        public DateTime OperatingTime { get; set; }
        public string Field { get; set; }
        public string NewValue { get; set; }
    }
}
