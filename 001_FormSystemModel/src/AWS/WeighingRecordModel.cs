/*
 * Carries one weighing result with its scale, channel, batch, step, bucket, material, barcode,
 * timing figures and operator.
 */
namespace FormSystem.Model.AWS
{
    public class WeighingRecordModel
    {
        public string WorkOrderNo { get; set; }

        /// <summary>
        /// ScaleNo is a string here while other models use int?, and BucketNo is an int while
        /// BucketsModel.BucketNo is a string. Matching records across these models therefore needs
        /// a conversion.
        /// </summary>
        public string ScaleNo { get; set; }

        public int ChannelNo { get; set; }

        public int Batch { get; set; }

        public int StepNo { get; set; }

        public decimal WeighingValue { get; set; }

        public int BucketNo { get; set; }

        public string BucketGroupNo { get; set; }

        public int AreaNo { get; set; }

        public string MaterialNo { get; set; }

        public string Barcode { get; set; }

        /// <summary>
        /// MeasurementIndex and isLastMeter are set separately, and nothing here derives one from
        /// the other.
        /// </summary>
        public int MeasurementIndex { get; set; }

        public bool isLastMeter { get; set; }

        public RubberCheckModel rubberCheckModel { get; set; }

        /// <summary>
        /// 称量开始时间
        /// </summary>
        public string StartTime { get; set; }

        /// <summary>
        /// 高速时间（单位：毫秒）
        /// </summary>
        public int HighSpeedTime { get; set; }

        /// <summary>
        /// 低速时间（单位：毫秒）
        /// </summary>
        public int LowSpeedTime { get; set; }

        public string OperatorID { get; set; }
    }
}
