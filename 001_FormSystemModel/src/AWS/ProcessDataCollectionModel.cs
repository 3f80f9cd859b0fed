/*
 * Auto-property form of a collected attribute reading. ProcessType is an int here, and CreateTime
 * starts at DateTime.MinValue because nothing initializes it.
 */
using System;

namespace FormSystem.Model.AWS
{
    public class ProcessDataCollectionModel
    {
        public string WorkOrderNo { get; set; }

        public int LineID { get; set; }

        public int Batch { get; set; }

        public int ProcessType { get; set; }

        public int MachineType { get; set; }

        public string AttributeID { get; set; }

        public string AttributeName { get; set; }

        public string AttributeValue { get; set; }

        public DateTime CreateTime { get; set; }
    }
}
