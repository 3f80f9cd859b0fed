using System;

namespace FormSystem.Model
{
    /// <summary>
    /// A Tekrema value collected for one batch.
    /// </summary>
    public class TRS_DataCollection
    {
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        public string AttributeID { get; set; }
        public string AttributeValue { get; set; }
        public DateTime CreateTime { get; set; } = DateTime.Now;
    }
}
