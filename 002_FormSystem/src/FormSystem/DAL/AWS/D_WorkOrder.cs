using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FormSystem.Model;
using MySqlConnector;

namespace FormSystem.DAL.AWS
{
    public class D_WorkOrder : DalBase
    {
        /// <summary>
        /// The state of an order not started yet; the others are ProductionState's.
        /// </summary>
        public const int NotStarted = -1;

        /// <summary>
        /// CanBeModifyTargetBatchNum's answers.
        /// </summary>
        public const int TargetAllowed = 0;
        public const int TargetBelowFinished = 1;
        public const int TargetOrderEnded = 2;

        internal const int Started = (int)ProductionState.ProStart;
        internal const int BatchUpdated = (int)ProductionState.ProBatchUpt;
        internal const int Ended = (int)ProductionState.ProEnd;

        private const string WorkOrderColumns = "BU_Code, WorkOrderNo, FormDate, FormDate2, LineID, ProductNo, FormulaGUID, OrderBatchNum, OrderWeight, MachineID, " +
            "TargetBatchNum, FinishBatchNum, FinishWeight, StartTime, FinishTime, OrderState, CreateTime, UpdateTime, SortID, RejectsWeight, LotNo";

        /// <summary>
        /// The orders with their recipes' code and name.
        /// </summary>
        internal static readonly string OrderSql = "SELECT w.id, w." + WorkOrderColumns.Replace(", ", ", w.") + ", f.FormulaCode, f.FormulaName " +
            "FROM WorkOrder w LEFT JOIN Formula f ON f.GUID = w.FormulaGUID";

        /// <summary>
        /// What each order makes and how far it is.
        /// </summary>
        private const string EachSql = "SELECT w.id, w.WorkOrderNo, w.LineID, w.ProductNo, w.LotNo, f.FormulaCode, w.TargetBatchNum, w.FinishBatchNum, " +
            "w.FinishWeight, w.OrderState, w.SortID FROM WorkOrder w LEFT JOIN Formula f ON f.GUID = w.FormulaGUID";

        /// <summary>
        /// Each order's recipe materials.
        /// </summary>
        private const string DetailSql = "SELECT w.WorkOrderNo, w.LineID, e.id AS EntryID, e.StepNo, e.ScaleNo, e.MaterialNo, p.PartName, e.MaterialWeight, " +
            "e.Speed1, e.DropDiff, e.Tolerance, e.Inch FROM WorkOrder w JOIN FormulaEntry e ON e.MFormulaGUID = w.FormulaGUID LEFT JOIN Parts p ON p.PartNo = e.MaterialNo";

        public D_WorkOrder()
        {
        }

        public D_WorkOrder(string connectionString)
            : base(connectionString)
        {
        }

        #region Plan

        /// <summary>
        /// A new number each call: WO, the date and the day's sequence number.
        /// </summary>
        public string GetWorkOrderNo()
        {
            object seq = Scalar("INSERT INTO WorkOrderNoSeq (Day, Seq) VALUES (CURDATE(), LAST_INSERT_ID(1)) " +
                "ON DUPLICATE KEY UPDATE Seq = LAST_INSERT_ID(Seq + 1); SELECT LAST_INSERT_ID()");
            return "WO" + DateTime.Today.ToString("yyyyMMdd") + Convert.ToInt64(seq).ToString("0000");
        }

        /// <summary>
        /// True when every material of the order's recipe is in a bucket.
        /// </summary>
        public bool CheckBucketMaterial(WorkOrderModel wom)
        {
            return !Exists("SELECT 1 FROM FormulaEntry e WHERE e.MFormulaGUID = @GUID AND NOT EXISTS (SELECT 1 FROM Buckets b WHERE b.MaterialNo = e.MaterialNo)",
                P("@GUID", wom.FormulaGUID));
        }

        /// <summary>
        /// Adds the order, not started unless its state says otherwise, last in the queue unless
        /// it has a SortID.
        /// </summary>
        public void AddWorkOrder(WorkOrderModel wom)
        {
            Execute("INSERT INTO WorkOrder (" + WorkOrderColumns + ") SELECT @BU_Code, @WorkOrderNo, @FormDate, @FormDate2, @LineID, @ProductNo, @FormulaGUID, " +
                "@OrderBatchNum, @OrderWeight, @MachineID, @TargetBatchNum, IFNULL(@FinishBatchNum, 0), @FinishWeight, @StartTime, @FinishTime, @OrderState, " +
                "@CreateTime, @UpdateTime, CASE WHEN @SortID > 0 THEN @SortID ELSE (SELECT IFNULL(MAX(SortID), 0) + 1 FROM WorkOrder) END, @RejectsWeight, @LotNo FROM DUAL",
                P("@BU_Code", wom.BU_Code), P("@WorkOrderNo", wom.WorkOrderNo), P("@FormDate", wom.FormDate), P("@FormDate2", wom.FormDate2), P("@LineID", wom.LineID),
                P("@ProductNo", wom.ProductNo), P("@FormulaGUID", wom.FormulaGUID), P("@OrderBatchNum", wom.OrderBatchNum), P("@OrderWeight", wom.OrderWeight),
                P("@MachineID", wom.MachineID), P("@TargetBatchNum", wom.TargetBatchNum), P("@FinishBatchNum", wom.FinishBatchNum), P("@FinishWeight", wom.FinishWeight),
                P("@StartTime", wom.StartTime), P("@FinishTime", wom.FinishTime), P("@OrderState", wom.OrderState ?? NotStarted), P("@CreateTime", wom.CreateTime),
                P("@UpdateTime", wom.UpdateTime), P("@SortID", wom.SortID), P("@RejectsWeight", wom.RejectsWeight), P("@LotNo", wom.LotNo));
        }

        /// <summary>
        /// Adds an order for each row (columns FormulaCode, TargetBatchNum, LineID, ProductNo)
        /// whose recipe is known, under a new number; returns how many it took.
        /// </summary>
        public int ImportWorkOrder(DataTable dt)
        {
            int taken = 0;
            foreach (DataRow dr in dt.Rows)
            {
                object guid = Scalar("SELECT GUID FROM Formula WHERE FormulaCode = @FormulaCode", P("@FormulaCode", dr["FormulaCode"].ToString()));
                if (guid == null)
                    continue;
                AddWorkOrder(new WorkOrderModel
                {
                    WorkOrderNo = GetWorkOrderNo(),
                    FormulaGUID = guid.ToString(),
                    TargetBatchNum = Convert.ToInt32(dr["TargetBatchNum"]),
                    LineID = dr["LineID"].ToString(),
                    ProductNo = dr["ProductNo"].ToString()
                });
                taken++;
            }
            return taken;
        }

        #endregion

        #region Find

        /// <summary>
        /// The orders of the product (every product when empty) created between the dates (an
        /// open side when null), in the states listed (every state when the list is empty);
        /// isDefault keeps only the orders not ended.
        /// </summary>
        public DataTable GetWorkOrder(string ProductNo, DateTime? DateF, DateTime? dateT, List<string> ltState, bool isDefault)
        {
            List<MySqlParameter> ps = new List<MySqlParameter> { P("@ProductNo", ProductNo ?? ""), P("@DateF", DateF), P("@DateT", dateT), P("@Ended", Ended) };
            string states = ltState == null || ltState.Count == 0 ? "" : " AND w.OrderState IN (" + InList("State", ltState, ps) + ")";
            return Query(OrderSql + " WHERE (@ProductNo = '' OR w.ProductNo = @ProductNo) AND (@DateF IS NULL OR w.CreateTime >= @DateF) " +
                "AND (@DateT IS NULL OR w.CreateTime <= @DateT)" + states + (isDefault ? " AND w.OrderState <> @Ended" : "") + " ORDER BY w.SortID, w.id", ps.ToArray());
        }

        /// <summary>
        /// The recipe's material steps, with each material's name and bucket.
        /// </summary>
        public DataTable GetFormulaEntry(string FGUID)
        {
            return Query("SELECT e.id, e.MFormulaGUID, e.StepNo, e.ScaleNo, e.MaterialNo, p.PartName, e.MaterialWeight, " +
                "(SELECT MIN(b.BucketNo) FROM Buckets b WHERE b.MaterialNo = e.MaterialNo) AS BucketNo FROM FormulaEntry e " +
                "LEFT JOIN Parts p ON p.PartNo = e.MaterialNo WHERE e.MFormulaGUID = @GUID ORDER BY e.StepNo, e.id", P("@GUID", FGUID));
        }

        /// <summary>
        /// The order's recipe.
        /// </summary>
        public DataTable GetWorkOrderFormula(string WorkOrderNo)
        {
            return Query("SELECT w.WorkOrderNo, f.GUID, f.FormulaCode, f.FormulaName, f.FormulaGroupNo, f.ProcessID FROM WorkOrder w " +
                "JOIN Formula f ON f.GUID = w.FormulaGUID WHERE w.WorkOrderNo = @WorkOrderNo", P("@WorkOrderNo", WorkOrderNo));
        }

        /// <summary>
        /// Within each order, the detail rows in step order.
        /// </summary>
        private const string DetailOrder = ", e.StepNo, e.id";

        /// <summary>
        /// One table per line, named after it: the line's orders not ended, in queue order, then
        /// in the order thenBy adds.
        /// </summary>
        private DataSet PerLine(string sql, string[] lines, string thenBy = "")
        {
            DataSet ds = new DataSet();
            foreach (string line in lines)
            {
                DataTable dt = Query(sql + " WHERE w.LineID = @LineID AND w.OrderState <> @Ended ORDER BY w.SortID, w.id" + thenBy, P("@LineID", line), P("@Ended", Ended));
                dt.TableName = line;
                ds.Tables.Add(dt);
            }
            return ds;
        }

        /// <summary>
        /// The one order, as a DataSet of one table, in the order thenBy adds.
        /// </summary>
        private DataSet OneOrder(string sql, string workOrderNo, string thenBy = "")
        {
            return QuerySet(sql + " WHERE w.WorkOrderNo = @WorkOrderNo ORDER BY w.id" + thenBy, P("@WorkOrderNo", workOrderNo));
        }

        public DataSet GetWorkOrder(string[] LineNo)
        {
            return PerLine(OrderSql, LineNo);
        }

        public DataSet GetWorkOrderEach(string[] LineNo)
        {
            return PerLine(EachSql, LineNo);
        }

        public DataSet GetWorkOrderDetail(string[] LineNo)
        {
            return PerLine(DetailSql, LineNo, DetailOrder);
        }

        public DataSet GetUpdateWorkOrder(string strWorkOrderNo)
        {
            return OneOrder(OrderSql, strWorkOrderNo);
        }

        public DataSet GetUpdateWorkOrderEach(string strWorkOrderNo)
        {
            return OneOrder(EachSql, strWorkOrderNo);
        }

        public DataSet GetUpdateFormulaDetail(string strWorkOrderNo)
        {
            return OneOrder(DetailSql, strWorkOrderNo, DetailOrder);
        }

        #endregion

        #region Change

        /// <summary>
        /// Stores the order's plan (found by its number).
        /// </summary>
        public void UpdateWorkOrder(WorkOrderModel wom)
        {
            Execute("UPDATE WorkOrder SET BU_Code = @BU_Code, FormDate = @FormDate, FormDate2 = @FormDate2, LineID = @LineID, ProductNo = @ProductNo, " +
                "FormulaGUID = @FormulaGUID, OrderBatchNum = @OrderBatchNum, OrderWeight = @OrderWeight, MachineID = @MachineID, TargetBatchNum = @TargetBatchNum, " +
                "LotNo = @LotNo, UpdateTime = NOW() WHERE WorkOrderNo = @WorkOrderNo",
                P("@BU_Code", wom.BU_Code), P("@FormDate", wom.FormDate), P("@FormDate2", wom.FormDate2), P("@LineID", wom.LineID), P("@ProductNo", wom.ProductNo),
                P("@FormulaGUID", wom.FormulaGUID), P("@OrderBatchNum", wom.OrderBatchNum), P("@OrderWeight", wom.OrderWeight), P("@MachineID", wom.MachineID),
                P("@TargetBatchNum", wom.TargetBatchNum), P("@LotNo", wom.LotNo), P("@WorkOrderNo", wom.WorkOrderNo));
        }

        /// <summary>
        /// TargetOrderEnded for an ended order, TargetBelowFinished for a target below the batches
        /// already made, else TargetAllowed.
        /// </summary>
        public int CanBeModifyTargetBatchNum(WorkOrderModel wom)
        {
            return Convert.ToInt32(Scalar("SELECT CASE WHEN OrderState = @Ended THEN @OrderEnded WHEN @Target < IFNULL(FinishBatchNum, 0) THEN @BelowFinished " +
                "ELSE @Allowed END FROM WorkOrder WHERE WorkOrderNo = @WorkOrderNo", P("@Ended", Ended), P("@OrderEnded", TargetOrderEnded),
                P("@Target", wom.TargetBatchNum), P("@BelowFinished", TargetBelowFinished), P("@Allowed", TargetAllowed), P("@WorkOrderNo", wom.WorkOrderNo)) ?? TargetAllowed);
        }

        /// <summary>
        /// True when the buckets hold enough of each material of the recipe for the batches left
        /// to the target.
        /// </summary>
        public bool isTargetBatchNumOK(WorkOrderModel wom)
        {
            return !Exists("SELECT 1 FROM FormulaEntry e WHERE e.MFormulaGUID = @GUID GROUP BY e.MaterialNo " +
                "HAVING SUM(e.MaterialWeight) * (@Target - @Finished) > (SELECT IFNULL(SUM(b.Stock), 0) FROM Buckets b WHERE b.MaterialNo = e.MaterialNo)",
                P("@GUID", wom.FormulaGUID), P("@Target", wom.TargetBatchNum ?? 0), P("@Finished", wom.FinishBatchNum ?? 0));
        }

        #endregion

        #region Order

        /// <summary>
        /// Swaps two orders in the queue: id1 takes SortID2 and id2 takes SortID1.
        /// </summary>
        public void UpdateWorkOrderSort(int id1, int id2, int SortID1, int SortID2)
        {
            InTransaction(execute =>
            {
                execute("UPDATE WorkOrder SET SortID = @SortID WHERE id = @id", new[] { P("@SortID", SortID2), P("@id", id1) });
                execute("UPDATE WorkOrder SET SortID = @SortID WHERE id = @id", new[] { P("@SortID", SortID1), P("@id", id2) });
            });
        }

        #endregion

        #region Produce

        /// <summary>
        /// Moves the order to its model's state; it starts (StartTime) on the first ProStart and
        /// ends (FinishTime) on ProEnd.
        /// </summary>
        public bool UpdateWorkOrderState(WorkOrderModel workOrderModel)
        {
            return Execute("UPDATE WorkOrder SET OrderState = @State, StartTime = CASE WHEN @State = @Started THEN IFNULL(StartTime, NOW()) ELSE StartTime END, " +
                "FinishTime = CASE WHEN @State = @Ended THEN NOW() ELSE FinishTime END, UpdateTime = NOW() WHERE WorkOrderNo = @WorkOrderNo",
                P("@State", workOrderModel.OrderState), P("@Started", Started), P("@Ended", Ended), P("@WorkOrderNo", workOrderModel.WorkOrderNo)) > 0;
        }

        /// <summary>
        /// Takes the order back to not started.
        /// </summary>
        public bool UpdateWorkOrderResetState(WorkOrderModel workOrderModel)
        {
            return Execute("UPDATE WorkOrder SET OrderState = @NotStarted, FinishTime = NULL, UpdateTime = NOW() WHERE WorkOrderNo = @WorkOrderNo",
                P("@NotStarted", NotStarted), P("@WorkOrderNo", workOrderModel.WorkOrderNo)) > 0;
        }

        /// <summary>
        /// Sets the order's finished batches (and weight, when given).
        /// </summary>
        public void UpdateFinishBatchNum(WorkOrderModel wom)
        {
            Execute("UPDATE WorkOrder SET FinishBatchNum = @FinishBatchNum, FinishWeight = IFNULL(@FinishWeight, FinishWeight), UpdateTime = NOW() " +
                "WHERE WorkOrderNo = @WorkOrderNo", P("@FinishBatchNum", wom.FinishBatchNum), P("@FinishWeight", wom.FinishWeight), P("@WorkOrderNo", wom.WorkOrderNo));
        }

        internal const string FinishBatchSql = "UPDATE WorkOrder SET FinishBatchNum = IFNULL(FinishBatchNum, 0) + 1, " +
            "FinishWeight = IFNULL(FinishWeight, 0) + IFNULL(@Weight, 0), OrderState = @BatchUpdated, UpdateTime = NOW() WHERE WorkOrderNo = @WorkOrderNo";

        internal static MySqlParameter[] FinishBatchParameters(string workOrderNo, decimal? weight)
        {
            return new[] { P("@Weight", weight), P("@BatchUpdated", BatchUpdated), P("@WorkOrderNo", workOrderNo) };
        }

        /// <summary>
        /// Counts one more finished batch of the model's weight; the order is then ProBatchUpt.
        /// </summary>
        public bool UpdateWorkOrderFinishBatch(WorkOrderModel workOrderModel)
        {
            return Execute(FinishBatchSql, FinishBatchParameters(workOrderModel.WorkOrderNo, workOrderModel.FinishWeight)) > 0;
        }

        /// <summary>
        /// True for an order started and not ended.
        /// </summary>
        public bool CanBeEndWorkOrder(string strWorkOrderNo)
        {
            return Exists("SELECT 1 FROM WorkOrder WHERE WorkOrderNo = @WorkOrderNo AND OrderState IN (@Started, @BatchUpdated)",
                P("@WorkOrderNo", strWorkOrderNo), P("@Started", Started), P("@BatchUpdated", BatchUpdated));
        }

        public void EndWorkOrder(string strWorkOrderNo)
        {
            UpdateWorkOrderState(new WorkOrderModel { WorkOrderNo = strWorkOrderNo, OrderState = Ended });
        }

        /// <summary>
        /// Not once production started.
        /// </summary>
        public bool CanBeDeleteWorkOrder(string ID)
        {
            return Exists("SELECT 1 FROM WorkOrder WHERE id = @id AND OrderState = @NotStarted", P("@id", ID), P("@NotStarted", NotStarted));
        }

        public void DeleteWorkOrder(string ID)
        {
            Execute("DELETE FROM WorkOrder WHERE id = @id", P("@id", ID));
        }

        #endregion
    }
}
