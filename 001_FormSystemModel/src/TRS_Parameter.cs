using System;

namespace FormSystem.Model
{
    /// <summary>
    /// A Tekrema parameter of one batch: its name and value.
    /// </summary>
    public class TRS_Parameter
    {
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        public string ParamName { get; set; }
        public string ParamValue { get; set; }
        public DateTime CreateTime { get; set; } = DateTime.Now;
    }
}
