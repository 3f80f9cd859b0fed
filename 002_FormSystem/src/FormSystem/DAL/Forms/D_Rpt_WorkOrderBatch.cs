using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using FormSystem.DAL.AWS;

namespace FormSystem.DAL.Forms
{
    public class D_Rpt_WorkOrderBatch : DalBase
    {
        /// <summary>
        /// The ProcessType of the high-speed mixer's process events.
        /// </summary>
        public const int HighSpeedProcessType = 1;

        private const string ProcessSql = "SELECT ID, WorkOrderNo, Batch, ProcessType, ProcessSN, AttributeGroup, AttributeID, AttributeName, AttributeValue, AttributeTime " +
            "FROM ProcessTypeRecord WHERE WorkOrderNo = @WorkOrderNo";

        private Dictionary<string, string> dicConfig;
        private Dictionary<string, Hashtable> dicLanguages;

        public D_Rpt_WorkOrderBatch()
        {
        }

        public D_Rpt_WorkOrderBatch(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// The config and language tables label the report's columns: dicConfig["Language"] picks
        /// the language table, which gives a column's caption by its name.
        /// </summary>
        public D_Rpt_WorkOrderBatch(string connectionString, Dictionary<string, string> dicConfig, Dictionary<string, Hashtable> dicLanguages)
            : base(connectionString)
        {
            this.dicConfig = dicConfig;
            this.dicLanguages = dicLanguages;
        }

        private DataTable Labelled(DataTable dt)
        {
            string language;
            Hashtable labels;
            if (dicConfig != null && dicLanguages != null && dicConfig.TryGetValue("Language", out language) && dicLanguages.TryGetValue(language, out labels))
            {
                foreach (DataColumn c in dt.Columns)
                {
                    if (labels.ContainsKey(c.ColumnName))
                        c.Caption = labels[c.ColumnName].ToString();
                }
            }
            return dt;
        }

        /// <summary>
        /// The orders of the filters (each open when empty or null) with their recipes.
        /// </summary>
        public DataTable GetWorkOrder(string WorkOrderNo, string FormulaCode, string FormulaName, DateTime? DateFrom, DateTime? DateTo)
        {
            return Labelled(Query(D_WorkOrder.OrderSql + " WHERE (@WorkOrderNo = '' OR w.WorkOrderNo = @WorkOrderNo) AND (@FormulaCode = '' OR f.FormulaCode = @FormulaCode) " +
                "AND (@FormulaName = '' OR f.FormulaName LIKE CONCAT('%', @FormulaName, '%')) AND (@DateFrom IS NULL OR w.CreateTime >= @DateFrom) " +
                "AND (@DateTo IS NULL OR w.CreateTime <= @DateTo) ORDER BY w.CreateTime, w.id", P("@WorkOrderNo", WorkOrderNo ?? ""), P("@FormulaCode", FormulaCode ?? ""),
                P("@FormulaName", FormulaName ?? ""), P("@DateFrom", DateFrom), P("@DateTo", DateTo)));
        }

        public DataTable GetWeighingRecord(string pWorkOrderNo, int pBatch)
        {
            return Labelled(Query(D_Reports.WeighingSql + " WHERE r.WorkOrderNo = @WorkOrderNo AND r.Batch = @Batch ORDER BY r.CreateTime, r.id",
                P("@WorkOrderNo", pWorkOrderNo), P("@Batch", pBatch)));
        }

        public DataTable GetWeighingRecordExport(string pWorkOrderNo)
        {
            return Labelled(Query(D_Reports.WeighingSql + " WHERE r.WorkOrderNo = @WorkOrderNo ORDER BY r.Batch, r.CreateTime, r.id", P("@WorkOrderNo", pWorkOrderNo)));
        }

        /// <summary>
        /// The alarms of the order (and batch, when given), with their texts.
        /// </summary>
        private DataTable Alarms(string workOrderNo, int? batch)
        {
            DataTable dt = Query("SELECT id, WorkOrderNo, Batch, AlarmGroup, AlarmCode, AlarmTime FROM AlarmLog WHERE WorkOrderNo = @WorkOrderNo " +
                "AND (@Batch IS NULL OR Batch = @Batch) ORDER BY AlarmTime, id", P("@WorkOrderNo", workOrderNo), P("@Batch", batch));
            return Labelled(D_WordBank_XML.AddAlarmTexts(dt));
        }

        public DataTable GetAlarm(string pWorkOrderNo, int pBatch)
        {
            return Alarms(pWorkOrderNo, pBatch);
        }

        public DataTable GetAlarmExport(string pWorkOrderNo)
        {
            return Alarms(pWorkOrderNo, null);
        }

        /// <summary>
        /// The batch's process events, in order.
        /// </summary>
        public DataTable GetProcess(string pWorkOrderNo, int pBatch)
        {
            return Labelled(Query(ProcessSql + " AND Batch = @Batch ORDER BY AttributeTime, ProcessSN, ID", P("@WorkOrderNo", pWorkOrderNo), P("@Batch", pBatch)));
        }

        /// <summary>
        /// The batch's events of the high-speed mixer (HighSpeedProcessType).
        /// </summary>
        public DataTable GetHighProcess(string pWorkOrderNo, int pBatch)
        {
            return Labelled(Query(ProcessSql + " AND Batch = @Batch AND ProcessType = @ProcessType ORDER BY AttributeTime, ProcessSN, ID",
                P("@WorkOrderNo", pWorkOrderNo), P("@Batch", pBatch), P("@ProcessType", HighSpeedProcessType)));
        }

        public DataTable GetProcessExport(string pWorkOrderNo)
        {
            return Labelled(Query(ProcessSql + " ORDER BY Batch, AttributeTime, ProcessSN, ID", P("@WorkOrderNo", pWorkOrderNo)));
        }

        /// <summary>
        /// The batch's start (its first weighing), finish (its completion, else its last weighing),
        /// the seconds between, its mixing time (seconds from its first to its last process event)
        /// and its actual total weight (what was weighed). Times are empty for a batch with none.
        /// </summary>
        public void GetBatchInfo(string pWorkOrderNo, int pBatch, ref string pStartTime, ref string pFinishTime, ref int pUseTime, ref double pMixTime, ref string pActualTotalWeight)
        {
            DataRow dr = Query("SELECT MIN(r.CreateTime) AS StartTime, IFNULL((SELECT MAX(c.CreateTime) FROM WorkOrderCompletion c WHERE c.WorkOrderNo = @WorkOrderNo " +
                "AND c.Batch = @Batch), MAX(r.CreateTime)) AS FinishTime, IFNULL(SUM(r.WeighingValue), 0) AS TotalWeight, " +
                "(SELECT IFNULL(TIMESTAMPDIFF(SECOND, MIN(AttributeTime), MAX(AttributeTime)), 0) FROM ProcessTypeRecord WHERE WorkOrderNo = @WorkOrderNo AND Batch = @Batch) AS MixTime " +
                "FROM WeighingRecord r WHERE r.WorkOrderNo = @WorkOrderNo AND r.Batch = @Batch", P("@WorkOrderNo", pWorkOrderNo), P("@Batch", pBatch)).Rows[0];
            pStartTime = dr["StartTime"] == DBNull.Value ? "" : ((DateTime)dr["StartTime"]).ToString("yyyy-MM-dd HH:mm:ss");
            pFinishTime = dr["FinishTime"] == DBNull.Value ? "" : ((DateTime)dr["FinishTime"]).ToString("yyyy-MM-dd HH:mm:ss");
            pUseTime = dr["StartTime"] == DBNull.Value ? 0 : (int)((DateTime)dr["FinishTime"] - (DateTime)dr["StartTime"]).TotalSeconds;
            pMixTime = Convert.ToDouble(dr["MixTime"]);
            pActualTotalWeight = dr["TotalWeight"].ToString();
        }
    }
}
