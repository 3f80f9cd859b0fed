/*
 * Passes bucket stock reads and stock-adjustment saves straight to a D_BucketStockAdjust built
 * with the default or the given connection string, and rethrows any exception unchanged.
 */
using System.Collections.Generic;
using System.Data;
using FormSystem.DAL.AWS;
using FormSystem.Model;

namespace FormSystem.BLL.AWS
{
    public class B_BucketStockAdjust
    {
        private D_BucketStockAdjust d_BucketStockAdjust;

        public B_BucketStockAdjust()
        {
            d_BucketStockAdjust = new D_BucketStockAdjust();
        }

        public B_BucketStockAdjust(string connectionString)
        {
            d_BucketStockAdjust = new D_BucketStockAdjust(connectionString);
        }

        public DataTable GetBucketStock()
        {
            try
            {
                return d_BucketStockAdjust.GetBucketStock();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The whole list goes to the data layer in one call. This layer neither checks nor filters
        /// its entries, so a null or empty list is handled only there.
        /// </summary>
        public void SaveBucketStockAdjustment( List<BucketStockAdjustmentModel> lt)
        {
            try
            {
                d_BucketStockAdjust.SaveBucketStockAdjustment(lt);
            }
            catch
            {
                throw;
            }
        }

    }
}
