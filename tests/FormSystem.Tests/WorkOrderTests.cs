/*
 * Tests of the work order life cycle through B_WorkOrder and the AWS B_MainForm: numbering,
 * import, search by filter and line, plan and target changes, queue order, state changes and
 * main-screen data. Recipes, parts, buckets and orders are made through helpers in the formula and
 * material tests. Order reads back a work order's stored row after each step. OrderState is
 * compared as an integer with the D_WorkOrder constants and ProductionState values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FormSystem.BLL;
using FormSystem.BLL.AWS;
using FormSystem.DAL.AWS;
using FormSystem.Model;
using FormSystem.Model.AWS;
using Xunit;

namespace FormSystem.Tests
{
    [Collection("db")]
    public class WorkOrderTests
    {
        private readonly B_WorkOrder orders = new B_WorkOrder(Db.ConnectionString);
        private readonly FormSystem.BLL.AWS.B_MainForm main = new FormSystem.BLL.AWS.B_MainForm(Db.ConnectionString);

        /// <summary>
        /// Single throws unless exactly one row comes back, so a missing or duplicated order fails
        /// the test here.
        /// </summary>
        private DataRow Order(string workOrderNo)
        {
            return orders.GetUpdateWorkOrder(workOrderNo).Tables[0].Rows.Cast<DataRow>().Single();
        }

        private WorkOrderModel Model(string workOrderNo)
        {
            return new WorkOrderModel { WorkOrderNo = workOrderNo };
        }

        [Fact]
        public void Plan_GivesNewNumbersChecksBucketsAndImportsKnownRecipes()
        {
            // Two numbers in a row differ, and both start with WO followed by today's date as
            // yyyyMMdd.
            string a = orders.GetWorkOrderNo(), b = orders.GetWorkOrderNo();
            Assert.NotEqual(a, b);
            Assert.StartsWith("WO" + DateTime.Today.ToString("yyyyMMdd"), a);

            string inBucket = MaterialTests.NewPart(), noBucket = MaterialTests.NewPart();
            MaterialTests.NewBucket(inBucket);
            // ok uses only a part with a bucket. missing adds a part with no bucket, which makes
            // the bucket check fail.
            FormulaModel ok = FormulaTests.NewFormula(inBucket), missing = FormulaTests.NewFormula(inBucket, noBucket);
            Assert.True(orders.CheckBucketMaterial(new WorkOrderModel { FormulaGUID = ok.GUID }));
            Assert.False(orders.CheckBucketMaterial(new WorkOrderModel { FormulaGUID = missing.GUID }));

            string product = Db.Unique("PRD");
            // The import table has four columns. The row naming an unknown recipe is skipped, so
            // only one order is imported.
            DataTable dt = new DataTable();
            foreach (string c in new[] { "FormulaCode", "TargetBatchNum", "LineID", "ProductNo" })
                dt.Columns.Add(c);
            dt.Rows.Add(ok.FormulaCode, "3", "1", product);
            dt.Rows.Add("NoSuchRecipe", "3", "1", product);
            Assert.Equal(1, orders.ImportWorkOrder(dt));

            // The imported order is found by its unique product, carries the recipe's code and
            // starts as NotStarted.
            DataRow imported = orders.GetWorkOrder(product, null, null, new List<string>(), false).Rows.Cast<DataRow>().Single();
            Assert.Equal(ok.FormulaCode, imported["FormulaCode"]);
            Assert.Equal(D_WorkOrder.NotStarted, Convert.ToInt32(imported["OrderState"]));
        }

        [Fact]
        public void Find_GivesOrdersByFiltersRecipeAndLine()
        {
            string part = MaterialTests.NewPart();
            FormulaModel fm = FormulaTests.NewFormula(MaterialTests.NewPart(), MaterialTests.NewPart());
            // The extra entry at step 0 comes first, ahead of the helper's two parts. So the
            // detail steps read 0, 1, 2 and the first material is part.
            new B_Formula(Db.ConnectionString).AddFormulaEntry(new FormulaEntryModel { MFormulaGUID = fm.GUID, MaterialNo = part, MaterialWeight = 1, StepNo = 0 });
            string line = Db.Unique("L"), product = Db.Unique("PRD");
            string no = Db.Unique("WO");
            orders.AddWorkOrder(new WorkOrderModel { WorkOrderNo = no, FormulaGUID = fm.GUID, LineID = line, ProductNo = product, TargetBatchNum = 4 });

            // A start one hour ago finds the order and an end of yesterday excludes it. State list
            // 2 excludes it, while -1 and 0 include it.
            Assert.Single(orders.GetWorkOrder(product, DateTime.Now.AddHours(-1), null, new List<string>(), true).Rows);
            Assert.Empty(orders.GetWorkOrder(product, null, DateTime.Now.AddDays(-1), new List<string>(), false).Rows);
            Assert.Empty(orders.GetWorkOrder(product, null, null, new List<string> { "2" }, false).Rows);
            Assert.Single(orders.GetWorkOrder(product, null, null, new List<string> { "-1", "0" }, false).Rows);

            Assert.Equal(part, orders.GetFormulaEntry(fm.GUID).Rows[0]["MaterialNo"]);
            Assert.Equal(fm.FormulaCode, orders.GetWorkOrderFormula(no).Rows[0]["FormulaCode"]);

            string[] lines = { line, Db.Unique("L") };
            // The DataSet holds one table per line, named by the line id. The second line has an
            // empty table.
            Assert.Equal(no, orders.GetWorkOrder(lines).Tables[line].Rows[0]["WorkOrderNo"]);
            Assert.Empty(orders.GetWorkOrder(lines).Tables[lines[1]].Rows);
            Assert.Equal(4, Convert.ToInt32(orders.GetWorkOrderEach(lines).Tables[line].Rows[0]["TargetBatchNum"]));
            Assert.Equal(new[] { 0, 1, 2 }, orders.GetWorkOrderDetail(lines).Tables[line].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["StepNo"])));
            Assert.Equal(fm.FormulaCode, orders.GetUpdateWorkOrderEach(no).Tables[0].Rows[0]["FormulaCode"]);
            Assert.Equal(part, orders.GetUpdateFormulaDetail(no).Tables[0].Rows[0]["MaterialNo"]);

            // After the order ends, the product query with true as last argument and the per-line
            // list no longer show it.
            orders.EndWorkOrder(no);
            Assert.Empty(orders.GetWorkOrder(product, null, null, new List<string>(), true).Rows);
            Assert.Empty(orders.GetWorkOrder(lines).Tables[line].Rows);
        }

        [Fact]
        public void Change_StoresThePlanAndChecksTheTarget()
        {
            string part = MaterialTests.NewPart();
            int bucket = MaterialTests.NewBucket(part);
            FormulaModel fm = FormulaTests.NewFormula(part);
            string no = FormulaTests.NewWorkOrder(fm.GUID, 4);

            orders.UpdateWorkOrder(new WorkOrderModel { WorkOrderNo = no, FormulaGUID = fm.GUID, TargetBatchNum = 6, LotNo = "LOT7", LineID = "1" });
            Assert.Equal("LOT7", Order(no)["LotNo"]);
            // The target is passed as a string and reads back as 8.
            main.UpdateTargetBatchNum(no, "8");
            Assert.Equal(8, Convert.ToInt32(Order(no)["TargetBatchNum"]));

            // With 3 batches finished, a target of 3 is allowed and 2 is below finished.
            orders.UpdateFinishBatchNum(new WorkOrderModel { WorkOrderNo = no, FinishBatchNum = 3 });
            Assert.Equal(D_WorkOrder.TargetAllowed, orders.CanBeModifyTargetBatchNum(new WorkOrderModel { WorkOrderNo = no, TargetBatchNum = 3 }));
            Assert.Equal(D_WorkOrder.TargetBelowFinished, orders.CanBeModifyTargetBatchNum(new WorkOrderModel { WorkOrderNo = no, TargetBatchNum = 2 }));

            // 1.5 a batch: 3 batches left need 4.5.
            WorkOrderModel target = new WorkOrderModel { FormulaGUID = fm.GUID, TargetBatchNum = 6, FinishBatchNum = 3 };
            // The check fails until the bucket's stock is raised by what the remaining batches
            // need.
            Assert.False(orders.isTargetBatchNumOK(target));
            new B_BucketStockAdjust(Db.ConnectionString).SaveBucketStockAdjustment(new List<BucketStockAdjustmentModel> { new BucketStockAdjustmentModel { BucketID = bucket, AdjustWeight = 4.5m } });
            Assert.True(orders.isTargetBatchNumOK(target));

            // Once the order has ended, any new target gets TargetOrderEnded, even 9, which is
            // above finished.
            orders.UpdateWorkOrderState(new WorkOrderModel { WorkOrderNo = no, OrderState = (int)ProductionState.ProStart });
            orders.EndWorkOrder(no);
            Assert.Equal(D_WorkOrder.TargetOrderEnded, orders.CanBeModifyTargetBatchNum(new WorkOrderModel { WorkOrderNo = no, TargetBatchNum = 9 }));
        }

        [Fact]
        public void Order_SwapsTheQueueAndListsWhatIsLeft()
        {
            FormulaModel fm = FormulaTests.NewFormula();
            string a = FormulaTests.NewWorkOrder(fm.GUID), b = FormulaTests.NewWorkOrder(fm.GUID), c = FormulaTests.NewWorkOrder(fm.GUID);
            int idA = Convert.ToInt32(Order(a)["id"]), idB = Convert.ToInt32(Order(b)["id"]);

            // a gets -10 and b gets -20. b, with the lower value, is then next.
            orders.UpdateWorkOrderSort(idA, idB, -20, -10);
            Assert.Equal(-10, Convert.ToInt64(Order(a)["SortID"]));
            Assert.Equal(b, main.GetNextWorkOrder().Rows[0]["WorkOrderNo"]);

            long sortC = Convert.ToInt64(Order(c)["SortID"]);
            // c takes b's place at -20 and b takes c's old SortID, so c becomes next.
            main.UpdateSortIDForChaDan(c, b, -20);
            Assert.Equal(c, main.GetNextWorkOrder().Rows[0]["WorkOrderNo"]);
            Assert.Equal(sortC, Convert.ToInt64(Order(b)["SortID"]));

            // Once c ends, a at -10 is next and first in the list. c is gone from the list, and
            // the first remaining order shows progress 0 of 5.
            orders.UpdateWorkOrderState(new WorkOrderModel { WorkOrderNo = c, OrderState = (int)ProductionState.ProStart });
            orders.EndWorkOrder(c);
            Assert.Equal(a, main.GetNextWorkOrder().Rows[0]["WorkOrderNo"]);
            List<string> left = main.GetWorkOrderList().Rows.Cast<DataRow>().Select(r => r["WorkOrderNo"].ToString()).ToList();
            Assert.Equal(a, left[0]);
            Assert.Contains(b, left);
            Assert.DoesNotContain(c, left);
            Assert.Equal("0/5", main.GetWorkOrderListNew().Rows[0]["Progress"]);

            // This call returns three rows that still include the ended c, first, and then a.
            DataTable limited = main.GetWorkOrderList(1, 3);
            Assert.Equal(3, limited.Rows.Count);
            Assert.Equal(c, limited.Rows[0]["WorkOrderNo"]);
            Assert.Equal(a, limited.Rows[1]["WorkOrderNo"]);
        }

        [Fact]
        public void Produce_MovesTheOrderThroughItsStatesAndCountsBatches()
        {
            FormulaModel fm = FormulaTests.NewFormula();
            string no = FormulaTests.NewWorkOrder(fm.GUID);
            string id = Order(no)["id"].ToString();
            // A new order cannot be ended before it starts.
            Assert.False(orders.CanBeEndWorkOrder(no));

            // Starting stamps StartTime, and a started order can no longer be deleted.
            Assert.True(orders.UpdateWorkOrderState(new WorkOrderModel { WorkOrderNo = no, OrderState = (int)ProductionState.ProStart }));
            Assert.NotEqual(DBNull.Value, Order(no)["StartTime"]);
            Assert.False(orders.CanBeDeleteWorkOrder(id));

            // Each call adds one batch and its weight: 100 + 101 = 201 over 2 batches, leaving
            // state ProBatchUpt.
            Assert.True(orders.UpdateWorkOrderFinishBatch(new WorkOrderModel { WorkOrderNo = no, FinishWeight = 100 }));
            Assert.True(orders.UpdateWorkOrderFinishBatch(new WorkOrderModel { WorkOrderNo = no, FinishWeight = 101 }));
            DataRow row = Order(no);
            Assert.Equal(2, Convert.ToInt32(row["FinishBatchNum"]));
            Assert.Equal(201m, (decimal)row["FinishWeight"]);
            Assert.Equal((int)ProductionState.ProBatchUpt, Convert.ToInt32(row["OrderState"]));

            // Resetting makes the order deletable again. A state update for an unknown order
            // returns false.
            Assert.True(orders.UpdateWorkOrderResetState(Model(no)));
            Assert.True(orders.CanBeDeleteWorkOrder(id));
            Assert.False(orders.UpdateWorkOrderState(new WorkOrderModel { WorkOrderNo = Db.Unique("WO"), OrderState = 0 }));

            // After a restart the order can end. Ending sets ProEnd and FinishTime, after which it
            // cannot end again.
            orders.UpdateWorkOrderState(new WorkOrderModel { WorkOrderNo = no, OrderState = (int)ProductionState.ProStart });
            Assert.True(orders.CanBeEndWorkOrder(no));
            orders.EndWorkOrder(no);
            Assert.Equal((int)ProductionState.ProEnd, Convert.ToInt32(Order(no)["OrderState"]));
            Assert.NotEqual(DBNull.Value, Order(no)["FinishTime"]);
            Assert.False(orders.CanBeEndWorkOrder(no));

            string waiting = FormulaTests.NewWorkOrder(fm.GUID);
            string waitingID = Order(waiting)["id"].ToString();
            // An order that never started can be deleted, and its row is then gone.
            Assert.True(orders.CanBeDeleteWorkOrder(waitingID));
            orders.DeleteWorkOrder(waitingID);
            Assert.Empty(orders.GetUpdateWorkOrder(waiting).Tables[0].Rows);
        }

        [Fact]
        public void MainScreen_ParametersChannelsAlarmsTablesAndRefresh()
        {
            string part = MaterialTests.NewPart();
            int bucket = MaterialTests.NewBucket(part);
            FormulaModel fm = FormulaTests.NewFormula(part);
            string no = FormulaTests.NewWorkOrder(fm.GUID);

            // The recipe has one entry, so parameters are updated by that entry's id and Speed1
            // reads back as 70.
            DataTable parameters = main.GetWorkingParameter(no);
            int entry = Convert.ToInt32(parameters.Rows.Cast<DataRow>().Single()["id"]);
            main.UpdateWorkingParameter(new List<FormulaEntryModel> { new FormulaEntryModel { id = entry, Speed1 = 70, DropDiff = 0.1m, Tolerance = 0.02m, Inch = 150 } });
            Assert.Equal(70m, (decimal)main.GetWorkingParameter(no).Rows[0]["Speed1"]);

            // The channel made for the bucket leads manual mode to the bucket's part.
            int channelNo = MaterialTests.NewChannel(1, 3, bucket);
            Assert.Equal(part, main.GetBucketNoForManualMode(3, channelNo).Rows[0]["MaterialNo"]);

            string group = Db.Unique("G");
            DateTime t = new DateTime(2026, 5, 1, 9, 0, 0);
            // One alarm is written through AddAlarmMsg and one through a bulk save of a table
            // whose columns are named after the AlarmLog columns. Both come back as W5002 then
            // W5001, matching their times.
            main.AddAlarmMsg(new AlarmModel { AlarmGroup = group, AlarmCode = "W5002", AlarmTime = t, WorkOrderNo = no });
            DataTable rows = new DataTable();
            rows.Columns.Add("AlarmGroup");
            rows.Columns.Add("AlarmCode");
            rows.Columns.Add("AlarmTime", typeof(DateTime));
            rows.Rows.Add(group, "W5001", t.AddMinutes(1));
            main.SaveDataTableToDB("AlarmLog", rows);
            DataTable alarms = new B_WordBank(Db.ConnectionString).GetAlarmLog(t, t.AddHours(1), group);
            Assert.Equal(new[] { "W5002", "W5001" }, alarms.Rows.Cast<DataRow>().Select(r => r["AlarmCode"].ToString()));

            int refreshed = 0;
            // RefreshWorkOrder is a static event, so the handler is removed before the check to
            // keep other tests from running it. One refresh raises it once.
            FormSystem.BLL.AWS.B_MainForm.ParamEventArgs handler = () => refreshed++;
            FormSystem.BLL.AWS.B_MainForm.RefreshWorkOrder += handler;
            FormSystem.BLL.AWS.B_MainForm.RefreshWorkOrderList();
            FormSystem.BLL.AWS.B_MainForm.RefreshWorkOrder -= handler;
            Assert.Equal(1, refreshed);
        }
    }
}
