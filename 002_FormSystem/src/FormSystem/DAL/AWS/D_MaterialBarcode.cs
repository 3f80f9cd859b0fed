using System;
using System.Data;
using FormSystem.Model.AWS;
using MySqlConnector;

namespace FormSystem.DAL.AWS
{
    public class D_MaterialBarcode : DalBase
    {
        private const string InsertSql =
            "INSERT INTO MaterialBarcode (Barcode, BarcodeShelfLife, MaterialNo, UnitBarcodeWeight, ExpirationDate, BeUsed, WorkOrderNo, MaterialIssueNo, CreateTime) " +
            "SELECT @Barcode, @BarcodeShelfLife, @MaterialNo, @UnitBarcodeWeight, @ExpirationDate, @BeUsed, @WorkOrderNo, @MaterialIssueNo, @CreateTime FROM DUAL";

        /// <summary>
        /// InsertSql for an imported row: only a new barcode of a known material.
        /// </summary>
        private const string ImportSql = InsertSql +
            " WHERE EXISTS (SELECT 1 FROM Parts WHERE PartNo = @MaterialNo) AND NOT EXISTS (SELECT 1 FROM MaterialBarcode WHERE Barcode = @Barcode)";

        public D_MaterialBarcode()
        {
        }

        public D_MaterialBarcode(string connectionString)
            : base(connectionString)
        {
        }

        private static MySqlParameter[] Values(MaterialBarcodeModel mbm)
        {
            return new[] { P("@Barcode", mbm.Barcode), P("@BarcodeShelfLife", mbm.BarcodeShelfLife), P("@MaterialNo", mbm.MaterialNo),
                P("@UnitBarcodeWeight", mbm.UnitBarcodeWeight), P("@ExpirationDate", mbm.ExpirationDate == DateTime.MinValue ? (object)null : mbm.ExpirationDate),
                P("@BeUsed", mbm.BeUsed), P("@WorkOrderNo", mbm.WorkOrderNo), P("@MaterialIssueNo", mbm.MaterialIssueNo), P("@CreateTime", mbm.CreateTime) };
        }

        public void AddBarcode(MaterialBarcodeModel mbm)
        {
            Execute(InsertSql, Values(mbm));
        }

        /// <summary>
        /// The weight goes into the area's bucket of that number holding that material.
        /// </summary>
        public void AddMaterialStockByManual(int AreaNo, string MaterialNo, string BucketNo, decimal dWt)
        {
            int bucket = new D_BucketStockAdjust(ConnectionString).BucketID("AreaNo = @AreaNo AND BucketNo = @BucketNo AND MaterialNo = @MaterialNo",
                P("@AreaNo", AreaNo), P("@BucketNo", BucketNo), P("@MaterialNo", MaterialNo));
            InTransaction(execute => D_BucketStockAdjust.MoveStock(execute, bucket, dWt, "Manual", null));
        }

        /// <summary>
        /// False once the barcode is used.
        /// </summary>
        public bool BarcodeCanBeDelete(MaterialBarcodeModel mbm)
        {
            return !Exists("SELECT 1 FROM MaterialBarcode WHERE Barcode = @Barcode AND BeUsed = 1", P("@Barcode", mbm.Barcode));
        }

        /// <summary>
        /// True when the barcode is known and passes the checks that its rubberCheckModel asks
        /// for: not expired, not used before (rescan), weight left to deduct (buckle weight).
        /// </summary>
        public bool CheckRubberScaleBarcode(MaterialBarcodeModel materialBarcodeModel)
        {
            RubberCheckModel check = materialBarcodeModel.rubberCheckModel ?? new RubberCheckModel();
            return Exists("SELECT 1 FROM MaterialBarcode WHERE Barcode = @Barcode " +
                "AND (NOT @ExpirationDate OR ExpirationDate IS NULL OR ExpirationDate >= NOW()) " +
                "AND (NOT @Rescan OR BeUsed = 0) AND (NOT @BuckleWeight OR UnitBarcodeWeight > 0)",
                P("@Barcode", materialBarcodeModel.Barcode), P("@ExpirationDate", check.ExpirationDate), P("@Rescan", check.Rescan), P("@BuckleWeight", check.BuckleWeight));
        }

        public void DeleteBarcode(MaterialBarcodeModel mbm)
        {
            Execute("DELETE FROM MaterialBarcode WHERE Barcode = @Barcode", P("@Barcode", mbm.Barcode));
        }

        /// <summary>
        /// The barcodes of the material (every material when empty), created between DateFrom
        /// and DateTo when QueryByDate, only the unused ones when OnlyShowNoUsed.
        /// </summary>
        public DataTable GetMaterialBarcodes(MaterialBarcodeModel mbm)
        {
            return Query("SELECT m.id, m.Barcode, m.BarcodeShelfLife, m.MaterialNo, p.PartName AS MaterialName, m.UnitBarcodeWeight, m.ExpirationDate, " +
                "m.BeUsed, m.WorkOrderNo, m.MaterialIssueNo, m.CreateTime, m.UsedTime FROM MaterialBarcode m LEFT JOIN Parts p ON p.PartNo = m.MaterialNo " +
                "WHERE (@MaterialNo = '' OR m.MaterialNo = @MaterialNo) AND (NOT @QueryByDate OR m.CreateTime BETWEEN @DateFrom AND @DateTo) " +
                "AND (NOT @OnlyShowNoUsed OR m.BeUsed = 0) ORDER BY m.CreateTime, m.id",
                P("@MaterialNo", mbm.MaterialNo ?? ""), P("@QueryByDate", mbm.QueryByDate), P("@DateFrom", mbm.DateFrom), P("@DateTo", mbm.DateTo),
                P("@OnlyShowNoUsed", mbm.OnlyShowNoUsed));
        }

        public DataTable GetParts()
        {
            return Query("SELECT id, PartNo, PartName, PartClass FROM Parts ORDER BY PartNo");
        }

        /// <summary>
        /// The area's buckets with their PLC numbers, channels and materials.
        /// </summary>
        public DataTable GetTankAndMaterials(string AreaNo)
        {
            return Query("SELECT b.id, b.AreaNo, b.BucketNo, b.PlcBucketNo, b.ChannelNum, b.MaterialNo, p.PartName, b.Stock FROM Buckets b " +
                "LEFT JOIN Parts p ON p.PartNo = b.MaterialNo WHERE b.AreaNo = @AreaNo ORDER BY b.BucketNo", P("@AreaNo", AreaNo));
        }

        /// <summary>
        /// Takes the rows of dt (columns Barcode, MaterialNo, UnitBarcodeWeight, ExpirationDate)
        /// whose barcode is new and whose material is known, and, when asked, whose expiration date
        /// has not passed; returns how many it took.
        /// </summary>
        public int ImportBarcode(DataTable dt, bool NeedCheckExpirationDate)
        {
            return Import(dt, NeedCheckExpirationDate, false);
        }

        /// <summary>
        /// ImportBarcode for small-material barcodes, whose rows also name the work order and the
        /// material issue (columns WorkOrderNo, MaterialIssueNo).
        /// </summary>
        public int ImportSmallMaterialBarcode(DataTable dt, bool NeedCheckExpirationDate)
        {
            return Import(dt, NeedCheckExpirationDate, true);
        }

        private int Import(DataTable dt, bool NeedCheckExpirationDate, bool smallMaterial)
        {
            int taken = 0;
            InTransaction(execute =>
            {
                foreach (DataRow dr in dt.Rows)
                {
                    MaterialBarcodeModel mbm = new MaterialBarcodeModel
                    {
                        Barcode = dr["Barcode"].ToString(),
                        MaterialNo = dr["MaterialNo"].ToString(),
                        UnitBarcodeWeight = dr["UnitBarcodeWeight"] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(dr["UnitBarcodeWeight"]),
                        ExpirationDate = dr["ExpirationDate"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dr["ExpirationDate"]),
                        BarcodeShelfLife = NeedCheckExpirationDate,
                        WorkOrderNo = smallMaterial ? dr["WorkOrderNo"].ToString() : null,
                        MaterialIssueNo = smallMaterial ? dr["MaterialIssueNo"].ToString() : null
                    };
                    if (NeedCheckExpirationDate && mbm.ExpirationDate < DateTime.Now)
                        continue;
                    taken += execute(ImportSql, Values(mbm));
                }
            });
            return taken;
        }

        public bool IsBarcodeExsiting(MaterialBarcodeModel mbm)
        {
            return Exists("SELECT 1 FROM MaterialBarcode WHERE Barcode = @Barcode", P("@Barcode", mbm.Barcode));
        }

        /// <summary>
        /// Stores what the rubber scale did with the barcode: used or not, the weight left, the
        /// work order; false when there is no such barcode.
        /// </summary>
        public bool UpdateRubberScaleBarcode(MaterialBarcodeModel materialBarcodeModel)
        {
            return Execute("UPDATE MaterialBarcode SET BeUsed = @BeUsed, UnitBarcodeWeight = IFNULL(@UnitBarcodeWeight, UnitBarcodeWeight), " +
                "WorkOrderNo = IFNULL(@WorkOrderNo, WorkOrderNo), UsedTime = CASE WHEN @BeUsed THEN NOW() ELSE UsedTime END WHERE Barcode = @Barcode",
                P("@BeUsed", materialBarcodeModel.BeUsed), P("@UnitBarcodeWeight", materialBarcodeModel.UnitBarcodeWeight),
                P("@WorkOrderNo", materialBarcodeModel.WorkOrderNo), P("@Barcode", materialBarcodeModel.Barcode)) > 0;
        }
    }
}
