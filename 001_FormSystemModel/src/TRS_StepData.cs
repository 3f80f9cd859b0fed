using System;

namespace FormSystem.Model
{
    /// <summary>
    /// A point of a Tekrema curve: one batch's step, its time (s) and what the mixer read then.
    /// </summary>
    public class TRS_StepData
    {
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        public int StepNo { get; set; }
        public int StepTime { get; set; }
        public decimal Temperature { get; set; }
        public decimal Power { get; set; }
        public decimal Energy { get; set; }
        public decimal RotateSpeed { get; set; }
        public decimal Pressure { get; set; }
        public DateTime CreateTime { get; set; } = DateTime.Now;
    }
}
