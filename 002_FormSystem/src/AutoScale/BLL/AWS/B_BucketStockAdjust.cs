/*
 * Passes bucket stock queries, and lists of stock adjustments or bucket-material tests, to
 * D_BucketStockAdjust without changing them. The catch blocks rethrow, so every database error
 * reaches the caller with its original stack trace.
 */
using System.Collections.Generic;
using System.Data;
using AutoScale.DAL.AWS;
using AutoScale.Model;

namespace AutoScale.BLL.AWS
{
    public class B_BucketStockAdjust
    {
        D_BucketStockAdjust d_BucketStockAdjust;
        public B_BucketStockAdjust()
        {
            d_BucketStockAdjust = new D_BucketStockAdjust();
        }
        public B_BucketStockAdjust(System.Collections.Generic.Dictionary<string, string> dicConfig)
        {
            // The data-access object is built only when both "connstring" and "DBIP" are present.
            // Otherwise d_BucketStockAdjust stays null.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_BucketStockAdjust = new D_BucketStockAdjust(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }
        /// <summary>
        /// 获取料桶库存调整信息
        /// </summary>
        /// <returns></returns>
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
        /// 保存料桶库存调整或料桶物料测试
        /// </summary>
        /// <param name="lt"></param>
        public void SaveBucketStockAdjustment(List<BucketStockAdjustmentModel> lt)
        {
            try
            {
                // The whole list goes to the data layer in one call. This layer does not split or
                // validate it.
                d_BucketStockAdjust.SaveBucketStockAdjustment(lt);
            }
            catch
            {
                throw;
            }
        }
    }
}
