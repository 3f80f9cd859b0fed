/*
 * Tests B_Config against the shared MySQL test database and against the XML parameter files. Most
 * tests read a table, change it directly or through a DataGridView bound to it, save it and read
 * it back to compare. Grid builds the unattached grids these tests bind. ClearRemoteDatabase is
 * checked against the database named by the "Remote" connection string. The system-parameter test
 * redirects Mtd.FilePathSystemparameters to a temporary copy and restores it in a finally block.
 * Values written to shared rows are random or toggled, so a rerun still sees a change.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using FormSystem.BLL.AWS;
using FormSystem.Model;
using MySqlConnector;
using Xunit;

namespace FormSystem.Tests
{
    [Collection("db")]
    public class ConfigTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// B_Config on the test database.
        /// </summary>
        private readonly B_Config config = new B_Config(Db.ConnectionString);

        public static DataGridView Grid()
        {
            // A grid that is not on a form has no BindingContext, and without one a DataSource
            // produces no rows. Turning AllowUserToAddRows off keeps Rows.Count equal to the
            // number of data rows.
            return new DataGridView { BindingContext = new BindingContext(), AllowUserToAddRows = false };
        }

        private static List<string> Column(DataTable dt, string column)
        {
            // Reads one column as strings in row order; DBNull becomes an empty string.
            return dt.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToList();
        }

        [Fact]
        public void Login_TakesOnlyTheLevelsStoredPassword()
        {
            // Three levels with ids 1 to 3 are expected, and GetLevels must name them in the same
            // order as GetRoles.
            Assert.Equal(new[] { "1", "2", "3" }, Column(config.GetRoles(), "LevelID"));
            Assert.Equal(Column(config.GetRoles(), "LevelName"), Column(config.GetLevels(), "LevelName"));

            // Setting a known password first makes the test independent of whatever level 2's
            // password was before.
            config.UpdatePassword("2", "old");
            Assert.True(config.UserLogin("2", "old"));
            config.UpdatePassword("2", "new");

            Assert.True(config.UserLogin("2", "new"));
            // Only the latest password for that level logs in: the replaced one fails, and so does
            // the new password given with level 1.
            Assert.False(config.UserLogin("2", "old"));
            Assert.False(config.UserLogin("1", "new"));
        }

        [Fact]
        public void MenuLevels_AdvancedListAddsAdvancedMenus_AndGridEditsAreSaved()
        {
            // M0301 appears only when GetMenuLevels is asked for the advanced list.
            Assert.DoesNotContain("M0301", Column(config.GetMenuLevels(), "MenuNo"));
            Assert.Contains("M0301", Column(config.GetMenuLevels(true), "MenuNo"));

            DataTable dt = config.GetMenuLevels(true);
            using (DataGridView dgv = Grid())
            {
                dgv.DataSource = dt;
                // Finds the row index of menu M0301 for level 1. The table and the grid share row
                // order because the grid is bound to the table.
                int row = dt.Rows.IndexOf(dt.Select("MenuNo = 'M0301' AND LevelID = 1")[0]);
                // The current permission is read first and then inverted, so the save is seen as a
                // change whatever earlier runs left.
                bool was = new FormSystem.BLL.B_MainForm().CheckAuthByUserGroupAndMenuNo("1", "M0301");
                // The edit goes through the current cell, and SaveMenuLevels is given the grid as
                // well as the table.
                dgv.CurrentCell = dgv.Rows[row].Cells["Enabled"];
                dgv.CurrentCell.Value = !was;

                config.SaveMenuLevels(dt, dgv);

                Assert.Equal(!was, new FormSystem.BLL.B_MainForm().CheckAuthByUserGroupAndMenuNo("1", "M0301"));
                // An unknown menu number yields no permission rather than an error.
                Assert.False(new FormSystem.BLL.B_MainForm().CheckAuthByUserGroupAndMenuNo("1", "NoSuchMenu"));
            }
        }

        [Fact]
        public void GetMenuLevel_GivesTheMenuTree()
        {
            DataTable dt = new B_MainForm(Db.ConnectionString).GetMenuLevel();
            // M0101 hangs under M01, while M01, a top-level menu, has a null parent.
            Assert.Equal("M01", dt.Select("MenuNo = 'M0101'")[0]["ParentMenuNo"]);
            Assert.Equal(DBNull.Value, dt.Select("MenuNo = 'M01'")[0]["ParentMenuNo"]);
        }

        [Fact]
        public void Parameters_AreReadByGroupAndSavedFromTheGrid()
        {
            // StockLowLimit belongs to the default parameters and DropDiff to the bucket
            // parameters; the two readers must not mix them.
            Assert.Contains("StockLowLimit", Column(config.GetDefaultParameter(), "ParamCode"));
            Assert.DoesNotContain("StockLowLimit", Column(config.GetBucketParameter(), "ParamCode"));
            Assert.Contains("DropDiff", Column(config.GetBucketParameter(), "ParamCode"));

            DataTable dt = config.GetDefaultParameter();
            // A random value keeps the saved change observable even if an earlier run already
            // stored a value.
            string value = new Random().Next(1, 1000).ToString();
            dt.Select("ParamCode = 'StockLowLimit'")[0]["ParamValue"] = value;
            // The table is edited in place and saved with null passed for the grid.
            config.SaveDefaultParameter(dt, null);

            Assert.Equal(value, config.GetDefaultParameter().Select("ParamCode = 'StockLowLimit'")[0]["ParamValue"]);
        }

        /// <summary>
        /// Counts OperationLog rows on whichever database the string names, so the same helper
        /// checks both the local and the remote database.
        /// </summary>
        private static long Logs(string conn)
        {
            using (MySqlConnection c = new MySqlConnection(conn))
            using (MySqlCommand cmd = new MySqlCommand("SELECT COUNT(*) FROM OperationLog", c))
            {
                c.Open();
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        private static void Log(string conn)
        {
            // Writes one log row to the named database, giving the clearing calls something to
            // remove.
            new B_AppConfig(conn).AddOperationLog(new OperationLog { Operator = "op", OperatingType = "T", OperatingTime = DateTime.Now });
        }

        [Fact]
        public void ClearDatabase_EmptiesRecordsButKeepsSettings()
        {
            Log(Db.ConnectionString);
            // With this list passed, the log rows survive, as the next assertion checks.
            config.ClearDatabase(new List<string> { "Other", "OperationLog" });
            Assert.NotEqual(0, Logs(Db.ConnectionString));

            // The parameterless call empties OperationLog, while the three levels and the menu
            // levels stay.
            config.ClearDatabase();

            Assert.Equal(0, Logs(Db.ConnectionString));
            Assert.Equal(3, config.GetLevels().Rows.Count);
            Assert.NotEmpty(config.GetMenuLevels().Rows);
        }

        [Fact]
        public void ClearRemoteDatabase_EmptiesTheRemoteRecordsOnly()
        {
            string remote = ConfigurationManager.ConnectionStrings["Remote"].ConnectionString;
            // The remote database is first given the same schema, so the log insert has a table to
            // go into.
            Assert.True(new FormSystem.BLL.B_Common(remote).CreateProcessDataBase(new MySqlConnectionStringBuilder(remote).Database));
            Log(remote);
            Log(Db.ConnectionString);

            // Only the remote log is emptied; the local log still holds the row written just
            // before.
            config.ClearRemoteDatabase();

            Assert.Equal(0, Logs(remote));
            Assert.NotEqual(0, Logs(Db.ConnectionString));
        }

        [Fact]
        public void SystemParameters_SectionWrittenAndReadBackShowsTheSameRows()
        {
            string saved = Mtd.FilePathSystemparameters;
            // The test works on a temporary copy of the system-parameters file, so the real file
            // is left as it was. The finally block restores the path and deletes the copy.
            string copy = Path.GetTempFileName();
            File.Copy(saved, copy, true);
            Mtd.FilePathSystemparameters = copy;
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("ConfigItem");
                dt.Columns.Add("ConfigValue");
                dt.Rows.Add("Speed", "12");
                dt.Rows.Add("Delay", "3");
                // Writes a new group with two items and a description.
                config.SaveToXmL("NewGroup", dt, "A new group");

                using (DataGridView dgv = Grid())
                {
                    config.ReadXmlTodgv("NewGroup", dgv);
                    // Rows come back in the order they were written, so Delay is row 1.
                    Assert.Equal(2, dgv.Rows.Count);
                    Assert.Equal("Delay", dgv.Rows[1].Cells["ConfigItem"].Value);

                    dgv.Rows[1].Cells["ConfigValue"].Value = "4";
                    // UpdateXml saves the edited grid value back to the file, and a second fresh
                    // grid reads it again.
                    config.UpdateXml("NewGroup", dgv);
                }
                using (DataGridView dgv = Grid())
                {
                    config.ReadXmlTodgv("NewGroup", dgv);
                    Assert.Equal("4", dgv.Rows[1].Cells["ConfigValue"].Value);
                    // Reading the existing Scale group from the same copied file shows the new
                    // group left the others intact.
                    config.ReadXmlTodgv("Scale", dgv);
                    Assert.Equal("ScaleCount", dgv.Rows[0].Cells["ConfigItem"].Value);
                }
            }
            finally
            {
                Mtd.FilePathSystemparameters = saved;
                File.Delete(copy);
            }
        }

        [Fact]
        public void ScrewConfigAndDefaults_AreReadFromTheirFiles()
        {
            string value = new Random().Next(1, 1000).ToString();
            using (DataGridView dgv = Grid())
            {
                // The plural ReadXmlTodgvs/UpdateXmls pair handles the Screw group, and a random
                // value shows the write reached the file.
                config.ReadXmlTodgvs("Screw", dgv);
                dgv.Rows[0].Cells["ConfigValue"].Value = value;
                config.UpdateXmls("Screw", dgv);
            }
            using (DataGridView dgv = Grid())
            {
                config.ReadXmlTodgvs("Screw", dgv);
                Assert.Equal(value, dgv.Rows[0].Cells["ConfigValue"].Value);

                // The third argument changes what is read: with 1 the first item is StationNo,
                // with 2 it is NetworkNo.
                config.ReadDefaultsXmlTodgv("Communication", dgv, 1);
                Assert.Equal("StationNo", dgv.Rows[0].Cells["ConfigItem"].Value);
                config.ReadDefaultsXmlTodgv("Communication", dgv, 2);
                Assert.Equal("NetworkNo", dgv.Rows[0].Cells["ConfigItem"].Value);
            }
        }

        [Fact]
        public void SaveDataTableToXml_WritesATableThatReadsBack()
        {
            string path = Path.GetTempFileName();
            DataTable dt = config.GetBucketParameter();
            // Writes the bucket parameters to a temporary file; a plain DataTable.ReadXml must
            // recover the same ParamCode list in the same order.
            config.SaveDataTableToXml(dt, path);

            DataTable back = new DataTable();
            back.ReadXml(path);
            // The file is deleted before the assertion, so a failure does not leave it behind.
            File.Delete(path);
            Assert.Equal(Column(dt, "ParamCode"), Column(back, "ParamCode"));
        }
    }
}
