/*
 * Tests recipe handling in B_Formula against the shared test database. It covers recipe groups,
 * recipes and their material steps, mixing process steps, import of recipe tables, blowdown
 * routing and constant-temperature parameters. NewFormula and NewWorkOrder are public static
 * builders, used alongside MaterialTests' NewPart and NewBucket. With them each test makes its own
 * uniquely coded rows instead of depending on shared data. Most tests build a state, call one
 * method and read the result back through another B_Formula query, comparing columns as string
 * lists. ImportFormula and CheckFormulaEntry take the five-column text tables built by
 * ImportTable.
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
    public class FormulaTests
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own B_Formula.
        /// </summary>
        private readonly B_Formula formula = new B_Formula(Db.ConnectionString);

        /// <summary>
        /// A new recipe with a step of each material (step 1, 2, ...); its model.
        /// </summary>
        public static FormulaModel NewFormula(params string[] materials)
        {
            // Each material becomes one step weighing 1.5, numbered from 1 in argument order;
            // passing no materials gives a recipe with no steps.
            FormulaModel fm = new FormulaModel
            {
                FormulaCode = Db.Unique("F"),
                FormulaName = "Recipe",
                FormulaEntryList = materials.Select((m, i) => new FormulaEntryModel { MaterialNo = m, MaterialWeight = 1.5m, StepNo = i + 1 }).ToList()
            };
            // AddFormula fills in fm.GUID, which the tests then use as the recipe key.
            new B_Formula(Db.ConnectionString).AddFormula(fm);
            return fm;
        }

        /// <summary>
        /// A new work order of the recipe; its number.
        /// </summary>
        public static string NewWorkOrder(string formulaGUID, int targetBatchNum = 5)
        {
            string no = Db.Unique("WO");
            // A work order that refers to the recipe; its existence is what stops the recipe from
            // being deleted later.
            new B_WorkOrder(Db.ConnectionString).AddWorkOrder(new WorkOrderModel { WorkOrderNo = no, FormulaGUID = formulaGUID, TargetBatchNum = targetBatchNum,
                LineID = "1", MachineID = 1, ProductNo = "PRD" });
            return no;
        }

        private static List<string> Column(DataTable dt, string column)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToList();
        }

        [Fact]
        public void Groups_AreListedAddedAndDeletedOnlyWhenEmpty()
        {
            string group = Db.Unique("G");
            formula.AddFormulaGroup(group);
            Assert.True(formula.isFormulaGroupExisting(group));
            // With true, the list starts with a row whose GroupNo is null, ahead of the real
            // groups. Without it, the first row is a real group.
            DataTable groups = formula.GetFormulaGroup(true);
            Assert.Equal(DBNull.Value, groups.Rows[0]["GroupNo"]);
            Assert.Contains(group, Column(groups, "GroupNo"));
            Assert.NotEqual(DBNull.Value, formula.GetFormulaGroup().Rows[0]["GroupNo"]);

            FormulaModel fm = NewFormula();
            fm.FormulaGroupNo = group;
            // UpdataFormulaGroup moves the recipe into the group, and while the group holds a
            // recipe it cannot be deleted.
            formula.UpdataFormulaGroup(fm);
            Assert.Equal(new[] { fm.GUID }, Column(formula.GetFormula(group), "GUID"));
            Assert.False(formula.CanDeleteFormulaGroup(group));

            // Setting the recipe's group back to null empties the group, after which it can be
            // deleted.
            fm.FormulaGroupNo = null;
            formula.UpdataFormulaGroup(fm);
            Assert.True(formula.CanDeleteFormulaGroup(group));
            formula.DeleteFormulaGroup(group);
            Assert.False(formula.isFormulaGroupExisting(group));
        }

        [Fact]
        public void Recipes_AreAddedCopiedVerifiedAndDeletedUntilAWorkOrderUsesThem()
        {
            string part = MaterialTests.NewPart();
            FormulaModel fm = NewFormula(part, MaterialTests.NewPart());
            Assert.False(string.IsNullOrEmpty(fm.GUID));
            Assert.True(formula.isFormulaExisting(new FormulaModel { FormulaCode = fm.FormulaCode }));
            Assert.Contains(fm.GUID, Column(formula.GetFormula(), "GUID"));
            // GetFormula2 adds a StepCount for each recipe; two materials give 2.
            Assert.Equal("2", formula.GetFormula2().Select("GUID = '" + fm.GUID + "'")[0]["StepCount"].ToString());
            // A part that a recipe step uses can no longer be deleted.
            Assert.False(new B_MaterialAndTanks(Db.ConnectionString).CanBeDelete(part));

            // The copy model carries the source GUID. CopyFormula replaces it with the new
            // recipe's GUID, which the next assertion relies on.
            FormulaModel copy = new FormulaModel { GUID = fm.GUID, FormulaCode = Db.Unique("F"), FormulaName = "Copy" };
            formula.CopyFormula(copy);
            Assert.NotEqual(fm.GUID, copy.GUID);
            // The copy's steps list the same materials, in the same order, as the source's steps.
            Assert.Equal(Column(formula.GetFormulaEntryParam(new FormulaEntryModel { MFormulaGUID = fm.GUID }), "MaterialNo"),
                Column(formula.GetFormulaEntryParam(new FormulaEntryModel { MFormulaGUID = copy.GUID }), "MaterialNo"));

            formula.VerifyFormula(new FormulaModel { GUID = fm.GUID, IsVerified = true, VerifiedBy = "qa" });
            DataRow verified = formula.GetFormula().Select("GUID = '" + fm.GUID + "'")[0];
            Assert.Equal("qa", verified["VerifiedBy"]);
            Assert.True(Convert.ToBoolean(verified["IsVerified"]));

            Assert.True(formula.CanBeDeleteFormula(copy));
            // Deleting the copy removes its steps too, since HaveMaterialFormulaEntry then finds
            // none.
            formula.DeleteFormula(copy);
            Assert.DoesNotContain(copy.GUID, Column(formula.GetFormula(), "GUID"));
            Assert.False(formula.HaveMaterialFormulaEntry(new FormulaEntryModel { MFormulaGUID = copy.GUID }));

            // Once a work order uses the source recipe, that recipe can no longer be deleted.
            NewWorkOrder(fm.GUID);
            Assert.False(formula.CanBeDeleteFormula(fm));
        }

        [Fact]
        public void MaterialSteps_AreAddedCheckedSavedAndDeleted()
        {
            string part = MaterialTests.NewPart(), other = MaterialTests.NewPart();
            // Only part gets a bucket. Other is left without one, which GetScaleType reports at
            // the end.
            MaterialTests.NewBucket(part);
            FormulaModel fm = NewFormula(part);
            FormulaEntryModel key = new FormulaEntryModel { MFormulaGUID = fm.GUID };
            Assert.True(formula.HaveMaterialFormulaEntry(key));

            FormulaEntryModel step2 = new FormulaEntryModel { MFormulaGUID = fm.GUID, MaterialNo = other, MaterialWeight = 2, StepNo = 2 };
            // IsExistFormulaEntry is false before step 2 is added and true after; steps 1 and 2
            // then count as serial.
            Assert.False(formula.IsExistFormulaEntry(step2));
            formula.AddFormulaEntry(step2);
            Assert.True(formula.IsExistFormulaEntry(step2));
            Assert.True(formula.IsSerialStepNo(key));

            DataTable dt = formula.GetFormulaEntryParam(key);
            Assert.Equal(new[] { part, other }, Column(dt, "MaterialNo"));
            // A row added to the read table is inserted by SaveFormulaEntry. Step 4 after steps 1
            // and 2 leaves a gap, so the numbering stops being serial.
            DataRow added = dt.NewRow();
            added["MaterialNo"] = other;
            added["StepNo"] = 4;
            added["MaterialWeight"] = 0.5m;
            dt.Rows.Add(added);
            formula.SaveFormulaEntry(dt, null, fm.GUID);
            Assert.False(formula.IsSerialStepNo(key));

            int id = Convert.ToInt32(formula.GetFormulaEntryParam(key).Select("StepNo = 4")[0]["id"]);
            // Deleting the step-4 row by its id closes the gap again.
            formula.DelFormulaEntry(new FormulaEntryModel { id = id });
            Assert.True(formula.IsSerialStepNo(key));

            // The bucketed part is reported in a tank on scale 1, while the part without a bucket
            // has InTank 0.
            DataRow scale = formula.GetScaleType(part).Rows[0];
            Assert.Equal(1, Convert.ToInt32(scale["InTank"]));
            Assert.Equal(1, Convert.ToInt32(scale["ScaleNo"]));
            Assert.Equal(0, Convert.ToInt32(formula.GetScaleType(other).Rows[0]["InTank"]));
        }

        [Fact]
        public void TimingAndFeed_ComeFromTheStepsTheConfigurationAndTheProcess()
        {
            FormulaModel fm = NewFormula();
            // Adds three process steps with action ids 101 to 103.
            formula.AddFormulaProcess(fm.GUID, "101", "1");
            formula.AddFormulaProcess(fm.GUID, "102", "2");
            formula.AddFormulaProcess(fm.GUID, "103", "3");
            DataTable steps = formula.GetProcessEntry(fm.GUID);
            int[] times = { 30, 20, 40 };
            int[] platforms = { 1, 1, 2 };
            // Gives the steps mixing times 30, 20 and 40, the first two on platform 1 and the
            // third on platform 2.
            for (int i = 0; i < 3; i++)
            {
                steps.Rows[i]["MixingTime"] = times[i];
                steps.Rows[i]["PlatformID"] = platforms[i];
            }
            formula.SaveFormulaProcess(steps, null);
            // The expected 50 equals the two platform-1 times, 30 + 20. A recipe without process
            // steps gives 0.
            Assert.Equal(50, formula.CheckFormulaProcess(fm));
            Assert.Equal(0, formula.CheckFormulaProcess(NewFormula()));

            Assert.Equal(1, formula.GetPlatformConfigSN(103));
            Assert.Equal(2, formula.GetPlatformConfigSN(202));
            // An id with no platform configuration gives 0.
            Assert.Equal(0, formula.GetPlatformConfigSN(999));
            Assert.Equal(2, formula.GetProcessConfigSnByID("2"));

            string code = Db.Unique("PR");
            // A process added under a unique code is looked up by that code to get its id, then
            // SwitchFeedType sets its FeedType to F2.
            new B_Process().AddProcess(new ProcessModel { ProcCode = code });
            string processID = new B_Process().GetProcess().Select("ProcCode = '" + code + "'")[0]["id"].ToString();
            formula.SwitchFeedType(processID, "F2");
            Assert.Equal("F2", new B_Process().GetProcess().Select("id = " + processID)[0]["FeedType"]);
        }

        private static DataTable ImportTable(params object[][] rows)
        {
            // DataTable columns default to string, so every value in the import table is text and
            // has to be parsed by the code under test.
            DataTable dt = new DataTable();
            foreach (string c in new[] { "FormulaCode", "FormulaName", "MaterialNo", "MaterialWeight", "StepNo" })
                dt.Columns.Add(c);
            foreach (object[] row in rows)
                dt.Rows.Add(row);
            return dt;
        }

        [Fact]
        public void ImportFormula_AddsNewUpdatesKnownAndSkipsRejectedRecipes()
        {
            string a = MaterialTests.NewPart(), b = MaterialTests.NewPart("5");
            MaterialTests.NewBucket(a);
            MaterialTests.NewBucket(b);
            FormulaModel known = NewFormula(a);
            string fresh = Db.Unique("F"), rejected = Db.Unique("F"), twice = Db.Unique("F");
            // A unique operator name lets the log assertions below count only the rows this import
            // wrote under Mtd.UserName.
            Mtd.UserName = Db.Unique("op");

            // Six rows describe four recipes. Fresh is new, and known's code is already stored.
            // Rejected names a material that does not exist, and twice repeats one code under two
            // names.
            int count = formula.ImportFormula(ImportTable(
                new object[] { fresh, "Fresh", a, "1.25", "1" },
                new object[] { fresh, "Fresh", b, "2", "2" },
                new object[] { known.FormulaCode, "Renamed", b, "3", "1" },
                new object[] { rejected, "Rejected", "NoSuchMaterial", "1", "1" },
                new object[] { twice, "First", a, "3", "1" },
                new object[] { twice, "Second", b, "3", "2" }));

            // Three recipes are imported; rejected is skipped.
            Assert.Equal(3, count);
            DataTable all = formula.GetFormula();
            DataRow added = all.Select("FormulaCode = '" + fresh + "'")[0];
            Assert.Equal(new[] { a, b }, Column(formula.GetFormulaEntryParam(new FormulaEntryModel { MFormulaGUID = added["GUID"].ToString() }), "MaterialNo"));
            Assert.Equal("Renamed", all.Select("GUID = '" + known.GUID + "'")[0]["FormulaName"]);
            // Importing known replaces its name and its steps, so only material b remains.
            Assert.Equal(new[] { b }, Column(formula.GetFormulaEntryParam(new FormulaEntryModel { MFormulaGUID = known.GUID }), "MaterialNo"));
            Assert.Empty(all.Select("FormulaCode = '" + rejected + "'"));
            // A code that appears twice yields one recipe, which keeps the first row's name.
            Assert.Equal("First", all.Select("FormulaCode = '" + twice + "'").Single()["FormulaName"]);
            MySqlParameter op = new MySqlParameter("@op", Mtd.UserName);
            // The import writes 16 log rows under this operator. W0030 rows are logged only for
            // the two newly added recipes, not for known.
            Assert.Equal(16L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM OperationLog WHERE Operator = @op", op)));
            Assert.Equal(string.Join(",", new[] { fresh, twice }.OrderBy(c => c, StringComparer.Ordinal)),
                Db.Scalar("SELECT GROUP_CONCAT(NewValue ORDER BY NewValue) FROM OperationLog WHERE Operator = @op AND Field = 'W0030'", new MySqlParameter("@op", Mtd.UserName)));
            // The 1.25 weight is logged under W0037 as 1250.00, a thousandfold with two decimals.
            // As a string it sorts below the logs of weights 2 and 3.
            Assert.Equal("1250.00", Db.Scalar("SELECT MIN(NewValue) FROM OperationLog WHERE Operator = @op AND Field = 'W0037'", new MySqlParameter("@op", Mtd.UserName)));
        }

        [Fact]
        public void CheckFormulaEntry_RefusesEachBrokenRule()
        {
            string inTank = MaterialTests.NewPart(), inTank2 = MaterialTests.NewPart(), noTank = MaterialTests.NewPart();
            MaterialTests.NewBucket(inTank);
            MaterialTests.NewBucket(inTank2);
            // Each case builds a fresh import table and checks it on its own.
            Func<object[][], bool> check = rows => formula.CheckFormulaEntry(ImportTable(rows));

            // Valid: steps 1 and 2 on bucketed materials with numeric weights, 2.5 included.
            Assert.True(check(new[] { new object[] { "F", "N", inTank, "1", "1" }, new object[] { "F", "N", inTank2, "2.5", "2" } }));
            // The refused cases in turn: an empty weight, a non-numeric weight, step 0, a repeated
            // step number, a first step of 2, and a gap from 1 to 3.
            Assert.False(check(new[] { new object[] { "F", "N", inTank, "", "1" } }));
            Assert.False(check(new[] { new object[] { "F", "N", inTank, "abc", "1" } }));
            Assert.False(check(new[] { new object[] { "F", "N", inTank, "1", "0" } }));
            Assert.False(check(new[] { new object[] { "F", "N", inTank, "1", "1" }, new object[] { "F", "N", inTank, "2", "1" } }));
            Assert.False(check(new[] { new object[] { "F", "N", inTank, "1", "2" } }));
            Assert.False(check(new[] { new object[] { "F", "N", inTank, "1", "1" }, new object[] { "F", "N", inTank2, "1", "3" } }));

            object[][] withoutBucket = { new object[] { "F", "N", noTank, "1", "1" } };
            // A material without a bucket is refused unless Mtd.RubberScaleExist is set.
            Assert.False(check(withoutBucket));
            Mtd.RubberScaleExist = true;
            try
            {
                Assert.True(check(withoutBucket));
            }
            finally
            {
                // The static flag is reset so the other tests in the collection see it false.
                Mtd.RubberScaleExist = false;
            }
        }

        private static List<string> Actions(DataTable dt)
        {
            return Column(dt, "ActionID");
        }

        [Fact]
        public void MixingSteps_AreAddedListedDeletedSwappedAndSaved()
        {
            FormulaModel fm = NewFormula();
            formula.AddFormulaProcess(fm.GUID, "101", "1");
            formula.AddFormulaProcess(fm.GUID, "102", "2");
            // Action 101 gets SN 1, then 102 and 103 both get SN 2.
            formula.AddFormulaProcess(fm.GUID, "103", "2");
            DataTable dt = formula.GetProcessEntry(fm.GUID, "H");
            // In the H list, the tie in SN puts 103, added last, ahead of 102.
            Assert.Equal(new[] { "101", "103", "102" }, Actions(dt));

            DataRow second = dt.Rows[1];
            // Deleting the middle row (103) by id, SN and recipe leaves 101 and 102 with SNs 1 and
            // 2.
            formula.DeleteFormulaProcess(second["id"].ToString(), second["SN"].ToString(), fm.GUID);
            dt = formula.GetProcessEntry(fm.GUID);
            Assert.Equal(new[] { "101", "102" }, Actions(dt));
            Assert.Equal(new[] { "1", "2" }, Column(dt, "SN"));

            // Passing both rows' ids with their current SNs, 1 and 2, swaps their positions, so
            // 102 now comes first.
            formula.SortingFormulaProcess(Convert.ToInt32(dt.Rows[0]["id"]), 1, Convert.ToInt32(dt.Rows[1]["id"]), 2);
            dt = formula.GetProcessEntry(fm.GUID);
            Assert.Equal(new[] { "102", "101" }, Actions(dt));

            dt.Rows[0]["MixingTemp"] = 120;
            // The edited temperature is saved, then read back through a work order of the recipe,
            // which lists the steps in the same order.
            formula.SaveFormulaProcess(dt, null);
            string workOrder = NewWorkOrder(fm.GUID);
            DataTable byOrder = formula.GetProcessEntryByFormula(workOrder);
            Assert.Equal(new[] { "102", "101" }, Actions(byOrder));
            Assert.Equal(120, Convert.ToInt32(byOrder.Rows[0]["MixingTemp"]));
        }

        [Fact]
        public void HighLowMixerSteps_ChangeWhatEachSpeedReturns()
        {
            FormulaModel fm = NewFormula();
            formula.AddFormulaProcess(fm.GUID, "101", "1");
            // A low-speed mixer step whose Speed1 of 20 shows as RotateSpeed in the L list, while
            // the H list still holds only 101.
            formula.AddLowMixerProcess(new FormulaEntryModel { MFormulaGUID = fm.GUID, StepNo = 1, Speed1 = 20 });

            DataTable low = formula.GetProcessEntry(fm.GUID, "L");
            Assert.Equal(20m, (decimal)low.Rows.Cast<DataRow>().Single()["RotateSpeed"]);
            Assert.Equal(new[] { "101" }, Actions(formula.GetProcessEntry(fm.GUID, "H")));

            // Switching that row to type H with speed 40 moves it out of the L list and into the H
            // list, which then has two rows.
            formula.UpdateHighLowMixerProcess(new FormulaEntryModel { id = Convert.ToInt32(low.Rows[0]["id"]), FormulaType = "H", Speed1 = 40 });
            Assert.Empty(formula.GetProcessEntry(fm.GUID, "L").Rows);
            Assert.Equal(2, formula.GetProcessEntry(fm.GUID, "H").Rows.Count);
        }

        [Fact]
        public void BlowdownRouting_RoundTrips()
        {
            FormulaModel fm = NewFormula();
            // A new recipe has no routing rows, but the empty table still has the columns to fill.
            DataTable dt = formula.GetBlowdownRouting(fm.GUID);
            Assert.Empty(dt.Rows);
            // Adds two rows on scale 3, with intervals 5 and 10.
            for (int i = 1; i <= 2; i++)
            {
                DataRow r = dt.NewRow();
                r["FormulaGUID"] = fm.GUID;
                r["StepNo"] = i;
                r["ScaleNo"] = 3;
                r["SequenceNo"] = i;
                r["Interval"] = 5 * i;
                dt.Rows.Add(r);
            }
            formula.SaveBlowdownRouting(dt, null);

            DataTable back = formula.GetBlowdownRouting(fm.GUID);
            Assert.Equal(new[] { "5", "10" }, Column(back, "Interval"));
            // Editing a read-back row and saving again updates that row in place; the list stays
            // at two values instead of gaining a row.
            back.Rows[1]["Interval"] = 7;
            formula.SaveBlowdownRouting(back, null);
            Assert.Equal(new[] { "5", "7" }, Column(formula.GetBlowdownRouting(fm.GUID), "Interval"));
        }

        [Fact]
        public void ConstantTemperature_IsStoredAndReadBackByGuidAndCode()
        {
            FormulaModel fm = NewFormula();
            ConstantTemperatureParamModel p = new ConstantTemperatureParamModel { FormulaGUID = fm.GUID, ConstantTemperature = 135, ConstantTime = 60, MinRotateSpeed = 20, MaxRotateSpeed = 45 };
            // UpdateFormulaConstantTemperatureParam returns the stored row, so the first call is
            // checked from its result.
            Assert.Equal(135m, (decimal)formula.UpdateFormulaConstantTemperatureParam(p).Rows[0]["ConstantTemperature"]);

            p.ConstantTime = 90;
            // A second call for the same GUID changes ConstantTime and still leaves a single row,
            // which Single checks.
            formula.UpdateFormulaConstantTemperatureParam(p);
            Assert.Equal(90, Convert.ToInt32(formula.GetFormulaConstantTemperatureParam(fm.GUID).Rows.Cast<DataRow>().Single()["ConstantTime"]));
            // The same parameters are also found by the recipe's code.
            Assert.Equal(45m, (decimal)formula.GetFormulaConstantTempMixingParams(fm.FormulaCode).Rows[0]["MaxRotateSpeed"]);
        }
    }
}
