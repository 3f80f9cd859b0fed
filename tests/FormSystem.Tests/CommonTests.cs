/*
 * Exercises the shared business-layer helpers and the operation log against the MySQL test
 * database that the "db" collection fixture prepares. CommonTests covers schema creation, the user
 * query, copying a grid into a table, exporting a grid to Excel and the database connection check.
 * AppConfigTests covers operation-log writes and the shared configuration list in Mtd. Both
 * classes join the "db" collection, so xUnit runs their tests one after another rather than in
 * parallel. That matters because several tests read or refill static state such as
 * Mtd.AppConfigList. Log rows are tagged with Db.Unique values, so each count covers only the rows
 * its own test wrote.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Common;
using FormSystem.BLL;
using FormSystem.BLL.AWS;
using FormSystem.Model;
using MySqlConnector;
using Xunit;

namespace FormSystem.Tests
{
    [Collection("db")]
    public class CommonTests
    {
        [Fact]
        public void CreateProcessDataBase_MakesADatabaseWithTheSchema()
        {
            // A fresh name on each run keeps this throwaway database apart from the shared test
            // database and from anything earlier runs left behind.
            string name = Db.Unique("formsystem_new_");
            // Same server and credentials as the test database, pointed at the new database, so
            // the reads below go to the new schema.
            string conn = new MySqlConnectionStringBuilder(Db.ConnectionString) { Database = name }.ConnectionString;
            try
            {
                // CreateProcessDataBase is called through the existing test database's connection
                // and reports success by returning true.
                Assert.True(new B_Common(Db.ConnectionString).CreateProcessDataBase(name));
                // GetAppConfigList refills the static Mtd.AppConfigList rather than returning a
                // list, so the assertion reads that shared list. A System/Language row there shows
                // the new schema came with its seed configuration.
                new B_AppConfig(conn).GetAppConfigList();
                Assert.Contains(Mtd.AppConfigList, c => c.GroupCode == "System" && c.ConfigItem == "Language");
            }
            finally
            {
                // Runs even when an assertion fails, so no extra database stays on the server; the
                // name is backtick-quoted because it is spliced into the statement.
                Db.Scalar("DROP DATABASE IF EXISTS `" + name + "`");
            }
        }

        [Fact]
        public void GetUserNotSa_GivesTheLoginThatIsNotTheAdministrator()
        {
            DataTable dt = new B_Common(Db.ConnectionString).GetUserNotSa();
            // Exactly one row is expected, holding a MySQL user@host login whose user part is
            // formsystem.
            Assert.Single(dt.Rows);
            Assert.StartsWith("formsystem@", dt.Rows[0]["UserName"].ToString());
        }

        [Fact]
        public void GetDgvToTable_CopiesEveryRowAsStringsAndKeepsNullCells()
        {
            // With AllowUserToAddRows off, the grid holds only the two added rows, so the table
            // must have exactly two rows.
            using (DataGridView dgv = new DataGridView { AllowUserToAddRows = false })
            {
                dgv.Columns.Add("Code", "Code");
                dgv.Columns.Add("Weight", "Weight");
                dgv.Rows.Add("A1", 1.5m);
                // A null cell is kept to check that it becomes DBNull rather than an empty string.
                dgv.Rows.Add("B2", null);

                DataTable dt = new B_Common(Db.ConnectionString).GetDgvToTable(dgv);

                Assert.Equal(new[] { "Code", "Weight" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                // Every column is copied as string-typed whatever the cell values were, so the
                // decimal 1.5m comes back as the text "1.5".
                Assert.Equal(typeof(string), dt.Columns["Weight"].DataType);
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal("1.5", dt.Rows[0]["Weight"]);
                Assert.Equal(DBNull.Value, dt.Rows[1]["Weight"]);
            }
        }

        [Fact]
        public void DataGridviewShowToExcel_WritesHeadersAndRowsAndRefusesAnEmptyGrid()
        {
            B_Common common = new B_Common(Db.ConnectionString);
            using (DataGridView dgv = new DataGridView())
            {
                // The cell templates carry the value types: Mono's cells do not fall back to their
                // column's ValueType.
                DataGridViewTextBoxColumn code = new DataGridViewTextBoxColumn { Name = "Code", HeaderText = "Code" };
                code.CellTemplate.ValueType = typeof(string);
                DataGridViewTextBoxColumn weight = new DataGridViewTextBoxColumn { Name = "Weight", HeaderText = "Weight (kg)" };
                weight.CellTemplate.ValueType = typeof(decimal);
                dgv.Columns.AddRange(code, weight);
                dgv.Rows.Add("0012", 1.5m);
                dgv.Rows.Add("A", 2m);
                dgv.Rows.Add("B", null);

                // This grid still has its new-row placeholder. The export puts the HeaderText
                // values in row 1 and the data from row 2 on.
                Assert.True(common.DataGridviewShowToExcel(dgv, true));

                // The export's workbook is read from the newest entry in Applications; passing
                // true as the second argument leaves it visible.
                Microsoft.Office.Interop.Excel.Application excel = Microsoft.Office.Interop.Excel.Application.Applications.Last();
                Assert.True(excel.Visible);
                Assert.Equal(new object[] { "Code", "Weight (kg)" }, new[] { excel.Cells[1, 1], excel.Cells[1, 2] });
                // String values get a leading apostrophe, so "0012" keeps its zeros as text.
                // Decimals are written as plain text and the null cell as an empty string.
                Assert.Equal(new object[] { "'0012", "1.5", "'A", "2", "'B", "" },
                    new[] { excel.Cells[2, 1], excel.Cells[2, 2], excel.Cells[3, 1], excel.Cells[3, 2], excel.Cells[4, 1], excel.Cells[4, 2] });
                // Row 5 stays empty, so the placeholder row after B was not exported.
                Assert.Null(excel.Cells[5, 1]);

                // Without the new-row placeholder, the last grid row is a real row.
                dgv.AllowUserToAddRows = false;
                Assert.True(common.DataGridviewShowToExcel(dgv, true));
                excel = Microsoft.Office.Interop.Excel.Application.Applications.Last();
                // B still lands in row 4 and nothing follows it, so the last real row is neither
                // dropped nor duplicated.
                Assert.Equal("'B", excel.Cells[4, 1]);
                Assert.Null(excel.Cells[5, 1]);

                // A hidden export leaves no Excel running.
                int running = Microsoft.Office.Interop.Excel.Application.Applications.Count;
                Assert.True(common.DataGridviewShowToExcel(dgv, false));
                Assert.Equal(running, Microsoft.Office.Interop.Excel.Application.Applications.Count);
            }

            // Counted before the empty export, so the check below shows that a grid with columns
            // but no rows is refused before any Excel instance is made.
            int made = Microsoft.Office.Interop.Excel.Application.Applications.Count;
            using (DataGridView empty = new DataGridView { AllowUserToAddRows = false })
            {
                empty.Columns.Add("Code", "Code");
                Assert.False(common.DataGridviewShowToExcel(empty, true));
            }
            Assert.Equal(made, Microsoft.Office.Interop.Excel.Application.Applications.Count);
        }

        [Fact]
        public void TestDBConn_OpensTheConfiguredConnection()
        {
            // Passes as long as TestDBConn returns without throwing; there is no return value to
            // check.
            new FormSystem.BLL.B_MainForm().TestDBConn();
        }
    }

    [Collection("db")]
    public class AppConfigTests
    {
        /// <summary>
        /// Counts the OperationLog rows of one OperatingType. Tests pass a Db.Unique type, so the
        /// count covers only their own rows.
        /// </summary>
        private static long CountLogs(string type)
        {
            return Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM OperationLog WHERE OperatingType = @t", new MySqlParameter("@t", type)));
        }

        [Fact]
        public void AddOperationLog_WritesOneRowAndItsTypeIsListed()
        {
            string type = Db.Unique("T");
            B_AppConfig b = new B_AppConfig(Db.ConnectionString);
            // A single entry carries both the header fields and the Field/NewValue pair.
            b.AddOperationLog(new OperationLog { Operator = "op", OperatingForm = "W1236", OperatingType = type, OperatingTime = DateTime.Now, Field = "W0030", NewValue = "F1" });

            Assert.Equal(1, CountLogs(type));
            // The newly written type must appear among the types that getOperationType returns.
            Assert.Contains(b.getOperationType().Rows.Cast<DataRow>(), r => r["OperatingType"].ToString() == type);
        }

        [Fact]
        public void AddOperationLogs_WritesOneRowPerEntryWithTheHeader()
        {
            string type = Db.Unique("T");
            // The header supplies Operator, OperatingForm, OperatingType and OperatingTime, while
            // the entries supply only Field and NewValue, so each written row merges the two.
            OperationLog header = new OperationLog { Operator = "op", OperatingForm = "W1236", OperatingType = type, OperatingTime = DateTime.Now };
            List<OperationLog> entries = new List<OperationLog>
            {
                new OperationLog { Field = "W0030", NewValue = "F1" },
                new OperationLog { Field = "W0031", NewValue = "Name" }
            };

            // Both B_AppConfig and B_OperationLog write the same two entries, hence 4 rows of this
            // type: 2 entries times 2 writers.
            new B_AppConfig(Db.ConnectionString).AddOperationLogs(entries, header);
            new B_OperationLog(Db.ConnectionString).AddOperationLogs(entries, header);

            Assert.Equal(4, CountLogs(type));
            // Each writer's W0031 row must carry the header's Operator, which shows the header was
            // merged into every entry.
            Assert.Equal(2L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM OperationLog WHERE OperatingType = @t AND Operator = 'op' AND Field = 'W0031'", new MySqlParameter("@t", type))));
        }

        [Fact]
        public void AddOperationLogs_WritesNothingWhenOneEntryFails()
        {
            string type = Db.Unique("T");
            OperationLog header = new OperationLog { Operator = "op", OperatingForm = "W1236", OperatingType = type, OperatingTime = DateTime.Now };
            List<OperationLog> entries = new List<OperationLog>
            {
                new OperationLog { Field = "W0030", NewValue = "F1" },
                new OperationLog { Field = new string('x', 200), NewValue = "too long a field" }
            };

            Assert.ThrowsAny<Exception>(() => new B_OperationLog(Db.ConnectionString).AddOperationLogs(entries, header));
            // Zero rows means the first entry, valid on its own, was not kept either: the entries
            // are written all or nothing.
            Assert.Equal(0, CountLogs(type));
        }

        [Fact]
        public void GetAppConfigList_FillsTheSharedList()
        {
            // A stale entry planted in the shared list must disappear, which shows
            // GetAppConfigList clears Mtd.AppConfigList before filling it.
            Mtd.AppConfigList.Add(new AppConfigModel { GroupCode = "stale" });
            new B_AppConfig(Db.ConnectionString).GetAppConfigList();

            Assert.DoesNotContain(Mtd.AppConfigList, c => c.GroupCode == "stale");
            AppConfigModel lang = Mtd.AppConfigList.Single(c => c.ConfigItem == "Language");
            // Single also checks that only one Language item exists. Its seeded value is zh-CN,
            // and its id comes from the database, hence above zero.
            Assert.Equal("zh-CN", lang.ConfigValue);
            Assert.True(lang.id > 0);
        }
    }
}
