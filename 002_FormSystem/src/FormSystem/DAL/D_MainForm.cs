/*
 * Backs the main form: it logs alarms, checks menu rights, reports the bucket layout, checks
 * scanned barcodes and books a barcode's weight into a bucket. Every call opens its own connection
 * through the DalBase helpers. Booking a barcode runs inside one transaction, so marking the
 * barcode used and moving its stock commit or roll back together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FormSystem.DAL.AWS;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL
{
    public class D_MainForm : DalBase
    {
        /// <summary>
        /// Barcode states returned through ErrorNo by IsValidBarcode, whose SQL CASE receives these
        /// same numbers as parameters.
        /// </summary>
        public const int BarcodeValid = 0;
        public const int BarcodeUnknown = 1;
        public const int BarcodeUsed = 2;
        public const int BarcodeExpired = 3;

        public D_MainForm()
        {
        }

        public D_MainForm(string connectionString)
            : base(connectionString)
        {
        }

        public void AddAlarmLog(AlarmModel am)
        {
            Execute("INSERT INTO AlarmLog (WorkOrderNo, Batch, AlarmGroup, AlarmCode, AlarmTime) VALUES (@WorkOrderNo, @Batch, @AlarmGroup, @AlarmCode, @AlarmTime)",
                P("@WorkOrderNo", am.WorkOrderNo), P("@Batch", am.Batch), P("@AlarmGroup", am.AlarmGroup), P("@AlarmCode", am.AlarmCode), P("@AlarmTime", am.AlarmTime));
        }

        /// <summary>
        /// The barcode's material goes into the first bucket that holds it: the stock grows by the
        /// barcode's weight and the barcode is used. A used or unknown barcode is refused.
        /// </summary>
        public void AddBarcodeToBucket(MaterialBarcodeModel mbm)
        {
            // The barcode and its target bucket are read before the transaction starts, on
            // separate connections.
            D_BucketStockAdjust stock = new D_BucketStockAdjust(ConnectionString);
            DataRow barcode = Query("SELECT MaterialNo, UnitBarcodeWeight FROM MaterialBarcode WHERE Barcode = @Barcode", P("@Barcode", mbm.Barcode)).Rows.Cast<DataRow>().FirstOrDefault();
            if (barcode == null)
                throw new InvalidOperationException("Unknown barcode " + mbm.Barcode + ".");
            // The bucket is looked up by the barcode's material.
            int bucket = stock.BucketID("MaterialNo = @MaterialNo", P("@MaterialNo", barcode["MaterialNo"]));
            InTransaction(execute =>
            {
                // The BeUsed = 0 condition gives a count of 0 when the barcode is already used, so
                // two scans of one barcode cannot both add stock. The throw rolls back the
                // transaction.
                if (execute("UPDATE MaterialBarcode SET BeUsed = 1, UsedTime = NOW() WHERE Barcode = @Barcode AND BeUsed = 0", new[] { P("@Barcode", mbm.Barcode) }) == 0)
                    throw new InvalidOperationException("The barcode " + mbm.Barcode + " is used already.");
                // A barcode with no weight (NULL) is booked as 0.
                D_BucketStockAdjust.MoveStock(execute, bucket, barcode["UnitBarcodeWeight"] == DBNull.Value ? 0 : (decimal)barcode["UnitBarcodeWeight"], "Barcode", null);
            });
        }

        public bool CheckAuthByUserGroupAndMenuNo(string usergroup, string menuno)
        {
            // The user group is matched against LevelID, and only enabled rows count.
            return Exists("SELECT 1 FROM MenuLevels WHERE LevelID = @LevelID AND MenuNo = @MenuNo AND Enabled = 1",
                P("@LevelID", usergroup), P("@MenuNo", menuno));
        }

        /// <summary>
        /// The weighing system's layout: each area with its bucket count.
        /// </summary>
        public DataTable getAMMWSSize()
        {
            // One row per area; for example, an area 1 holding 12 buckets gives (1, 12).
            return Query("SELECT AreaNo, COUNT(*) AS BucketCount FROM Buckets GROUP BY AreaNo ORDER BY AreaNo");
        }

        /// <summary>
        /// The barcode's rows (one per bucket that holds its material), and in ErrorNo why it is
        /// refused: BarcodeUnknown, BarcodeUsed, BarcodeExpired (only with BarcodeShelfLife), or
        /// BarcodeValid (0).
        /// </summary>
        public List<BarcodeScanningModel> IsValidBarcode(string BarcodeNO, ref int ErrorNo)
        {
            // The left joins keep the barcode even when it has no part or bucket, giving one row
            // with null bucket fields. A material held in three buckets gives three rows ordered
            // by bucket id. An unknown barcode gives an empty list.
            List<BarcodeScanningModel> rows = Query("SELECT m.Barcode, m.MaterialNo, p.PartName, m.UnitBarcodeWeight, m.ExpirationDate, b.id AS BucketID, b.AreaNo, b.BucketNo " +
                "FROM MaterialBarcode m LEFT JOIN Parts p ON p.PartNo = m.MaterialNo LEFT JOIN Buckets b ON b.MaterialNo = m.MaterialNo " +
                "WHERE m.Barcode = @Barcode ORDER BY b.id", P("@Barcode", BarcodeNO)).Rows.Cast<DataRow>().Select(r => new BarcodeScanningModel
                {
                    Barcode = r["Barcode"].ToString(),
                    MaterialNo = r["MaterialNo"].ToString(),
                    PartName = r["PartName"] as string,
                    Weight = r["UnitBarcodeWeight"] as decimal?,
                    ExpirationDate = r["ExpirationDate"] as DateTime?,
                    BucketID = r["BucketID"] as int?,
                    AreaNo = r["AreaNo"] as int?,
                    BucketNo = r["BucketNo"] as string
                }).ToList();
            // The CASE order makes "used" win over "expired". For example, a used barcode past its
            // date returns BarcodeUsed (2). Expiry is checked only when BarcodeShelfLife = 1.
            object state = Scalar("SELECT CASE WHEN BeUsed = 1 THEN @Used WHEN BarcodeShelfLife = 1 AND ExpirationDate < NOW() THEN @Expired ELSE @Valid END " +
                "FROM MaterialBarcode WHERE Barcode = @Barcode", P("@Used", BarcodeUsed), P("@Expired", BarcodeExpired), P("@Valid", BarcodeValid), P("@Barcode", BarcodeNO));
            // When the barcode has no row, Scalar returns null, which means BarcodeUnknown.
            ErrorNo = state == null ? BarcodeUnknown : Convert.ToInt32(state);
            return rows;
        }

        /// <summary>
        /// Opens the configured connection; throws when the server can't be reached.
        /// </summary>
        public void TestDBConn()
        {
            // The connection is closed at once; any failure to open it reaches the caller.
            using (Open())
            {
            }
        }
    }
}
