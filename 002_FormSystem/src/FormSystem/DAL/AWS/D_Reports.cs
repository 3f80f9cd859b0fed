using System;
using System.Data;

namespace FormSystem.DAL.AWS
{
    public class D_Reports : DalBase
    {
        /// <summary>
        /// GetMainMaterialRecord's groupings (iType).
        /// </summary>
        public const int MainMaterialByDay = 0;
        public const int MainMaterialByWorkOrder = 1;
        public const int MainMaterialByMaterial = 2;

        /// <summary>
        /// The weighings with their orders' recipes and their materials' names.
        /// </summary>
        internal const string WeighingSql = "SELECT r.id, r.WorkOrderNo, f.FormulaCode, f.FormulaName, r.Batch, r.StepNo, r.ScaleNo, r.AreaNo, r.BucketNo, " +
            "r.MaterialNo, p.PartName, r.WeighingValue, r.Barcode, r.OperatorID, r.CreateTime FROM WeighingRecord r " +
            "LEFT JOIN WorkOrder w ON w.WorkOrderNo = r.WorkOrderNo LEFT JOIN Formula f ON f.GUID = w.FormulaGUID LEFT JOIN Parts p ON p.PartNo = r.MaterialNo";

        /// <summary>
        /// Filters of an order (every order when ''), a time range (a side open when null) on the
        /// time column, and a recipe code (every recipe when '').
        /// </summary>
        private static string Filters(string time)
        {
            return " WHERE (@WorkOrderNo = '' OR r.WorkOrderNo = @WorkOrderNo) AND (@FromTime IS NULL OR " + time + " >= @FromTime) " +
                "AND (@ToTime IS NULL OR " + time + " <= @ToTime) AND (@FormulaCode = '' OR f.FormulaCode = @FormulaCode)";
        }

        public D_Reports()
        {
        }

        public D_Reports(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// The weighings of the filters (a recipe name holds FormulaName); NotShowRubber leaves out
        /// what the rubber scale weighed (BucketNo 0).
        /// </summary>
        public DataTable GetWeighingRecord(string WorkOrderNo, DateTime? FromTime, DateTime? ToTime, string FormulaCode, string FormulaName, bool NotShowRubber)
        {
            return Query(WeighingSql + Filters("r.CreateTime") + " AND (@FormulaName = '' OR f.FormulaName LIKE CONCAT('%', @FormulaName, '%')) " +
                "AND (NOT @NotShowRubber OR r.BucketNo <> 0) ORDER BY r.CreateTime, r.id",
                P("@WorkOrderNo", WorkOrderNo ?? ""), P("@FromTime", FromTime), P("@ToTime", ToTime), P("@FormulaCode", FormulaCode ?? ""),
                P("@FormulaName", FormulaName ?? ""), P("@NotShowRubber", NotShowRubber));
        }

        /// <summary>
        /// The weighings of the filters, each with its batch's total (BatchTotal) and its share of
        /// it (Fraction).
        /// </summary>
        public DataTable GetFractionalWeighingRecord(string WorkOrderNo, DateTime? FromTime, DateTime? ToTime, string FormulaCode, bool NotShowRubber)
        {
            return Query("SELECT t.*, b.BatchTotal, t.WeighingValue / b.BatchTotal AS Fraction FROM (" + WeighingSql + Filters("r.CreateTime") +
                " AND (NOT @NotShowRubber OR r.BucketNo <> 0)) t JOIN (SELECT WorkOrderNo, Batch, SUM(WeighingValue) AS BatchTotal FROM WeighingRecord " +
                "WHERE NOT @NotShowRubber OR BucketNo <> 0 GROUP BY WorkOrderNo, Batch) b ON b.WorkOrderNo = t.WorkOrderNo AND b.Batch = t.Batch ORDER BY t.CreateTime, t.id",
                P("@WorkOrderNo", WorkOrderNo ?? ""), P("@FromTime", FromTime), P("@ToTime", ToTime), P("@FormulaCode", FormulaCode ?? ""), P("@NotShowRubber", NotShowRubber));
        }

        /// <summary>
        /// The alarms of the range and group, with their texts.
        /// </summary>
        public DataTable GetAlarmLog(DateTime DateFrom, DateTime DateTo, string AlarmGroup)
        {
            return new D_WordBank_XML(ConnectionString).GetAlarmLog(DateFrom, DateTo, AlarmGroup);
        }

        /// <summary>
        /// The rechecks of the filters, each with its difference from the weighing.
        /// </summary>
        public DataTable GetWeighingRecheckRecord(string WorkOrderNo, DateTime FromTime, DateTime ToTime, string FormulaCode, string FormulaName)
        {
            return Query("SELECT r.id, r.WorkOrderNo, f.FormulaCode, f.FormulaName, r.Batch, r.ScaleNo, r.StepNo, r.SettingValue, r.WeighingValue, r.RecheckingValue, " +
                "r.RecheckingValue - r.WeighingValue AS Difference, r.IsValid, r.RecheckingTime FROM WeighingRecheckRecord r " +
                "LEFT JOIN WorkOrder w ON w.WorkOrderNo = r.WorkOrderNo LEFT JOIN Formula f ON f.GUID = w.FormulaGUID" + Filters("r.RecheckingTime") +
                " AND (@FormulaName = '' OR f.FormulaName LIKE CONCAT('%', @FormulaName, '%')) ORDER BY r.RecheckingTime, r.id",
                P("@WorkOrderNo", WorkOrderNo ?? ""), P("@FromTime", FromTime), P("@ToTime", ToTime), P("@FormulaCode", FormulaCode ?? ""), P("@FormulaName", FormulaName ?? ""));
        }

        /// <summary>
        /// What was weighed of each material (every material when MaterialNo is empty) between
        /// the times, grouped as iType says: MainMaterialByDay, MainMaterialByWorkOrder or
        /// MainMaterialByMaterial.
        /// </summary>
        public DataTable GetMainMaterialRecord(DateTime FromTime, DateTime ToTime, int iType, string MaterialNo)
        {
            string group = iType == MainMaterialByDay ? "DATE(r.CreateTime)" : iType == MainMaterialByWorkOrder ? "r.WorkOrderNo" : "''";
            return Query("SELECT " + group + " AS GroupKey, r.MaterialNo, MAX(p.PartName) AS PartName, COUNT(*) AS Times, SUM(r.WeighingValue) AS Weight " +
                "FROM WeighingRecord r LEFT JOIN Parts p ON p.PartNo = r.MaterialNo WHERE r.CreateTime BETWEEN @FromTime AND @ToTime " +
                "AND (@MaterialNo = '' OR r.MaterialNo = @MaterialNo) GROUP BY " + group + ", r.MaterialNo ORDER BY GroupKey, r.MaterialNo",
                P("@FromTime", FromTime), P("@ToTime", ToTime), P("@MaterialNo", MaterialNo ?? ""));
        }

        /// <summary>
        /// The material that came into the buckets: each move in, with its bucket and source.
        /// </summary>
        public DataTable GetMaterialStoring()
        {
            return Query("SELECT s.id, s.MaterialNo, p.PartName, b.AreaNo, b.BucketNo, s.Weight, s.StockAfter, s.Source, s.Operator, s.CreateTime FROM StockLog s " +
                "LEFT JOIN Parts p ON p.PartNo = s.MaterialNo LEFT JOIN Buckets b ON b.id = s.BucketID WHERE s.Weight > 0 ORDER BY s.CreateTime, s.id");
        }

        public DataTable GetTRS_Parameter(string WorkOrderNo, int Batch)
        {
            return Query("SELECT id, WorkOrderNo, Batch, ParamName, ParamValue, CreateTime FROM TRS_Parameter WHERE WorkOrderNo = @WorkOrderNo AND Batch = @Batch ORDER BY id",
                P("@WorkOrderNo", WorkOrderNo), P("@Batch", Batch));
        }

        public DataTable GetTRS_StepData(string WorkOrderNo, int Batch)
        {
            return Query("SELECT id, WorkOrderNo, Batch, StepNo, StepTime, Temperature, Power, Energy, RotateSpeed, Pressure, CreateTime FROM TRS_StepData " +
                "WHERE WorkOrderNo = @WorkOrderNo AND Batch = @Batch ORDER BY StepNo, StepTime, id", P("@WorkOrderNo", WorkOrderNo), P("@Batch", Batch));
        }

        /// <summary>
        /// The barcodes printed for the weighings of the filters.
        /// </summary>
        public DataTable GetPrintBarcode(string WorkOrderNo, DateTime FromTime, DateTime ToTime, string FormulaCode)
        {
            return Query(WeighingSql + Filters("r.CreateTime") + " AND r.Barcode IS NOT NULL AND r.Barcode <> '' ORDER BY r.CreateTime, r.id",
                P("@WorkOrderNo", WorkOrderNo ?? ""), P("@FromTime", FromTime), P("@ToTime", ToTime), P("@FormulaCode", FormulaCode ?? ""));
        }

        /// <summary>
        /// The operation log between the times, of the operator, form and type (each every one
        /// when empty).
        /// </summary>
        public DataTable GetOperationLog(string Operator, DateTime From, DateTime To, string OperatingForm, string OperatingType)
        {
            return Query("SELECT id, Operator, OperatingForm, OperatingType, OperatingTime, Field, NewValue FROM OperationLog WHERE OperatingTime BETWEEN @From AND @To " +
                "AND (@Operator = '' OR Operator = @Operator) AND (@OperatingForm = '' OR OperatingForm = @OperatingForm) " +
                "AND (@OperatingType = '' OR OperatingType = @OperatingType) ORDER BY OperatingTime, id",
                P("@From", From), P("@To", To), P("@Operator", Operator ?? ""), P("@OperatingForm", OperatingForm ?? ""), P("@OperatingType", OperatingType ?? ""));
        }
    }
}
