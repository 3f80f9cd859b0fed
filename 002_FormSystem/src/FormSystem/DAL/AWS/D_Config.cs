using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MySqlConnector;

namespace FormSystem.DAL.AWS
{
    public class D_Config : DalBase
    {
        /// <summary>
        /// The name of the remote database's connection string in the config file.
        /// </summary>
        public const string RemoteConnectionName = "Remote";

        /// <summary>
        /// The tables that hold records. ClearDatabase empties only these; settings and master
        /// data (levels, menus, parameters, materials, recipes) are never among them.
        /// </summary>
        public static readonly string[] RecordTables =
        {
            "OperationLog",
            "AlarmLog",
            "StockLog",
            "MaterialBarcode",
            "WorkOrder",
            "WorkOrderCompletion",
            "WeighingRecord",
            "RealTimeWeighingRecord",
            "WeighingRecheckRecord",
            "DataCollection",
            "RubberTemperature",
            "ManHours",
            "AutoCalibrateScale",
            "PackingList",
            "ProcessDataCollection",
            "ProcessTypeRecord",
            "TRS_Parameter",
            "TRS_DataCollection",
            "TRS_StepData"
        };

        public D_Config()
        {
        }

        public D_Config(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// With "Other" in the list, empties every record table that the list does not name;
        /// without it, empties only the record tables that the list names.
        /// </summary>
        public void ClearDatabase(List<string> ltTables)
        {
            bool other = ltTables.Contains("Other");
            string[] tables = RecordTables.Where(t => ltTables.Contains(t) != other).ToArray();
            InTransaction(execute =>
            {
                foreach (string table in tables)
                    execute("DELETE FROM " + table, new MySqlParameter[0]);
            });
        }

        /// <summary>
        /// ClearDatabase on the remote database, reached through its own connection string.
        /// </summary>
        public void ClearRemoteDatabase(List<string> ltTables)
        {
            new D_Config(ConnectionStringOf(RemoteConnectionName)).ClearDatabase(ltTables);
        }

        public DataTable GetBucketParameter()
        {
            return GetParameters("Bucket");
        }

        public DataTable GetDefaultParameter()
        {
            return GetParameters("Default");
        }

        private DataTable GetParameters(string group)
        {
            return Query("SELECT id, ParamGroup, ParamCode, ParamName, ParamValue, SortID, LanguageWordCode FROM DefaultParameter " +
                "WHERE ParamGroup = @ParamGroup ORDER BY SortID, id", P("@ParamGroup", group));
        }

        public DataTable GetLevels()
        {
            return Query("SELECT LevelID, LevelName, LanguageWordCode FROM Levels ORDER BY LevelID");
        }

        /// <summary>
        /// One row per menu and level: may that level open that menu. The advanced list adds the
        /// advanced menus.
        /// </summary>
        public DataTable GetMenuLevels(bool IsAdvanced)
        {
            return Query("SELECT ml.id, ml.MenuNo, m.MenuName, ml.LevelID, l.LevelName, ml.Enabled FROM MenuLevels ml " +
                "JOIN Menus m ON m.MenuNo = ml.MenuNo JOIN Levels l ON l.LevelID = ml.LevelID " +
                "WHERE m.IsAdvanced = 0 OR @IsAdvanced ORDER BY m.SortID, ml.LevelID", P("@IsAdvanced", IsAdvanced));
        }

        /// <summary>
        /// The levels a user logs in as.
        /// </summary>
        public DataTable GetRoles()
        {
            return Query("SELECT LevelID, LevelName FROM Levels ORDER BY LevelID");
        }

        private static XElement FindGroup(XDocument doc, string IOGroup)
        {
            return doc.Root.Elements("Group").FirstOrDefault(g => (string)g.Attribute("Name") == IOGroup);
        }

        /// <summary>
        /// Shows the IOGroup section of the file in the grid, one row per Item.
        /// </summary>
        public void ReadXmlTodgv(string IOGroup, string path, DataGridView dgv)
        {
            XElement group = FindGroup(XDocument.Load(path), IOGroup);
            List<XElement> items = group == null ? new List<XElement>() : group.Elements("Item").ToList();
            DataTable dt = new DataTable(IOGroup);
            foreach (string name in items.SelectMany(i => i.Elements()).Select(e => e.Name.LocalName).Distinct())
                dt.Columns.Add(name);
            foreach (XElement item in items)
            {
                DataRow dr = dt.NewRow();
                foreach (XElement field in item.Elements())
                    dr[field.Name.LocalName] = field.Value;
                dt.Rows.Add(dr);
            }
            dgv.DataSource = dt;
        }

        public void SaveDataTableToXml(DataTable dt, string xmlFilePath)
        {
            if (string.IsNullOrEmpty(dt.TableName))
                dt.TableName = "Table";
            dt.WriteXml(xmlFilePath, XmlWriteMode.WriteSchema);
        }

        public void SaveDefaultParameter(DataTable dt, DataGridView dgv)
        {
            SaveTable(dt, dgv, "SELECT id, ParamGroup, ParamCode, ParamName, ParamValue, SortID, LanguageWordCode FROM DefaultParameter");
        }

        public void SaveMenuLevels(DataTable dt, DataGridView dgv)
        {
            SaveTable(dt, dgv, "SELECT id, MenuNo, LevelID, Enabled FROM MenuLevels");
        }

        public void UpdatePassword(string LevelID, string Password)
        {
            Execute("UPDATE Levels SET Password = @Password WHERE LevelID = @LevelID", P("@Password", Password), P("@LevelID", LevelID));
        }

        /// <summary>
        /// Writes the grid's rows back into the IOGroup section of the file.
        /// </summary>
        public void UpdateXml(string IOGroup, string path, DataGridView dgv)
        {
            dgv.EndEdit();
            XElement group = FindGroup(XDocument.Load(path), IOGroup);
            WriteDtToXml(IOGroup, path, (DataTable)dgv.DataSource, group == null ? "" : (string)group.Attribute("Description"));
        }

        /// <summary>
        /// True only when the password is the level's stored one.
        /// </summary>
        public bool UserLogin(string LevelID, string strPassword)
        {
            return Exists("SELECT 1 FROM Levels WHERE LevelID = @LevelID AND Password = @Password",
                P("@LevelID", LevelID), P("@Password", strPassword ?? ""));
        }

        /// <summary>
        /// Writes the table as the IOGroup section of the file, one Item per row, replacing the
        /// section's rows; the file is made when missing.
        /// </summary>
        public void WriteDtToXml(string IOGroup, string path, DataTable pDt, string Description)
        {
            XDocument doc = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("Config"));
            XElement group = FindGroup(doc, IOGroup);
            if (group == null)
            {
                group = new XElement("Group", new XAttribute("Name", IOGroup));
                doc.Root.Add(group);
            }
            group.RemoveNodes();
            group.SetAttributeValue("Description", Description);
            foreach (DataRow dr in pDt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                    continue;
                group.Add(new XElement("Item", pDt.Columns.Cast<DataColumn>().Select(c => new XElement(c.ColumnName, dr[c].ToString()))));
            }
            doc.Save(path);
        }
    }
}
