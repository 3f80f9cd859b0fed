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

        /// <summary>
        /// This machine's local copy of the material and bucket data.
        /// </summary>
        public static string LocalBasicInformationPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML", "BasicInformation.xml"); }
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

        /// <summary>
        /// True when the material and bucket data changed since this machine last copied them (or it
        /// never did).
        /// </summary>
        public bool IsBasicDataChange()
        {
            object changed = Scalar("SELECT IsChanged FROM BasicDataChange WHERE MachineName = @MachineName", P("@MachineName", Environment.MachineName));
            return changed == null || Convert.ToBoolean(changed);
        }

        /// <summary>
        /// Marks the material and bucket data as changed for every machine.
        /// </summary>
        public bool UpdateBasicDataChange()
        {
            Execute("UPDATE BasicDataChange SET IsChanged = 1, UpdateTime = NOW()");
            return true;
        }

        /// <summary>
        /// Clears the mark for this machine.
        /// </summary>
        public bool UpdateLocalBasicDataChange()
        {
            Execute("INSERT INTO BasicDataChange (MachineName, IsChanged, UpdateTime) VALUES (@MachineName, 0, NOW()) " +
                "ON DUPLICATE KEY UPDATE IsChanged = 0, UpdateTime = NOW()", P("@MachineName", Environment.MachineName));
            return true;
        }

        /// <summary>
        /// Writes this machine's local copy of the material and bucket data (LocalBasicInformationPath).
        /// </summary>
        public bool UpdateLocalBasicInformation()
        {
            DataSet ds = QuerySet("SELECT id, PartNo, PartName, PartClass FROM Parts ORDER BY PartNo; " +
                "SELECT id, AreaNo, BucketGroup, BucketNo, PlcBucketNo, ChannelNum, MaterialNo FROM Buckets ORDER BY AreaNo, BucketNo");
            ds.DataSetName = "BasicInformation";
            ds.Tables[0].TableName = "Parts";
            ds.Tables[1].TableName = "Buckets";
            Directory.CreateDirectory(Path.GetDirectoryName(LocalBasicInformationPath));
            ds.WriteXml(LocalBasicInformationPath, XmlWriteMode.WriteSchema);
            return true;
        }
    }
}
