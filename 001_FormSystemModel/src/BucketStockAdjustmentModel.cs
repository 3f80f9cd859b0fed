namespace FormSystem.Model
{
    public class BucketStockAdjustmentModel
    {
    }
}
