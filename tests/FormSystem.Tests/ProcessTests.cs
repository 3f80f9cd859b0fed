/*
 * Tests B_Process: the library of mixing processes and their numbered steps, the per-order step
 * lists with action names in a chosen language, and the removal of mixer data for unfinished
 * batches. NewProcess builds a process with one step per action id and then finds its id by its
 * unique code. Formulas and work orders come from B_Formula and the FormulaTests helpers. Batch
 * completions come from B_WeighingRecord, and row counts are read directly through Db.Scalar.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using FormSystem.BLL.AWS;
using FormSystem.Model;
using FormSystem.Model.AWS;
using MySqlConnector;
using Xunit;

namespace FormSystem.Tests
{
    [Collection("db")]
    public class ProcessTests
    {
        /// <summary>
        /// B_Process is built without a connection string, unlike the other business classes used
        /// here.
        /// </summary>
        private readonly B_Process process = new B_Process();

        private int NewProcess(params int[] actions)
        {
            string code = Db.Unique("PR");
            // Step i gets ProcNo i + 1 and MixingTime 10 * (i + 1). For actions 101 and 102 this
            // gives steps 1/10 and 2/20, and ProcNum is 2.
            process.AddProcess(new ProcessModel
            {
                ProcCode = code,
                ProcNum = actions.Length,
                ltProcessEntry = actions.Select((a, i) => new ProcessEntryModel { ProcNo = i + 1, ActionID = a, MixingTime = 10 * (i + 1) }).ToList()
            });
            // AddProcess returns no id, so the process is found again by its code; [0] throws if
            // it was not saved.
            return Convert.ToInt32(process.GetProcess().Select("ProcCode = '" + code + "'")[0]["id"]);
        }

        private static List<string> Column(DataTable dt, string column)
        {
            // Every value is turned into text, so the assertions compare strings whatever the
            // column type.
            return dt.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToList();
        }

        [Fact]
        public void Library_AddsProcessesWithStepsAndDeletesOnlyUnusedOnes()
        {
            int used = NewProcess(101, 102), free = NewProcess(103);
            string code = process.GetProcess().Select("id = " + used)[0]["ProcCode"].ToString();
            Assert.True(process.IsProcessCodeExisting(new ProcessModel { ProcCode = code }));
            Assert.False(process.IsProcessCodeExisting(new ProcessModel { ProcCode = Db.Unique("PR") }));

            new B_Formula(Db.ConnectionString).AddFormula(new FormulaModel { FormulaCode = Db.Unique("F"), ProcessID = used });
            // A formula uses this process, so it may not be deleted; the process with no formula
            // may.
            Assert.False(process.CanDeleteProcess(new ProcessModel { id = used }));
            Assert.True(process.CanDeleteProcess(new ProcessModel { id = free }));

            process.DeleteProcess(new ProcessModel { id = free });
            Assert.Empty(process.GetProcess().Select("id = " + free));
            // Deleting a process also removes its steps.
            Assert.Empty(process.GetProcessEntry(new ProcessEntryModel { ProcID = free }).Rows);
            // Action 101 stays listed in GetProcessConfig after a process using it is deleted.
            Assert.Contains("101", Column(process.GetProcessConfig(), "ID"));
        }

        [Fact]
        public void Steps_AreListedInOrderAddedAtTheEndAndSaved()
        {
            int id = NewProcess(101, 102);
            ProcessEntryModel key = new ProcessEntryModel { ProcID = id };
            // The steps come back in ProcNo order.
            Assert.Equal(new[] { "101", "102" }, Column(process.GetProcessEntry(key), "ActionID"));

            // No ProcNo is given, so the new step is numbered 3, after the existing two.
            process.AddProcessEntryNo(new ProcessEntryModel { ProcID = id, ActionID = 105, MixingTime = 5 });
            DataTable dt = process.GetProcessEntry(key);
            Assert.Equal(new[] { "1", "2", "3" }, Column(dt, "ProcNo"));
            Assert.Equal("105", dt.Rows[2]["ActionID"].ToString());

            // The edited table is passed back to SaveProcessEntry, the same way as other grid
            // edits.
            dt.Rows[0]["MixingTime"] = 99;
            process.SaveProcessEntry(dt, null);
            Assert.Equal("99", process.GetProcessEntry(key).Rows[0]["MixingTime"].ToString());
        }

        [Fact]
        public void ForTheLine_EachOrderGetsItsStepsWithActionNamesInTheLanguage()
        {
            // Mtd.AppConfigList is static program state shared by all tests; it is emptied before
            // the name lookups below.
            Mtd.AppConfigList.Clear();
            int id = NewProcess(101, 105);
            FormulaModel fm = new FormulaModel { FormulaCode = Db.Unique("F"), ProcessID = id };
            B_Formula formula = new B_Formula(Db.ConnectionString);
            formula.AddFormula(fm);
            // The formula also gets its own step with action 102, separate from its process's
            // steps for actions 101 and 105.
            formula.AddFormulaProcess(fm.GUID, "102", "1");
            string a = FormulaTests.NewWorkOrder(fm.GUID), b = FormulaTests.NewWorkOrder(FormulaTests.NewFormula().GUID);

            // One table comes back per work order, named by its number. Order a lists its
            // process's steps, and order b, whose formula has no process, gets an empty table.
            DataSet ds = process.GetWorkOrderProcess(new[] { a, b }, "en-US");
            Assert.Equal(new[] { "Add rubber", "Discharge" }, Column(ds.Tables[a], "ActionName"));
            Assert.Empty(ds.Tables[b].Rows);

            // GetWorkOrderMixerProcess reads the formula's own step, action 102. The text differs
            // with and without the language argument.
            Assert.Equal("加炭黑", process.GetWorkOrderMixerProcess(new[] { a }).Tables[a].Rows[0]["ActionName"]);
            Assert.Equal("Add carbon black", process.GetWorkOrderMixerProcess(new[] { a }, "en-US").Tables[a].Rows[0]["ActionName"]);
        }

        private static long Rows(string table, string workOrderNo, int batch)
        {
            // A table name cannot be a SQL parameter, so it is joined into the text, while the
            // order and batch go in as parameters.
            return Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM " + table + " WHERE WorkOrderNo = @wo AND Batch = @b",
                new MySqlParameter("@wo", workOrderNo), new MySqlParameter("@b", batch)));
        }

        [Fact]
        public void MixerData_IsStoredAndRemovedOnlyForBatchesNotCompleted()
        {
            string wo = FormulaTests.NewWorkOrder(FormulaTests.NewFormula().GUID);
            foreach (int batch in new[] { 1, 2 })
            {
                Assert.True(process.AddProcessDataCollection(new List<ProcessDataCollectionModel> { new ProcessDataCollectionModel { WorkOrderNo = wo, Batch = batch, AttributeID = "T" } }));
                // ProcessDataCollection gets two rows per batch; the count at 318 checks this.
                Assert.True(process.AddProcessDataCollection(new List<ProcessDataCollectionModel> { new ProcessDataCollectionModel { WorkOrderNo = wo, Batch = batch, AttributeID = "P" } }, true));
                Assert.True(process.AddProcessTypeRecord(new List<ProcessTypeRecordModel> { new ProcessTypeRecordModel { WorkOrderNo = wo, Batch = batch, AttributeID = "Start" } }));
                process.AddTRS_Parameter(new TRS_Parameter { WorkOrderNo = wo, Batch = batch, ParamName = "Speed", ParamValue = "40" });
                process.AddTRS_DataCollection(new TRS_DataCollection { WorkOrderNo = wo, Batch = batch, AttributeID = "Energy", AttributeValue = "12" });
                process.AddTRS_StepData(new TRS_StepData { WorkOrderNo = wo, Batch = batch, StepNo = 1, StepTime = 30, Temperature = 110 });
            }
            Assert.Equal(2, Rows("ProcessDataCollection", wo, 1));
            // Only batch 2 gets a completion record.
            new B_WeighingRecord(Db.ConnectionString).AddWorkOrderCompletion(new WorkOrderCompletionModel { WorkOrderNo = wo, Batch = 2, BatchWeight = 100 });

            // DeletePossibleProcessRemains clears the batch's rows from all five tables only when
            // the batch has no completion. Batch 1 ends up empty, and batch 2 keeps its rows.
            process.DeletePossibleProcessRemains(wo, 1);
            process.DeletePossibleProcessRemains(wo, 2);

            foreach (string table in new[] { "ProcessDataCollection", "ProcessTypeRecord", "TRS_Parameter", "TRS_DataCollection", "TRS_StepData" })
            {
                Assert.Equal(0, Rows(table, wo, 1));
                Assert.NotEqual(0, Rows(table, wo, 2));
            }
        }
    }
}
