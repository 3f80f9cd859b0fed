/*
 * Lists finished batches with their order and recipe, filtered by the model, either as a total
 * count, one page or all rows. RecordSql and Filters are shared by all three, so the count and the
 * pages describe the same set.
 */
using System;
using System.Data;
using FormSystem.Model;
using MySqlConnector;

namespace FormSystem.DAL.Forms
{
    public class D_Rpt_DischargeComplete : DalBase
    {
        /// <summary>
        /// The finished batches of the model's filters.
        /// </summary>
        private const string RecordSql = " FROM WorkOrderCompletion c LEFT JOIN WorkOrder w ON w.WorkOrderNo = c.WorkOrderNo LEFT JOIN Formula f ON f.GUID = w.FormulaGUID " +
            "WHERE (@WorkOrderNo = '' OR c.WorkOrderNo = @WorkOrderNo) AND (@FormulaCode = '' OR f.FormulaCode = @FormulaCode) " +
            "AND (@DateFrom IS NULL OR c.CreateTime >= @DateFrom) AND (@DateTo IS NULL OR c.CreateTime <= @DateTo)";

        private const string ColumnsSql = "SELECT c.id, c.WorkOrderNo, f.FormulaCode, f.FormulaName, c.Batch, c.BatchWeight, c.CreateTime";

        public D_Rpt_DischargeComplete()
        {
        }

        public D_Rpt_DischargeComplete(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// Empty or null order and recipe filters, and null dates, leave that filter open. Offset
        /// is (page − 1) × size, floored at 0: page 3 of size 20 starts at row 40, and page 0
        /// starts at row 0.
        /// </summary>
        private static MySqlParameter[] Filters(DischargeCompleteRecordModel model)
        {
            return new[] { P("@WorkOrderNo", model.WorkOrderNo ?? ""), P("@FormulaCode", model.FormulaCode ?? ""), P("@DateFrom", model.DateFrom), P("@DateTo", model.DateTo),
                P("@Offset", Math.Max(model.PageIndex - 1, 0) * model.PageSize), P("@PageSize", model.PageSize) };
        }

        public int GetDischargeCompleteRecordTotalCount(DischargeCompleteRecordModel model)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*)" + RecordSql, Filters(model)));
        }

        /// <summary>
        /// The model's page of the filtered rows.
        /// </summary>
        public DataTable GetDischargeCompleteRecordByPage(DischargeCompleteRecordModel model)
        {
            // Rows with the same CreateTime are ordered by id.
            return Query(ColumnsSql + RecordSql + " ORDER BY c.CreateTime, c.id LIMIT @PageSize OFFSET @Offset", Filters(model));
        }

        public DataTable GetDischargeCompleteRecord(DischargeCompleteRecordModel model)
        {
            // Returns every filtered row, in the same order the pages follow.
            return Query(ColumnsSql + RecordSql + " ORDER BY c.CreateTime, c.id", Filters(model));
        }
    }
}
