using System;
using System.Data;
using System.IO;
using MySqlConnector;

namespace FormSystem.DAL
{
    public class D_Common : DalBase
    {
        /// <summary>
        /// The schema script that ships with the code, copied beside the program.
        /// </summary>
        public static string SchemaScriptPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "FormSystem.sql"); }
        }

        public D_Common()
        {
        }

        public D_Common(string connectionString)
            : base(connectionString)
        {
        }

        public bool CreateProcessDataBase(string DbName)
        {
            string script = File.ReadAllText(SchemaScriptPath);
            MySqlConnectionStringBuilder server = new MySqlConnectionStringBuilder(ConnectionString) { Database = "" };
            using (MySqlConnection conn = new MySqlConnection(server.ConnectionString))
            {
                conn.Open();
                using (MySqlCommand cmd = new MySqlCommand("CREATE DATABASE IF NOT EXISTS `" + DbName.Replace("`", "``") + "` CHARACTER SET utf8mb4", conn))
                    cmd.ExecuteNonQuery();
                conn.ChangeDatabase(DbName);
                using (MySqlCommand cmd = new MySqlCommand(script, conn))
                    cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// The current login's row, or none when the login is the server's administrator (root).
        /// </summary>
        public DataTable GetUserNotSa()
        {
            return Query("SELECT CURRENT_USER() AS UserName FROM DUAL WHERE SUBSTRING_INDEX(CURRENT_USER(), '@', 1) <> 'root'");
        }

        public bool IsBasicDataChange()
        {
            throw new NotImplementedException();
        }

        public bool UpdateBasicDataChange()
        {
            throw new NotImplementedException();
        }

        public bool UpdateLocalBasicDataChange()
        {
            throw new NotImplementedException();
        }

        public bool UpdateLocalBasicInformation()
        {
            throw new NotImplementedException();
        }
    }
}
