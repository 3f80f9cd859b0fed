using System;
using System.Collections.Generic;
using System.Data;
using FormSystem.Model;
using MySqlConnector;

namespace FormSystem.DAL.AWS
{
    public class D_BucketStockAdjust : DalBase
    {
        /// <summary>
        /// The id of the bucket that the condition finds, or 0 (no bucket) when none does.
        /// </summary>
        internal int BucketID(string condition, params MySqlParameter[] ps)
        {
            return Convert.ToInt32(Scalar("SELECT MIN(id) FROM Buckets WHERE " + condition, ps) ?? 0);
        }

        public D_BucketStockAdjust()
        {
        }

        public D_BucketStockAdjust(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// Moves a bucket's stock by the signed weight and records the move in StockLog, inside
        /// the caller's transaction; throws when there is no such bucket.
        /// </summary>
        internal static void MoveStock(Func<string, MySqlParameter[], int> execute, int bucketID, decimal weight, string source, string operatorName)
        {
            if (execute("UPDATE Buckets SET Stock = Stock + @Weight WHERE id = @BucketID", new[] { P("@Weight", weight), P("@BucketID", bucketID) }) == 0)
                throw new InvalidOperationException("There is no bucket with id " + bucketID + ".");
            execute("INSERT INTO StockLog (BucketID, MaterialNo, Weight, StockAfter, Source, Operator, CreateTime) " +
                "SELECT id, MaterialNo, @Weight, Stock, @Source, @Operator, NOW() FROM Buckets WHERE id = @BucketID",
                new[] { P("@Weight", weight), P("@Source", source), P("@Operator", operatorName), P("@BucketID", bucketID) });
        }

        public DataTable GetBucketStock()
        {
            return Query("SELECT b.id, b.AreaNo, b.BucketNo, b.MaterialNo, p.PartName, b.Stock FROM Buckets b " +
                "LEFT JOIN Parts p ON p.PartNo = b.MaterialNo ORDER BY b.AreaNo, b.BucketNo");
        }

        /// <summary>
        /// All or nothing: each bucket's stock moves and each adjustment is recorded.
        /// </summary>
        public void SaveBucketStockAdjustment(List<BucketStockAdjustmentModel> lt)
        {
            InTransaction(execute =>
            {
                foreach (BucketStockAdjustmentModel m in lt)
                    MoveStock(execute, m.BucketID, m.AdjustWeight, "Adjust", m.Operator);
            });
        }
    }
}
