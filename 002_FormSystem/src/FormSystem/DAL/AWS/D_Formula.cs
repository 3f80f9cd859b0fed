using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;
using MySqlConnector;

namespace FormSystem.DAL.AWS
{
    public class D_Formula : DalBase
    {
        public const string HighSpeed = "H";
        public const string LowSpeed = "L";

        private const string FormulaColumns = "f.GUID, f.FormulaCode, f.FormulaName, f.FormulaGroupNo, f.ProcessID, f.IsVerified, f.VerifiedBy, f.VerifyTime, f.CreateTime, f.UpdateTime";

        private const string EntryDataColumns = "FormulaType, ScaleNo, MaterialNo, MaterialWeight, StepNo, Speed1, DropDiff, Tolerance, Inch, WeighingSequenceNo, ValidFlag";

        private const string EntryColumns = "MFormulaGUID, " + EntryDataColumns;

        private const string ProcessColumns = "HighLow, SN, ActionID, MixingTime, MixingTemp, RotateSpeed, Pressure, PlatformID, ClosingConditionID, TurningTimes, RisingTime, FallingTime";

        private const string RoutingColumns = "StepNo, ScaleNo, SequenceNo, `Interval`";

        private const string ConstantTemperatureColumns = "ConstantTemperature, ConstantTime, MinRotateSpeed, MaxRotateSpeed";

        /// <summary>
        /// The tables that hold a recipe's parts: each with the column that names the recipe and
        /// its other columns.
        /// </summary>
        private static readonly string[][] RecipeParts =
        {
            new[] { "FormulaEntry", "MFormulaGUID", EntryDataColumns },
            new[] { "FormulaProcess", "FormulaGUID", ProcessColumns },
            new[] { "FormulaBlowdownRouting", "FormulaGUID", RoutingColumns },
            new[] { "FormulaConstantTemperature", "FormulaGUID", ConstantTemperatureColumns }
        };

        public D_Formula()
        {
        }

        public D_Formula(string connectionString)
            : base(connectionString)
        {
        }

        #region Recipe groups

        /// <summary>
        /// The groups; with HasNull an empty row comes first.
        /// </summary>
        public DataTable GetFormulaGroup(bool HasNull)
        {
            DataTable dt = Query("SELECT GroupNo FROM FormulaGroup ORDER BY GroupNo");
            if (HasNull)
                dt.Rows.InsertAt(dt.NewRow(), 0);
            return dt;
        }

        public bool isFormulaGroupExisting(string GroupNo)
        {
            return Exists("SELECT 1 FROM FormulaGroup WHERE GroupNo = @GroupNo", P("@GroupNo", GroupNo));
        }

        public void AddFormulaGroup(string GroupNo)
        {
            Execute("INSERT INTO FormulaGroup (GroupNo, CreateTime) VALUES (@GroupNo, NOW())", P("@GroupNo", GroupNo));
        }

        /// <summary>
        /// Not while a recipe is in the group.
        /// </summary>
        public bool CanDeleteFormulaGroup(string GroupNo)
        {
            return !Exists("SELECT 1 FROM Formula WHERE FormulaGroupNo = @GroupNo LIMIT 1", P("@GroupNo", GroupNo));
        }

        public void DeleteFormulaGroup(string GroupNo)
        {
            Execute("DELETE FROM FormulaGroup WHERE GroupNo = @GroupNo", P("@GroupNo", GroupNo));
        }

        /// <summary>
        /// Moves the recipe (GUID) into the group (FormulaGroupNo).
        /// </summary>
        public void UpdataFormulaGroup(FormulaModel fm)
        {
            Execute("UPDATE Formula SET FormulaGroupNo = @FormulaGroupNo, UpdateTime = NOW() WHERE GUID = @GUID",
                P("@FormulaGroupNo", fm.FormulaGroupNo), P("@GUID", fm.GUID));
        }

        #endregion

        #region Recipes

        /// <summary>
        /// The recipes of the group, or every recipe for "".
        /// </summary>
        public DataTable GetFormula(string formulaGroupNo)
        {
            return Query("SELECT " + FormulaColumns + " FROM Formula f WHERE @GroupNo = '' OR f.FormulaGroupNo = @GroupNo ORDER BY f.FormulaCode",
                P("@GroupNo", formulaGroupNo ?? ""));
        }

        /// <summary>
        /// GetFormula with each recipe's step count and total weight.
        /// </summary>
        public DataTable GetFormula2(string formulaGroupNo)
        {
            return Query("SELECT " + FormulaColumns + ", IFNULL(e.StepCount, 0) AS StepCount, IFNULL(e.TotalWeight, 0) AS TotalWeight FROM Formula f " +
                "LEFT JOIN (SELECT MFormulaGUID, COUNT(*) AS StepCount, SUM(MaterialWeight) AS TotalWeight FROM FormulaEntry GROUP BY MFormulaGUID) e " +
                "ON e.MFormulaGUID = f.GUID WHERE @GroupNo = '' OR f.FormulaGroupNo = @GroupNo ORDER BY f.FormulaCode", P("@GroupNo", formulaGroupNo ?? ""));
        }

        /// <summary>
        /// True when a recipe has the code.
        /// </summary>
        public bool isFormulaExisting(FormulaModel fm)
        {
            return Exists("SELECT 1 FROM Formula WHERE FormulaCode = @FormulaCode", P("@FormulaCode", fm.FormulaCode));
        }

        /// <summary>
        /// Adds the recipe, under a new GUID (set in fm), with its material steps.
        /// </summary>
        public void AddFormula(FormulaModel fm)
        {
            fm.GUID = Guid.NewGuid().ToString();
            InTransaction(execute =>
            {
                execute("INSERT INTO Formula (GUID, FormulaCode, FormulaName, FormulaGroupNo, ProcessID, CreateTime) " +
                    "VALUES (@GUID, @FormulaCode, @FormulaName, @FormulaGroupNo, @ProcessID, NOW())",
                    new[] { P("@GUID", fm.GUID), P("@FormulaCode", fm.FormulaCode), P("@FormulaName", fm.FormulaName),
                        P("@FormulaGroupNo", string.IsNullOrEmpty(fm.FormulaGroupNo) ? null : fm.FormulaGroupNo), P("@ProcessID", fm.ProcessID) });
                AddEntries(execute, fm);
            });
        }

        private static void AddEntries(Func<string, MySqlParameter[], int> execute, FormulaModel fm)
        {
            if (fm.FormulaEntryList == null)
                return;
            foreach (FormulaEntryModel fem in fm.FormulaEntryList)
            {
                fem.MFormulaGUID = fm.GUID;
                execute(InsertEntrySql, EntryValues(fem));
            }
        }

        private const string InsertEntrySql = "INSERT INTO FormulaEntry (" + EntryColumns + ", CreateTime) VALUES (@MFormulaGUID, @FormulaType, @ScaleNo, " +
            "@MaterialNo, @MaterialWeight, @StepNo, @Speed1, @DropDiff, @Tolerance, @Inch, @WeighingSequenceNo, @ValidFlag, NOW())";

        private static MySqlParameter[] EntryValues(FormulaEntryModel fem)
        {
            return new[] { P("@MFormulaGUID", fem.MFormulaGUID), P("@FormulaType", fem.FormulaType), P("@ScaleNo", fem.ScaleNo), P("@MaterialNo", fem.MaterialNo),
                P("@MaterialWeight", fem.MaterialWeight), P("@StepNo", fem.StepNo), P("@Speed1", fem.Speed1), P("@DropDiff", fem.DropDiff),
                P("@Tolerance", fem.Tolerance), P("@Inch", fem.Inch), P("@WeighingSequenceNo", fem.WeighingSequenceNo), P("@ValidFlag", fem.ValidFlag) };
        }

        /// <summary>
        /// False once a work order uses the recipe.
        /// </summary>
        public bool CanBeDeleteFormula(FormulaModel fm)
        {
            return !Exists("SELECT 1 FROM WorkOrder WHERE FormulaGUID = @GUID LIMIT 1", P("@GUID", fm.GUID));
        }

        /// <summary>
        /// Deletes the recipe with its steps, routing and parameters.
        /// </summary>
        public void DeleteFormula(FormulaModel fm)
        {
            InTransaction(execute =>
            {
                foreach (string[] part in RecipeParts)
                    execute("DELETE FROM " + part[0] + " WHERE " + part[1] + " = @GUID", new[] { P("@GUID", fm.GUID) });
                execute("DELETE FROM Formula WHERE GUID = @GUID", new[] { P("@GUID", fm.GUID) });
            });
        }

        /// <summary>
        /// A new recipe (code and name from fm, its new GUID set in fm) with the steps, routing and
        /// parameters of the recipe fm.GUID.
        /// </summary>
        public void CopyFormula(FormulaModel fm)
        {
            string source = fm.GUID;
            fm.GUID = Guid.NewGuid().ToString();
            InTransaction(execute =>
            {
                MySqlParameter[] ps = { P("@New", fm.GUID), P("@Old", source), P("@FormulaCode", fm.FormulaCode), P("@FormulaName", fm.FormulaName) };
                if (execute("INSERT INTO Formula (GUID, FormulaCode, FormulaName, FormulaGroupNo, ProcessID, CreateTime) " +
                    "SELECT @New, @FormulaCode, @FormulaName, FormulaGroupNo, ProcessID, NOW() FROM Formula WHERE GUID = @Old", ps) == 0)
                    throw new InvalidOperationException("There is no recipe " + source + " to copy.");
                foreach (string[] part in RecipeParts)
                    execute("INSERT INTO " + part[0] + " (" + part[1] + ", " + part[2] + ") SELECT @New, " + part[2] +
                        " FROM " + part[0] + " WHERE " + part[1] + " = @Old", ps);
            });
        }

        /// <summary>
        /// Stores the verification data.
        /// </summary>
        public void VerifyFormula(FormulaModel fm)
        {
            Execute("UPDATE Formula SET IsVerified = @IsVerified, VerifiedBy = @VerifiedBy, VerifyTime = @VerifyTime, UpdateTime = NOW() WHERE GUID = @GUID",
                P("@IsVerified", fm.IsVerified), P("@VerifiedBy", fm.VerifiedBy), P("@VerifyTime", fm.VerifyTime ?? DateTime.Now), P("@GUID", fm.GUID));
        }

        /// <summary>
        /// The shortest time the recipe's mixing steps take: the steps of one platform run one
        /// after the other, the platforms side by side, so it is the largest platform total of
        /// MixingTime (in the unit the steps hold); 0 without steps.
        /// </summary>
        public int CheckFormulaProcess(FormulaModel fm)
        {
            return Convert.ToInt32(Scalar("SELECT IFNULL(MAX(t.Total), 0) FROM (SELECT SUM(IFNULL(MixingTime, 0)) AS Total FROM FormulaProcess " +
                "WHERE FormulaGUID = @GUID GROUP BY PlatformID) t", P("@GUID", fm.GUID)));
        }

        /// <summary>
        /// Which scale weighs the material: a material in a bucket (InTank) is weighed by the
        /// bucket's area (ScaleNo); one in none by hand.
        /// </summary>
        public DataTable GetScaleType(string pn)
        {
            return Query("SELECT p.PartNo, p.PartClass, MIN(b.AreaNo) AS ScaleNo, COUNT(b.id) > 0 AS InTank FROM Parts p " +
                "LEFT JOIN Buckets b ON b.MaterialNo = p.PartNo WHERE p.PartNo = @PartNo GROUP BY p.PartNo, p.PartClass", P("@PartNo", pn));
        }

        /// <summary>
        /// The SN of the process tree (top entry of the process configuration) that the platform
        /// belongs to; 0 for an unknown platform.
        /// </summary>
        public int GetPlatformConfigSN(int PlatformID)
        {
            DataTable config = new D_WordBank_XML(ConnectionString).GetProcessConfig();
            DataRow entry = config.Rows.Cast<DataRow>().FirstOrDefault(r => (int)r["ID"] == PlatformID);
            while (entry != null && (int)entry["ParentID"] != 0)
                entry = config.Rows.Cast<DataRow>().FirstOrDefault(r => (int)r["ID"] == (int)entry["ParentID"]);
            return entry == null ? 0 : (int)entry["SN"];
        }

        /// <summary>
        /// The SN of the process configuration entry; 0 for an unknown one.
        /// </summary>
        public int GetProcessConfigSnByID(string ConfigID)
        {
            return new D_WordBank_XML(ConnectionString).GetProcessConfig().Rows.Cast<DataRow>()
                .Where(r => r["ID"].ToString() == ConfigID).Select(r => (int)r["SN"]).FirstOrDefault();
        }

        /// <summary>
        /// Sets the default feed type of the process.
        /// </summary>
        public void SwitchFeedType(string ProcessID, string ConfigCode)
        {
            Execute("UPDATE Process SET FeedType = @ConfigCode, EditTime = NOW() WHERE id = @id", P("@ConfigCode", ConfigCode), P("@id", ProcessID));
        }

        #endregion

        #region Material steps

        /// <summary>
        /// The material steps of the recipe (fepm.MFormulaGUID) with the materials' names.
        /// </summary>
        public DataTable GetFormulaEntryParam(FormulaEntryModel fepm)
        {
            return Query("SELECT e.id, e." + EntryColumns.Replace(", ", ", e.") + ", p.PartName FROM FormulaEntry e LEFT JOIN Parts p ON p.PartNo = e.MaterialNo " +
                "WHERE e.MFormulaGUID = @GUID ORDER BY e.StepNo, e.id", P("@GUID", fepm.MFormulaGUID));
        }

        /// <summary>
        /// True when the recipe already has the material at that step.
        /// </summary>
        public bool IsExistFormulaEntry(FormulaEntryModel fem)
        {
            return Exists("SELECT 1 FROM FormulaEntry WHERE MFormulaGUID = @GUID AND MaterialNo = @MaterialNo AND StepNo = @StepNo",
                P("@GUID", fem.MFormulaGUID), P("@MaterialNo", fem.MaterialNo), P("@StepNo", fem.StepNo));
        }

        public void AddFormulaEntry(FormulaEntryModel fem)
        {
            Execute(InsertEntrySql, EntryValues(fem));
        }

        public void DelFormulaEntry(FormulaEntryModel fem)
        {
            Execute("DELETE FROM FormulaEntry WHERE id = @id", P("@id", fem.id));
        }

        /// <summary>
        /// Writes the grid's steps back; a new row joins the recipe strGuid.
        /// </summary>
        public void SaveFormulaEntry(DataTable dt, DataGridView dgv, string strGuid)
        {
            EndEdit(dgv);
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Added && dr["MFormulaGUID"] == DBNull.Value)
                    dr["MFormulaGUID"] = strGuid;
            }
            SaveTable(dt, null, "SELECT id, " + EntryColumns + " FROM FormulaEntry");
        }

        /// <summary>
        /// True when the recipe's step numbers start at 1 and run on without a gap (so none is
        /// negative); a recipe without steps passes.
        /// </summary>
        public bool IsSerialStepNo(FormulaEntryModel fem)
        {
            object serial = Scalar("SELECT MIN(StepNo) = 1 AND MAX(StepNo) = COUNT(DISTINCT StepNo) FROM FormulaEntry WHERE MFormulaGUID = @GUID",
                P("@GUID", fem.MFormulaGUID));
            return serial == null || Convert.ToBoolean(serial);
        }

        /// <summary>
        /// True when the recipe has a material step.
        /// </summary>
        public bool HaveMaterialFormulaEntry(FormulaEntryModel fem)
        {
            return Exists("SELECT 1 FROM FormulaEntry WHERE MFormulaGUID = @GUID LIMIT 1", P("@GUID", fem.MFormulaGUID));
        }

        #endregion

        #region Import

        public void AddFormulaByImport(FormulaModel fm)
        {
            AddFormula(fm);
        }

        /// <summary>
        /// The recipe (fm.GUID) takes fm's name and material steps in place of its own.
        /// </summary>
        public void UpdateFormulaByImport(FormulaModel fm)
        {
            InTransaction(execute =>
            {
                execute("UPDATE Formula SET FormulaName = @FormulaName, UpdateTime = NOW() WHERE GUID = @GUID", new[] { P("@FormulaName", fm.FormulaName), P("@GUID", fm.GUID) });
                execute("DELETE FROM FormulaEntry WHERE MFormulaGUID = @GUID", new[] { P("@GUID", fm.GUID) });
                AddEntries(execute, fm);
            });
        }

        #endregion

        #region Mixing process, carbon-black routing, constant temperature

        /// <summary>
        /// The recipe's mixing steps of that speed (HighSpeed or LowSpeed; "" for both), in order.
        /// </summary>
        public DataTable GetProcessEntry(string strGUID, string isHighLowProcess)
        {
            return Query("SELECT id, FormulaGUID, " + ProcessColumns + " FROM FormulaProcess WHERE FormulaGUID = @GUID AND (@HighLow = '' OR HighLow = @HighLow) " +
                "ORDER BY HighLow, SN", P("@GUID", strGUID), P("@HighLow", isHighLowProcess ?? ""));
        }

        /// <summary>
        /// GetProcessEntry for the recipe of the work order.
        /// </summary>
        public DataTable GetProcessEntryByFormula(string strWorkOrder, string isHighLowProcess)
        {
            object guid = Scalar("SELECT FormulaGUID FROM WorkOrder WHERE WorkOrderNo = @WorkOrderNo", P("@WorkOrderNo", strWorkOrder));
            return GetProcessEntry(guid == null ? "" : guid.ToString(), isHighLowProcess);
        }

        /// <summary>
        /// A step at position sn of the recipe's process of that speed; the steps from sn on move
        /// one down.
        /// </summary>
        private void AddStep(string guid, string highLow, int sn, object actionID, object rotateSpeed)
        {
            InTransaction(execute =>
            {
                execute("UPDATE FormulaProcess SET SN = SN + 1 WHERE FormulaGUID = @GUID AND HighLow = @HighLow AND SN >= @SN",
                    new[] { P("@GUID", guid), P("@HighLow", highLow), P("@SN", sn) });
                execute("INSERT INTO FormulaProcess (FormulaGUID, HighLow, SN, ActionID, RotateSpeed) VALUES (@GUID, @HighLow, @SN, @ActionID, @RotateSpeed)",
                    new[] { P("@GUID", guid), P("@HighLow", highLow), P("@SN", sn), P("@ActionID", actionID), P("@RotateSpeed", rotateSpeed) });
            });
        }

        /// <summary>
        /// A high-speed step of the action (an id of the process configuration) at position sn.
        /// </summary>
        public void AddFormulaProcess(string strGUID, string ActionID, string sn)
        {
            AddStep(strGUID, HighSpeed, Convert.ToInt32(sn), ActionID, null);
        }

        /// <summary>
        /// Deletes the step; the later steps of its process close up.
        /// </summary>
        public void DeleteFormulaProcess(string sid, string sn, string sGuid)
        {
            InTransaction(execute =>
            {
                execute("UPDATE FormulaProcess p JOIN FormulaProcess d ON d.id = @id SET p.SN = p.SN - 1 " +
                    "WHERE p.FormulaGUID = @GUID AND p.HighLow = d.HighLow AND p.SN > @SN", new[] { P("@id", sid), P("@GUID", sGuid), P("@SN", sn) });
                execute("DELETE FROM FormulaProcess WHERE id = @id", new[] { P("@id", sid) });
            });
        }

        public void SaveFormulaProcess(DataTable dt, DataGridView dgv)
        {
            SaveTable(dt, dgv, "SELECT id, FormulaGUID, " + ProcessColumns + " FROM FormulaProcess");
        }

        /// <summary>
        /// Swaps two steps: id1 takes sn2 and id2 takes sn1.
        /// </summary>
        public void SortingFormulaProcess(int id1, int sn1, int id2, int sn2)
        {
            InTransaction(execute =>
            {
                execute("UPDATE FormulaProcess SET SN = @SN WHERE id = @id", new[] { P("@SN", sn2), P("@id", id1) });
                execute("UPDATE FormulaProcess SET SN = @SN WHERE id = @id", new[] { P("@SN", sn1), P("@id", id2) });
            });
        }

        /// <summary>
        /// The step fem.id moves to the speed fem.FormulaType (HighSpeed or LowSpeed; kept when
        /// empty) and turns at fem.Speed1.
        /// </summary>
        public void UpdateHighLowMixerProcess(FormulaEntryModel fem)
        {
            Execute("UPDATE FormulaProcess SET HighLow = IFNULL(NULLIF(@HighLow, ''), HighLow), RotateSpeed = @RotateSpeed WHERE id = @id",
                P("@HighLow", fem.FormulaType), P("@RotateSpeed", fem.Speed1), P("@id", fem.id));
        }

        /// <summary>
        /// A low-speed step of the recipe fem.MFormulaGUID at position fem.StepNo, turning at
        /// fem.Speed1.
        /// </summary>
        public void AddLowMixerProcess(FormulaEntryModel fem)
        {
            AddStep(fem.MFormulaGUID, LowSpeed, fem.StepNo ?? 1, null, fem.Speed1);
        }

        public DataTable GetBlowdownRouting(string strGuid)
        {
            return Query("SELECT id, FormulaGUID, " + RoutingColumns + " FROM FormulaBlowdownRouting WHERE FormulaGUID = @GUID ORDER BY StepNo, SequenceNo, id",
                P("@GUID", strGuid));
        }

        public void SaveBlowdownRouting(DataTable dt, DataGridView dgv)
        {
            SaveTable(dt, dgv, "SELECT id, FormulaGUID, " + RoutingColumns + " FROM FormulaBlowdownRouting");
        }

        public DataTable GetFormulaConstantTemperatureParam(string FormulaGUID)
        {
            return Query("SELECT FormulaGUID, " + ConstantTemperatureColumns + " FROM FormulaConstantTemperature WHERE FormulaGUID = @GUID", P("@GUID", FormulaGUID));
        }

        /// <summary>
        /// Stores the recipe's parameters and returns them as stored.
        /// </summary>
        public DataTable UpdateFormulaConstantTemperatureParam(ConstantTemperatureParamModel ctpModel)
        {
            Execute("INSERT INTO FormulaConstantTemperature (FormulaGUID, " + ConstantTemperatureColumns + ") " +
                "VALUES (@GUID, @ConstantTemperature, @ConstantTime, @MinRotateSpeed, @MaxRotateSpeed) ON DUPLICATE KEY UPDATE " +
                "ConstantTemperature = @ConstantTemperature, ConstantTime = @ConstantTime, MinRotateSpeed = @MinRotateSpeed, MaxRotateSpeed = @MaxRotateSpeed",
                P("@GUID", ctpModel.FormulaGUID), P("@ConstantTemperature", ctpModel.ConstantTemperature), P("@ConstantTime", ctpModel.ConstantTime),
                P("@MinRotateSpeed", ctpModel.MinRotateSpeed), P("@MaxRotateSpeed", ctpModel.MaxRotateSpeed));
            return GetFormulaConstantTemperatureParam(ctpModel.FormulaGUID);
        }

        /// <summary>
        /// The constant-temperature parameters of the recipe with that code.
        /// </summary>
        public DataTable GetFormulaConstantTempMixingParams(string FormulaNo)
        {
            return Query("SELECT f.FormulaCode, f.FormulaName, t.FormulaGUID, t." + ConstantTemperatureColumns.Replace(", ", ", t.") + " FROM FormulaConstantTemperature t " +
                "JOIN Formula f ON f.GUID = t.FormulaGUID WHERE f.FormulaCode = @FormulaCode", P("@FormulaCode", FormulaNo));
        }

        #endregion
    }
}
