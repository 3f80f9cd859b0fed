/*
 * Totals completed batches per recipe over a time range: distinct orders, batch count and summed
 * weight.
 */
using System;
using System.Data;

namespace FormSystem.DAL.Forms
{
    public class D_Rpt_WeighingRecord : DalBase
    {
        public D_Rpt_WeighingRecord()
        {
        }

        public D_Rpt_WeighingRecord(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// What each recipe made between the times: its orders, batches and weight.
        /// </summary>
        public DataTable GetProductionStatistics(DateTime FromTime, DateTime ToTime)
        {
            // Both LEFT JOINs keep completions that have no matching order or recipe, and these
            // group together under a null FormulaCode. BETWEEN includes both times.
            return Query("SELECT f.FormulaCode, MAX(f.FormulaName) AS FormulaName, COUNT(DISTINCT c.WorkOrderNo) AS WorkOrders, COUNT(*) AS Batches, " +
                "SUM(c.BatchWeight) AS Weight FROM WorkOrderCompletion c LEFT JOIN WorkOrder w ON w.WorkOrderNo = c.WorkOrderNo " +
                "LEFT JOIN Formula f ON f.GUID = w.FormulaGUID WHERE c.CreateTime BETWEEN @FromTime AND @ToTime GROUP BY f.FormulaCode ORDER BY f.FormulaCode",
                P("@FromTime", FromTime), P("@ToTime", ToTime));
        }
    }
}
