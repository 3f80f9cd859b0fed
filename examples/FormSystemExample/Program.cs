/*
 * Runs the business layer once against the configured database. It makes sure the database exists,
 * prints the settings, then writes an operation log entry and prints the logged operation types
 * with their texts.
 */
using System;
using System.Configuration;
using System.Data;
using Common;
using FormSystem.BLL;
using FormSystem.BLL.AWS;
using FormSystem.Model;

namespace FormSystemExample
{
    /// <summary>
    /// FormSystem's one short example: the business layer against the configured database.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string conn = ConfigurationManager.ConnectionStrings["FormSystem"].ConnectionString;
            try
            {
                // Any failure of the connection test is taken as a missing database. That database
                // is then created under the Database name of the FormSystem connection string.
                new FormSystem.BLL.B_MainForm().TestDBConn();
            }
            catch (Exception)
            {
                string dbName = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = conn }["Database"].ToString();
                Console.WriteLine("Creating database " + dbName + ": " + new B_Common(conn).CreateProcessDataBase(dbName));
            }

            B_AppConfig appConfig = new B_AppConfig();
            appConfig.GetAppConfigList();
            // GetAppConfigList fills Mtd.AppConfigList, so it must run before this loop.
            foreach (AppConfigModel c in Mtd.AppConfigList)
                Console.WriteLine("Setting {0}.{1} = {2}", c.GroupCode, c.ConfigItem, c.ConfigValue);

            Mtd.UserName = "example";
            appConfig.AddOperationLog(new OperationLog { Operator = Mtd.UserName, OperatingForm = "W1236", OperatingType = "W1238", OperatingTime = DateTime.Now, Field = "W0030", NewValue = "EXAMPLE" });
            B_WordBank wordBank = new B_WordBank();
            // Each type code is printed beside its word-bank text.
            foreach (DataRow r in appConfig.getOperationType().Rows)
                Console.WriteLine("Logged operation type: {0} ({1})", r["OperatingType"], wordBank.GetLanguageTextByWordCode(r["OperatingType"].ToString()));
        }
    }
}
