namespace FormSystem.Model
{
    /// <summary>
    /// One stock adjustment: the bucket, the signed weight it gains (a loss is negative), and who
    /// made it.
    /// </summary>
    public class BucketStockAdjustmentModel
    {
        public int BucketID { get; set; }
        public decimal AdjustWeight { get; set; }
        public string Operator { get; set; }
    }
}
