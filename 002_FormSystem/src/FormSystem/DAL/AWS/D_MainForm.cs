using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FormSystem.Model;
using FormSystem.Model.AWS;
using MySqlConnector;

namespace FormSystem.DAL.AWS
{
    public class D_MainForm : DalBase
    {
        private static readonly string WaitingSql = D_WorkOrder.OrderSql + " WHERE w.OrderState <> @Ended ORDER BY w.SortID, w.id";

        public D_MainForm()
        {
        }

        public D_MainForm(string connectionString)
            : base(connectionString)
        {
        }

        public DataTable GetMenuLevel()
        {
            return Query("SELECT MenuNo, MenuName, ParentMenuNo, SortID, IsAdvanced, LanguageWordCode FROM Menus ORDER BY SortID, MenuNo");
        }

        /// <summary>
        /// The orders left (started) and waiting (not started), in queue order.
        /// </summary>
        public DataTable GetWorkOrderList()
        {
            return Query(WaitingSql, P("@Ended", D_WorkOrder.Ended));
        }

        /// <summary>
        /// The last FinishRows finished orders, then the orders left and waiting; AllRows rows at
        /// most.
        /// </summary>
        public DataTable GetWorkOrderList(int FinishRows, int AllRows)
        {
            return Query("SELECT * FROM ((" + D_WorkOrder.OrderSql + " WHERE w.OrderState = @Ended ORDER BY w.FinishTime DESC, w.id DESC LIMIT @FinishRows) " +
                "UNION ALL (" + D_WorkOrder.OrderSql + " WHERE w.OrderState <> @Ended)) t ORDER BY t.OrderState = @Ended DESC, t.SortID, t.id LIMIT @AllRows",
                P("@Ended", D_WorkOrder.Ended), P("@FinishRows", FinishRows), P("@AllRows", AllRows));
        }

        /// <summary>
        /// The orders left and waiting, each with its progress (finished over target batches).
        /// </summary>
        public DataTable GetWorkOrderListNew()
        {
            DataTable dt = GetWorkOrderList();
            dt.Columns.Add("Progress", typeof(string));
            foreach (DataRow dr in dt.Rows)
                dr["Progress"] = (dr["FinishBatchNum"] == DBNull.Value ? "0" : dr["FinishBatchNum"].ToString()) + "/" + dr["TargetBatchNum"];
            return dt;
        }

        /// <summary>
        /// The process parameters of the order: its recipe's material steps with their weighing
        /// parameters.
        /// </summary>
        public DataTable GetWorkingParameter(string WorkOrderNo)
        {
            return Query("SELECT e.id, e.StepNo, e.MaterialNo, p.PartName, e.MaterialWeight, e.Speed1, e.DropDiff, e.Tolerance, e.Inch FROM WorkOrder w " +
                "JOIN FormulaEntry e ON e.MFormulaGUID = w.FormulaGUID LEFT JOIN Parts p ON p.PartNo = e.MaterialNo " +
                "WHERE w.WorkOrderNo = @WorkOrderNo ORDER BY e.StepNo, e.id", P("@WorkOrderNo", WorkOrderNo));
        }

        /// <summary>
        /// Stores each step's weighing parameters (by its id).
        /// </summary>
        public void UpdateWorkingParameter(List<FormulaEntryModel> lt)
        {
            InTransaction(execute =>
            {
                foreach (FormulaEntryModel fem in lt)
                    execute("UPDATE FormulaEntry SET Speed1 = @Speed1, DropDiff = @DropDiff, Tolerance = @Tolerance, Inch = @Inch, UpdateTime = NOW() WHERE id = @id",
                        new[] { P("@Speed1", fem.Speed1), P("@DropDiff", fem.DropDiff), P("@Tolerance", fem.Tolerance), P("@Inch", fem.Inch), P("@id", fem.id) });
            });
        }

        /// <summary>
        /// The first order not finished in queue order.
        /// </summary>
        public DataTable GetNextWorkOrder()
        {
            return Query(WaitingSql + " LIMIT 1", P("@Ended", D_WorkOrder.Ended));
        }

        /// <summary>
        /// Puts wo1 at the place sid2 of wo2; wo2 takes wo1's former place.
        /// </summary>
        public void UpdateSortIDForChaDan(string wo1, string wo2, int sid2)
        {
            InTransaction(execute =>
            {
                execute("UPDATE WorkOrder SET SortID = (SELECT s.SortID FROM (SELECT SortID FROM WorkOrder WHERE WorkOrderNo = @wo1) s) WHERE WorkOrderNo = @wo2",
                    new[] { P("@wo1", wo1), P("@wo2", wo2) });
                execute("UPDATE WorkOrder SET SortID = @sid2 WHERE WorkOrderNo = @wo1", new[] { P("@sid2", sid2), P("@wo1", wo1) });
            });
        }

        public void UpdateTargetBatchNum(string WorkOrderNo, string BatchNum)
        {
            Execute("UPDATE WorkOrder SET TargetBatchNum = @BatchNum, UpdateTime = NOW() WHERE WorkOrderNo = @WorkOrderNo",
                P("@BatchNum", BatchNum), P("@WorkOrderNo", WorkOrderNo));
        }

        /// <summary>
        /// The bucket that feeds the channel.
        /// </summary>
        public DataTable GetBucketNoForManualMode(int ChannelType, int ChannelNo)
        {
            return Query("SELECT c.MachineID, c.ChannelType, c.ChannelNo, b.id AS BucketID, b.AreaNo, b.BucketNo, b.MaterialNo, b.Stock FROM Channels c " +
                "JOIN Buckets b ON b.id = c.BucketID WHERE c.ChannelType = @ChannelType AND c.ChannelNo = @ChannelNo ORDER BY c.MachineID",
                P("@ChannelType", ChannelType), P("@ChannelNo", ChannelNo));
        }

        public void AddAlarmMsg(AlarmModel am)
        {
            new FormSystem.DAL.D_MainForm(ConnectionString).AddAlarmLog(am);
        }

        /// <summary>
        /// Inserts the table's rows into the database table of that name, columns by name, in one
        /// transaction.
        /// </summary>
        public void SaveDataTableToDB(string TableName, DataTable dt)
        {
            Func<string, string> quote = name => "`" + name.Replace("`", "``") + "`";
            List<DataColumn> columns = dt.Columns.Cast<DataColumn>().ToList();
            string sql = "INSERT INTO " + quote(TableName) + " (" + string.Join(", ", columns.Select(c => quote(c.ColumnName))) + ") VALUES (" +
                string.Join(", ", columns.Select(c => "@p" + c.Ordinal)) + ")";
            InTransaction(execute =>
            {
                foreach (DataRow dr in dt.Rows)
                    execute(sql, columns.Select(c => P("@p" + c.Ordinal, dr[c])).ToArray());
            });
        }
    }
}
