/*
 * Tests the report queries of B_Reports and the B_Rpt_* classes on data written through the
 * business layer: weighings, rechecks, barcodes, main material, stock additions, operation and
 * alarm logs, TRS data, output analyses, data collection curves, discharge pages and per-batch
 * details. WeighedOrder and Complete build the orders and batch completions the reports read.
 * Before and After bracket rows written during the run. Tests about output over time use fixed
 * past timestamps instead, so rows written at run time fall outside their ranges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using FormSystem.BLL.AWS;
using FormSystem.BLL.Forms;
using FormSystem.DAL.AWS;
using FormSystem.Model;
using FormSystem.Model.AWS;
using Xunit;

namespace FormSystem.Tests
{
    [Collection("db")]
    public class ReportTests
    {
        private readonly B_Reports reports = new B_Reports(Db.ConnectionString);
        private readonly B_WeighingRecord weighing = new B_WeighingRecord(Db.ConnectionString);
        /// <summary>
        /// These are static, so they are set once for the class, one hour either side of its first
        /// use. Every row written during the run falls between them.
        /// </summary>
        private static readonly DateTime Before = DateTime.Now.AddHours(-1), After = DateTime.Now.AddHours(1);

        /// <summary>
        /// An order of a new recipe (named "Report recipe"); with a bucket material weighed 2.5 and
        /// a rubber one 7.5 (barcode RB1) in batch 1, and 2 of the bucket material in batch 2.
        /// </summary>
        private string WeighedOrder(out FormulaModel fm, out string part)
        {
            part = MaterialTests.NewPart();
            // Next's upper bound is exclusive, so the bucket number has six digits, from 100000 to
            // 999999.
            int bucketNo = new Random().Next(100000, 1000000);
            new B_TanksConfig(Db.ConnectionString).AddBucketNo(new BucketsModel { AreaNo = 1, BucketNo = bucketNo.ToString(), MaterialNo = part });
            // The recipe name starts with "Report recipe" and ends with a fresh suffix, so the
            // name filter used below can find it.
            fm = new FormulaModel { FormulaCode = Db.Unique("F"), FormulaName = "Report recipe " + Db.Unique("") };
            new B_Formula(Db.ConnectionString).AddFormula(fm);
            string wo = FormulaTests.NewWorkOrder(fm.GUID);
            // Batch 1 totals 2.5 + 7.5 = 10, and batch 2 totals 2. These totals give the fractions
            // checked in the first report test.
            weighing.AddWeighingRecord(new List<WeighingRecordModel>
            {
                new WeighingRecordModel { WorkOrderNo = wo, Batch = 1, StepNo = 1, MaterialNo = part, WeighingValue = 2.5m, AreaNo = 1, BucketNo = bucketNo },
                new WeighingRecordModel { WorkOrderNo = wo, Batch = 1, StepNo = 2, MaterialNo = "RUBBER", WeighingValue = 7.5m, Barcode = "RB1" },
                new WeighingRecordModel { WorkOrderNo = wo, Batch = 2, StepNo = 1, MaterialNo = part, WeighingValue = 2m, AreaNo = 1, BucketNo = bucketNo }
            });
            return wo;
        }

        private static List<string> Column(DataTable dt, string column)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToList();
        }

        [Fact]
        public void Reports_WeighingsByFiltersRubberFractionsRechecksAndBarcodes()
        {
            FormulaModel fm;
            string part;
            string wo = WeighedOrder(out fm, out part);

            // With no filters, all three weighings come back.
            Assert.Equal(3, reports.GetWeighingRecord(wo, null, null, "", "", false).Rows.Count);
            // With a start time, the recipe code, a partial name and the last flag set, two of the
            // three rows are returned.
            Assert.Equal(2, reports.GetWeighingRecord(wo, Before, null, fm.FormulaCode, "Report recipe", true).Rows.Count);
            // An end time of Before excludes every row just written.
            Assert.Empty(reports.GetWeighingRecord(wo, null, Before, "", "", false).Rows);
            // A name that does not match returns nothing, even with the right code.
            Assert.Empty(reports.GetWeighingRecord("", null, null, fm.FormulaCode, "No such name", false).Rows);

            DataTable fractions = reports.GetFractionalWeighingRecord(wo, null, After, "", false);
            // Each weight is divided by its batch total: 2.5/10 = 0.25, 7.5/10 = 0.75 and 2/2 = 1.
            Assert.Equal(new[] { 0.25m, 0.75m, 1m }, fractions.Rows.Cast<DataRow>().Select(r => Math.Round((decimal)r["Fraction"], 2)));
            Assert.Equal(1m, (decimal)reports.GetFractionalWeighingRecord(wo, null, null, "", true).Rows[0]["Fraction"]);

            weighing.AddWeighingRecheckRecord(new List<WeighingRecheckRecordModel> { new WeighingRecheckRecordModel { WorkOrderNo = wo, Batch = 1, WeighingValue = 2.5m, RecheckingValue = 2.4m } });
            DataRow recheck = reports.GetWeighingRecheckRecord(wo, Before, After, fm.FormulaCode, "").Rows.Cast<DataRow>().Single();
            // Difference is the recheck value minus the weighed value: 2.4 - 2.5 = -0.1.
            Assert.Equal(-0.1m, (decimal)recheck["Difference"]);

            // Only the rubber weighing had a barcode, so only RB1 is listed.
            Assert.Equal(new[] { "RB1" }, Column(reports.GetPrintBarcode(wo, Before, After, ""), "Barcode"));
        }

        [Fact]
        public void Reports_MainMaterialGroupingsAndMaterialStoring()
        {
            FormulaModel fm;
            string part;
            string wo = WeighedOrder(out fm, out part);

            // Grouped by material, the part's two weighings sum to 2.5 + 2 = 4.5. The D_Reports
            // constants choose the grouping, and GroupKey then holds the work order or the day.
            DataRow byMaterial = reports.GetMainMaterialRecord(Before, After, D_Reports.MainMaterialByMaterial, part).Rows.Cast<DataRow>().Single();
            Assert.Equal(4.5m, (decimal)byMaterial["Weight"]);
            Assert.Equal(wo, reports.GetMainMaterialRecord(Before, After, D_Reports.MainMaterialByWorkOrder, part).Rows[0]["GroupKey"]);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Convert.ToDateTime(reports.GetMainMaterialRecord(Before, After, D_Reports.MainMaterialByDay, part).Rows[0]["GroupKey"]).ToString("yyyy-MM-dd"));

            int bucket = MaterialTests.NewBucket(part);
            // A +5 stock adjustment shows in GetMaterialStoring with Source "Adjust".
            new B_BucketStockAdjust(Db.ConnectionString).SaveBucketStockAdjustment(new List<BucketStockAdjustmentModel> { new BucketStockAdjustmentModel { BucketID = bucket, AdjustWeight = 5, Operator = "op" } });
            DataRow stored = reports.GetMaterialStoring().Select("MaterialNo = '" + part + "'").Single();
            Assert.Equal(5m, (decimal)stored["Weight"]);
            Assert.Equal("Adjust", stored["Source"]);
        }

        [Fact]
        public void Reports_OperationLogAlarmsAndTekremaData()
        {
            string op = Db.Unique("op");
            new B_AppConfig(Db.ConnectionString).AddOperationLog(new OperationLog { Operator = op, OperatingForm = "W1236", OperatingType = "W1238", OperatingTime = DateTime.Now, Field = "W0030" });
            // The log row is found by operator, time window, form and type. A different type, or a
            // window starting at After, finds nothing.
            Assert.Single(reports.GetOperationLog(op, Before, After, "W1236", "W1238").Rows);
            Assert.Empty(reports.GetOperationLog(op, Before, After, "", "Other").Rows);
            Assert.Empty(reports.GetOperationLog(op, After, After.AddHours(1), "", "").Rows);

            string group = Db.Unique("G");
            new FormSystem.BLL.AWS.B_MainForm(Db.ConnectionString).AddAlarmMsg(new AlarmModel { AlarmGroup = group, AlarmCode = "W5003" });
            // Static settings are emptied before the alarm text is looked up.
            Mtd.AppConfigList.Clear();
            // The alarm text is found from the alarm code and checked against the expected string.
            Assert.Equal("秤不稳定", reports.GetAlarmLog(Before, After, group).Rows[0]["AlarmText"]);

            string wo = Db.Unique("WO");
            B_Process process = new B_Process();
            // Two batches get parameters, and only batch 1's value comes back for batch 1.
            process.AddTRS_Parameter(new TRS_Parameter { WorkOrderNo = wo, Batch = 1, ParamName = "Speed", ParamValue = "40" });
            process.AddTRS_Parameter(new TRS_Parameter { WorkOrderNo = wo, Batch = 2, ParamName = "Speed", ParamValue = "45" });
            // Step 2 is written before step 1, and the report must still return them ordered by
            // StepNo.
            process.AddTRS_StepData(new TRS_StepData { WorkOrderNo = wo, Batch = 1, StepNo = 2, StepTime = 10 });
            process.AddTRS_StepData(new TRS_StepData { WorkOrderNo = wo, Batch = 1, StepNo = 1, StepTime = 5 });
            Assert.Equal(new[] { "40" }, Column(reports.GetTRS_Parameter(wo, 1), "ParamValue"));
            Assert.Equal(new[] { "1", "2" }, Column(reports.GetTRS_StepData(wo, 1), "StepNo"));
        }

        private static void Complete(string wo, int batch, decimal weight, DateTime time)
        {
            // CreateTime is set explicitly, so tests can place each batch at a chosen time.
            new B_WeighingRecord(Db.ConnectionString).AddWorkOrderCompletion(new WorkOrderCompletionModel { WorkOrderNo = wo, Batch = batch, BatchWeight = weight, CreateTime = time });
        }

        [Fact]
        public void DataAnalyse_OutputPerDayAndHourAndMaterialShares()
        {
            string wo = FormulaTests.NewWorkOrder(FormulaTests.NewFormula().GUID);
            // Batches 1 and 2 finish at 08:30 and 08:40 on day 1, and batch 3 finishes at 10:30
            // two days later.
            DateTime day = new DateTime(2001, 2, 1, 8, 30, 0);
            Complete(wo, 1, 100, day);
            Complete(wo, 2, 110, day.AddMinutes(10));
            Complete(wo, 3, 120, day.AddDays(2).AddHours(2));
            B_Rpt_DataAnalyse analyse = new B_Rpt_DataAnalyse(Db.ConnectionString);

            // Without the flag, only days with output appear. Day 1 weighs 100 + 110 = 210.
            DataTable days = analyse.GetDayCrop("2001-02-01", "2001-02-03 23:59:59");
            Assert.Equal(new[] { "2001-02-01", "2001-02-03" }, Column(days, "Period"));
            Assert.Equal(210m, (decimal)days.Rows[0]["Weight"]);
            // With the flag, the empty middle day is filled in, giving batch counts 2, 0 and 1.
            DataTable allDays = analyse.GetDayCrop("2001-02-01", "2001-02-03 23:59:59", true);
            Assert.Equal(new[] { "2", "0", "1" }, Column(allDays, "Batches"));

            // Hours 08 to 11 on day 3 are filled in, and only the 10:00 hour holds a batch (batch
            // 3, at 10:30).
            DataTable hours = analyse.GetHourCrop("2001-02-03 08:00:00", "2001-02-03 11:00:00", true);
            Assert.Equal(new[] { "0", "0", "1", "0" }, Column(hours, "Batches"));

            string a = MaterialTests.NewPart(), b = MaterialTests.NewPart();
            // The two parts weigh 3 and 1, so their percents must be in a 3 : 1 ratio.
            weighing.AddWeighingRecord(new List<WeighingRecordModel>
            {
                new WeighingRecordModel { WorkOrderNo = wo, Batch = 1, MaterialNo = a, WeighingValue = 3 },
                new WeighingRecordModel { WorkOrderNo = wo, Batch = 1, MaterialNo = b, WeighingValue = 1 }
            });
            // The analyse methods take times as text.
            string from = Before.ToString("yyyy-MM-dd HH:mm:ss"), to = After.ToString("yyyy-MM-dd HH:mm:ss");
            DataTable shares = analyse.GetMaterialUseAnalyse(from, to);
            decimal pa = (decimal)shares.Select("MaterialNo = '" + a + "'")[0]["Percent"], pb = (decimal)shares.Select("MaterialNo = '" + b + "'")[0]["Percent"];
            // Other tests' weighings fall in the same window, so only the ratio between the two
            // parts is checked, not their absolute percents.
            Assert.Equal(3m, Math.Round(pa / pb, 2));
            List<decimal> percents = shares.Rows.Cast<DataRow>().Select(r => (decimal)r["Percent"]).ToList();
            // By default, rows are ordered by Percent from high to low. With false, they are
            // ordered by MaterialNo in ordinal order.
            Assert.Equal(percents.OrderByDescending(p => p), percents);
            List<string> materials = Column(analyse.GetMaterialUseAnalyse(from, to, false), "MaterialNo");
            Assert.Equal(materials.OrderBy(m => m, StringComparer.Ordinal), materials);
        }

        [Fact]
        public void DataCollection_OrdersBatchesRecipesCurvesAndConstantTemperature()
        {
            FormulaModel fm = FormulaTests.NewFormula();
            string wo = FormulaTests.NewWorkOrder(fm.GUID), other = FormulaTests.NewWorkOrder(fm.GUID);
            List<DataCollectionModel> rows = new List<DataCollectionModel>();
            foreach (string order in new[] { wo, other })
                foreach (int batch in new[] { 1, 2 })
                    rows.Add(new DataCollectionModel { WorkOrderNo = order, Batch = batch, LineID = 7, MachineType = 1, AttributeID = "Temp", AttributeValue = order == wo ? batch + "0" : "99" });
            weighing.AddDataCollection(rows);
            B_Rpt_DataCollection collection = new B_Rpt_DataCollection(Db.ConnectionString);

            Assert.Contains(wo, Column(collection.GetWorkOrder(), "WorkOrderNo"));
            Assert.Equal(new[] { "1", "2" }, Column(collection.GetBatch(wo), "Batch"));
            Assert.Equal(fm.FormulaCode, collection.GetFormulaNoAndName(wo).Rows.Cast<DataRow>().Single()["FormulaCode"]);
            // Both orders come back in the order given.
            Assert.Equal(new[] { wo, other }, Column(collection.GetFormulaNoByWorkOrderNo(wo, other), "WorkOrderNo"));
            Assert.Equal(new[] { "20" }, Column(collection.GetCurveValues("Temp", wo, "2"), "AttributeValue"));
            Assert.Equal(new[] { "10" }, Column(collection.GetBlenderCurveValues("Temp", wo, "1", 7, 1), "AttributeValue"));
            Assert.Equal(4, collection.GetBlenderCurveValues("Temp", wo, "1", 7, 1, false).Rows.Count);
            Assert.Empty(collection.GetBlenderCurveValues("Temp", wo, "1", 8, 1).Rows);

            DateTime t = new DateTime(2026, 8, 1, 9, 0, 0);
            new B_Process().AddProcessTypeRecord(new List<ProcessTypeRecordModel>
            {
                new ProcessTypeRecordModel { WorkOrderNo = wo, Batch = 1, AttributeGroup = "ConstantTemperature", AttributeID = "Start", AttributeTime = t },
                new ProcessTypeRecordModel { WorkOrderNo = wo, Batch = 1, AttributeGroup = "ConstantTemperature", AttributeID = "End", AttributeTime = t.AddSeconds(90) }
            });
            // The start and end records are 90 s apart. Batch 2 has no records and gives no row.
            Assert.Equal(90L, Convert.ToInt64(collection.GetConstantTemperatureTime(wo, "1").Rows[0]["Seconds"]));
            Assert.Empty(collection.GetConstantTemperatureTime(wo, "2").Rows);
            // The setting time comes from the formula's constant-temperature parameter, not from
            // the process records.
            new B_Formula(Db.ConnectionString).UpdateFormulaConstantTemperatureParam(new ConstantTemperatureParamModel { FormulaGUID = fm.GUID, ConstantTemperature = 130, ConstantTime = 75 });
            Assert.Equal(75, Convert.ToInt32(collection.GetConstantTemperatureSettingTime(wo, "1").Rows[0]["ConstantTime"]));
        }

        [Fact]
        public void DischargeComplete_PagesHoldTheFilteredTotal()
        {
            string wo = FormulaTests.NewWorkOrder(FormulaTests.NewFormula().GUID);
            // The five batches weigh 101 to 105, all completed now.
            for (int batch = 1; batch <= 5; batch++)
                Complete(wo, batch, 100 + batch, DateTime.Now);
            B_Rpt_DischargeComplete discharge = new B_Rpt_DischargeComplete(Db.ConnectionString);
            DischargeCompleteRecordModel model = new DischargeCompleteRecordModel { WorkOrderNo = wo, PageSize = 2 };

            Assert.Equal(5, discharge.GetDischargeCompleteRecordTotalCount(model));
            List<string> paged = new List<string>();
            // With page size 2, pages 1 to 3 hold 2, 2 and 1 rows. Joined together, they give
            // batches 1 to 5 in order.
            for (model.PageIndex = 1; model.PageIndex <= 3; model.PageIndex++)
                paged.AddRange(Column(discharge.GetDischargeCompleteRecordByPage(model), "Batch"));
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, paged);
            Assert.Equal(5, discharge.GetDischargeCompleteRecord(model).Rows.Count);
            // A DateTo of yesterday excludes every batch completed now.
            Assert.Equal(0, discharge.GetDischargeCompleteRecordTotalCount(new DischargeCompleteRecordModel { WorkOrderNo = wo, DateTo = DateTime.Now.AddDays(-1) }));
        }

        [Fact]
        public void ProductionStatistics_SumsEachRecipesBatches()
        {
            FormulaModel fm = FormulaTests.NewFormula();
            string a = FormulaTests.NewWorkOrder(fm.GUID), b = FormulaTests.NewWorkOrder(fm.GUID);
            DateTime t = new DateTime(2002, 3, 1, 10, 0, 0);
            Complete(a, 1, 100, t);
            Complete(a, 2, 100, t);
            Complete(b, 1, 50, t);
            // Order b's second batch falls five days later, outside the window of t plus or minus
            // one hour. The statistics therefore count 2 orders, 3 batches and 100 + 100 + 50 =
            // 250.
            Complete(b, 2, 50, t.AddDays(5));

            DataRow row = new B_Rpt_WeighingRecord(Db.ConnectionString).GetProductionStatistics(t.AddHours(-1), t.AddHours(1)).Select("FormulaCode = '" + fm.FormulaCode + "'").Single();
            Assert.Equal(2L, Convert.ToInt64(row["WorkOrders"]));
            Assert.Equal(3L, Convert.ToInt64(row["Batches"]));
            Assert.Equal(250m, (decimal)row["Weight"]);
        }

        [Fact]
        public void WorkOrderBatch_GivesEachBatchsRecordsInfoAndExports()
        {
            FormulaModel fm;
            string part;
            string wo = WeighedOrder(out fm, out part);
            // Batch 1 is completed with weight 10, stamped 60 s after now.
            Complete(wo, 1, 10, DateTime.Now.AddSeconds(60));
            FormSystem.BLL.AWS.B_MainForm main = new FormSystem.BLL.AWS.B_MainForm(Db.ConnectionString);
            main.AddAlarmMsg(new AlarmModel { WorkOrderNo = wo, Batch = 1, AlarmCode = "W5001" });
            main.AddAlarmMsg(new AlarmModel { WorkOrderNo = wo, Batch = 2, AlarmCode = "W5002" });
            DateTime t = DateTime.Now;
            // The two process records of batch 1 are 45 s apart, which gives mix below.
            new B_Process().AddProcessTypeRecord(new List<ProcessTypeRecordModel>
            {
                new ProcessTypeRecordModel { WorkOrderNo = wo, Batch = 1, ProcessType = 1, AttributeID = "Press", AttributeTime = t },
                new ProcessTypeRecordModel { WorkOrderNo = wo, Batch = 1, ProcessType = 2, AttributeID = "Discharge", AttributeTime = t.AddSeconds(45) }
            });
            Dictionary<string, Hashtable> languages = new Dictionary<string, Hashtable> { { "en-US", new Hashtable { { "WorkOrderNo", "Work order" } } } };
            // The language table gives the caption of the WorkOrderNo column for the "Language"
            // setting.
            B_Rpt_WorkOrderBatch report = new B_Rpt_WorkOrderBatch(Db.ConnectionString, new Dictionary<string, string> { { "Language", "en-US" } }, languages);

            DataTable order = report.GetWorkOrder(wo, fm.FormulaCode, "", null, null);
            Assert.Single(order.Rows);
            Assert.Equal("Work order", order.Columns["WorkOrderNo"].Caption);
            // A start time of tomorrow excludes the order.
            Assert.Empty(new B_Rpt_WorkOrderBatch(Db.ConnectionString).GetWorkOrder(wo, "", "", DateTime.Now.AddDays(1), null).Rows);

            Assert.Equal(2, report.GetWeighingRecord(wo, 1).Rows.Count);
            // Only batch 1's alarm is returned, checked against the expected text.
            Assert.Equal("超差", report.GetAlarm(wo, 1).Rows.Cast<DataRow>().Single()["AlarmText"]);
            Assert.Equal(2, report.GetProcess(wo, 1).Rows.Count);
            // Of the two process rows, GetHighProcess returns only the Press row.
            Assert.Equal("Press", report.GetHighProcess(wo, 1).Rows.Cast<DataRow>().Single()["AttributeID"]);

            string start = null, finish = null, total = null;
            int use = 0;
            double mix = 0;
            // GetBatchInfo fills the ref values. The batch use time is checked in a range around
            // the 60 s lead of the completion stamp, and finish must equal start plus use.
            report.GetBatchInfo(wo, 1, ref start, ref finish, ref use, ref mix, ref total);
            Assert.InRange(use, 55, 65);
            Assert.Equal(45d, mix);
            Assert.Equal(10m, decimal.Parse(total));
            Assert.Equal(DateTime.Parse(start).AddSeconds(use), DateTime.Parse(finish));

            // The exports cover every batch of the order: 3 weighings, 2 alarms and 2 process
            // rows.
            Assert.Equal(3, report.GetWeighingRecordExport(wo).Rows.Count);
            Assert.Equal(2, report.GetAlarmExport(wo).Rows.Count);
            Assert.Equal(2, report.GetProcessExport(wo).Rows.Count);
        }
    }
}
