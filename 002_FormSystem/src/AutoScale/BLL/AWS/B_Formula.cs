/*
 * Business-layer facade for recipes, their entries, process steps and recipe groups. Most public
 * methods pass their arguments straight to a D_Formula instance (a few go to B_WordBank) and let
 * any exception propagate unchanged. The one method with real logic is ImportFormula. It splits an
 * imported table into one recipe per code and vets each recipe with GetNotExistMaterial and
 * CheckFormulaEntry against the material and bucket tables from D_MaterialAndTanks. It then
 * inserts or updates the recipe through D_Formula, and for inserts it also writes an operation log
 * through D_OperationLog. The four data-access fields are set once by a constructor and shared by
 * every later call.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using AutoScale.Model.AWS;
using AutoScale.Model;
using System.Windows.Forms;
using System.Collections;
using AutoScale.DAL.AWS;

namespace AutoScale.BLL.AWS
{
    /// <summary>
    /// Every try { ... } catch { throw; } in this class rethrows the same exception with its
    /// original stack trace and adds no handling, so callers must catch data-layer errors
    /// themselves.
    /// </summary>
    public class B_Formula
    {
        /// <summary>
        /// Recipe data access; ImportFormula also uses it for the snapshot of existing recipes and
        /// for the insert and update.
        /// </summary>
        D_Formula d_Formula;
        B_WordBank b_WordBank;
        /// <summary>
        /// Used only on the import path: GetMaterials supplies the known part numbers and
        /// GetBuckets supplies the material-to-bucket rows.
        /// </summary>
        D_MaterialAndTanks d_MaterialAndTanks;
        /// <summary>
        /// Receives the operation-log batch written after each recipe that ImportFormula inserts.
        /// </summary>
        D_OperationLog d_OperationLog;

        /// <summary>
        /// Each data-access object is built with its parameterless constructor; no connection
        /// settings are passed in.
        /// </summary>
        public B_Formula()
        {
            d_Formula = new D_Formula();
            b_WordBank = new B_WordBank();
            d_MaterialAndTanks = new D_MaterialAndTanks();
            d_OperationLog = new D_OperationLog();
        }

        /// <summary>
        /// Both "connstring" and "DBIP" must be present. If either is missing, the body is skipped
        /// and all four fields stay null, so any later call on this instance throws
        /// NullReferenceException. B_WordBank gets the whole dictionary, while the D_ classes get
        /// only the two values.
        /// </summary>
        public B_Formula(Dictionary<string, string> dicConfig)
        {
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_Formula = new D_Formula(dicConfig["connstring"], dicConfig["DBIP"]);
                b_WordBank = new B_WordBank(dicConfig);
                d_MaterialAndTanks = new D_MaterialAndTanks(dicConfig["connstring"], dicConfig["DBIP"]);
                d_OperationLog = new D_OperationLog(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }

        public DataTable GetFormula(string formulaGroupNo = "")
        {
            try
            {
                return d_Formula.GetFormula(formulaGroupNo);
            }
            catch
            {
                throw;

            }
        }

        public DataTable GetFormula2(string formulaGroupNo = "")
        {
            try
            {
                return d_Formula.GetFormula2(formulaGroupNo);
            }
            catch
            {
                throw;

            }
        }

        public int CheckFormulaProcess(FormulaModel fm)
        {
            try
            {
                return d_Formula.CheckFormulaProcess(fm);
            }
            catch
            {
                throw;
            }
        }

        public void VerifyFormula(FormulaModel fm)
        {
            try
            {
                d_Formula.VerifyFormula(fm);
            }
            catch
            {
                throw;
            }
        }

        public void SwitchFeedType(string ProcessID, string ConfigCode)
        {
            try
            {
                d_Formula.SwitchFeedType(ProcessID, ConfigCode);
            }
            catch
            {
                throw;
            }
        }

        public int GetPlatformConfigSN(int PlatformID)
        {
            try
            {
                return d_Formula.GetPlatformConfigSN(PlatformID);
            }
            catch
            {
                throw;
            }
        }

        public bool isFormulaExisting(FormulaModel fm)
        {
            try
            {
                return d_Formula.isFormulaExisting(fm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Used for single-recipe creation; ImportFormula uses D_Formula.AddFormulaByImport instead
        /// and writes its own log.
        /// </summary>
        public void AddFormula(FormulaModel fm)
        {
            try
            {
                d_Formula.AddFormula(fm);
            }
            catch
            {
                throw;
            }
        }

        public bool CanBeDeleteFormula(FormulaModel fm)
        {
            try
            {
                return d_Formula.CanBeDeleteFormula(fm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Does not call CanBeDeleteFormula itself; that check is left to the caller.
        /// </summary>
        public void DeleteFormula(FormulaModel fm)
        {
            try
            {
                d_Formula.DeleteFormula(fm);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetFormulaEntryParam(FormulaEntryModel fepm)
        {
            try
            {
                return d_Formula.GetFormulaEntryParam(fepm);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetScaleType(string pn)
        {
            try
            {
                return d_Formula.GetScaleType(pn);
            }
            catch
            {
                throw;
            }
        }

        public bool IsExistFormulaEntry(FormulaEntryModel fem)
        {
            try
            {
                return d_Formula.IsExistFormulaEntry(fem);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Does not call IsExistFormulaEntry first, so duplicate checking is up to the caller.
        /// </summary>
        public void AddFormulaEntry(FormulaEntryModel fem)
        {
            try
            {
                d_Formula.AddFormulaEntry(fem);
            }
            catch
            {
                throw;
            }
        }

        public void DelFormulaEntry(FormulaEntryModel fem)
        {
            try
            {
                d_Formula.DelFormulaEntry(fem);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns how many recipes were inserted or updated; skipped recipes are not counted and
        /// raise no error. Column 0 is read by position as the recipe code and column 1 as its
        /// name. Columns named MaterialNo, MaterialWeight and StepNo must exist and hold strings,
        /// because they are read by name here and through Field&lt;string&gt; in CheckFormulaEntry.
        /// </summary>
        public int ImportFormula(DataTable dt)
        {
            // Applied only to the weight written to the operation log: a parsed weight of 2.5 is
            // logged as "2500.0", while AddFormulaByImport receives 2.5.
            int iConfigTimes = 1000;
            try
            {
                // Loaded once per import and reused for every recipe. Only part classes "2" and
                // "5" count as known materials, so an entry with any other part number causes its
                // whole recipe to be skipped.
                DataTable dtMaterials = d_MaterialAndTanks.GetMaterials(new List<string>() { "2", "5" });
                // Snapshot of existing recipes, taken before any insert and used later to choose
                // between insert and update.
                DataTable dtFormula = d_Formula.GetFormula("");
                string strFormulaCode = dt.Columns[0].ColumnName;
                string strFormulaName = dt.Columns[1].ColumnName;
                string strFormulaMaterial = dt.Columns[2].ColumnName;
                string strFormulaMaterialWeight = dt.Columns[3].ColumnName;
                string strFormulaStepNo = dt.Columns[4].ColumnName;

                DataTable dtFormulaEntry = new DataTable();
                // One view serves two steps: it first yields the distinct titles, then, after each
                // RowFilter change, the rows of one recipe.
                DataView dv = new DataView(dt);
                // Distinct (code, name) pairs. The same code under two names yields two titles;
                // only the first is processed, with that name and every row of its code.
                DataTable dtFormulaTitles = dv.ToTable(true, strFormulaCode, strFormulaName);
                // Ensures each code is processed once, even when the title table lists it under
                // several names.
                HashSet<string> handledCodes = new HashSet<string>();
                int rowCount = 0;

                foreach (DataRow dr in dtFormulaTitles.Rows)
                {
                    string strCurrentFormulaCode = dr[0].ToString();
                    string strCurrentFormulaName = dr[1].ToString();

                    // Rows with a blank code are ignored entirely.
                    if (string.IsNullOrWhiteSpace(strCurrentFormulaCode))
                    {
                        continue;
                    }
                    if (!handledCodes.Add(strCurrentFormulaCode))
                    {
                        continue;
                    }
                    // Single quotes in the code are doubled, so code O'1 becomes the literal
                    // 'O''1'. ToTable then copies the matching rows, e.g. three rows with code A
                    // give a three-row entry table.
                    dv.RowFilter = strFormulaCode + "='" + strCurrentFormulaCode.Replace("'", "''") + "'";
                    dtFormulaEntry = dv.ToTable();

                    // A recipe that references any material missing from dtMaterials is skipped
                    // silently; the returned list is used only for its count.
                    ArrayList arl = GetNotExistMaterial(dtMaterials, dtFormulaEntry);
                    if (arl.Count > 0)
                    {
                        continue;
                    }

                    // Skipped when any rule in CheckFormulaEntry fails; no reason is reported.
                    if (!CheckFormulaEntry(dtFormulaEntry))
                    {
                        continue;
                    }

                    FormulaModel fm = new FormulaModel();
                    fm.FormulaCode = strCurrentFormulaCode;
                    fm.FormulaName = strCurrentFormulaName;
                    fm.FormulaEntryList = new List<FormulaEntryModel>();
                    // Parsing runs only after every row has passed mtd.isFloat and mtd.isPosNum in
                    // CheckFormulaEntry. Convert.ToDecimal and Convert.ToInt32 parse with the
                    // current culture.
                    foreach (DataRow drSub in dtFormulaEntry.Rows)
                    {
                        FormulaEntryModel fem = new FormulaEntryModel();
                        fem.MaterialNo = drSub["MaterialNo"].ToString();
                        fem.MaterialWeight = Convert.ToDecimal(drSub["MaterialWeight"].ToString());
                        fem.StepNo = Convert.ToInt32(drSub["StepNo"].ToString());
                        fm.FormulaEntryList.Add(fem);
                    }

                    // Existing recipes are matched by code against the snapshot taken before the
                    // loop; each code is handled once, so none added by this import is needed.
                    DataRow[] rowsFormula = dtFormula.Select(string.Format("FormulaCode='{0}'", fm.FormulaCode.Replace("'", "''")));

                    if (rowsFormula.Count() == 0) //如果配方不存在，则新建
                    {
                        //判断是否是常规表里面的配方
                        if (new Common.Mtd().isRegularWords(strCurrentFormulaCode) == false)
                            continue;
                        // Only new codes face the isRegularWords check; an existing code is
                        // updated without it, and a new code that fails is skipped and not
                        // counted.
                        d_Formula.AddFormulaByImport(fm);

                        //add log
                        List<OperationLog> logList = new List<OperationLog>();
                        OperationLog logSub;
                        // Header record shared by one recipe's batch: form and operation codes
                        // W1236 and W1238, the current user from the static Common.Mtd.UserName,
                        // and the local time.
                        OperationLog log = new OperationLog();
                        log.Operator = Common.Mtd.UserName;
                        log.OperatingForm = "W1236";
                        log.OperatingType = "W1238";
                        log.OperatingTime = DateTime.Now;
                        if (!string.IsNullOrWhiteSpace(fm.FormulaGroupNo))
                        {
                            logSub = new OperationLog();
                            logSub.Field = "W1030";
                            logSub.NewValue = fm.FormulaGroupNo;
                            logList.Add(logSub);
                        }
                        // Detail records follow a fixed order: the optional group, then code, then
                        // name, then three records per entry (material, scale number, weight times
                        // iConfigTimes). A recipe with 2 entries therefore yields 8 detail rows,
                        // or 9 with a group.
                        logSub = new OperationLog();
                        logSub.Field = "W0030";
                        logSub.NewValue = fm.FormulaCode;
                        logList.Add(logSub);
                        logSub = new OperationLog();
                        logSub.Field = "W0031";
                        logSub.NewValue = fm.FormulaName;
                        logList.Add(logSub);

                        foreach (FormulaEntryModel sub in fm.FormulaEntryList)
                        {
                            logSub = new OperationLog();
                            logSub.Field = "W0003";
                            logSub.NewValue = sub.MaterialNo;
                            logList.Add(logSub);

                            logSub = new OperationLog();
                            logSub.Field = "W0179";
                            logSub.NewValue = sub.ScaleNo.ToString();
                            logList.Add(logSub);

                            logSub = new OperationLog();
                            logSub.Field = "W0037";
                            logSub.NewValue = (sub.MaterialWeight * iConfigTimes).ToString();
                            logList.Add(logSub);

                        }
                        // Written only for inserted recipes; the update branch below leaves no
                        // log.
                        d_OperationLog.AddOperationLogs(logList, log);

                    }
                    else //如果已经存在，则更新
                    {
                        // The GUID of the first snapshot row with this code identifies the record
                        // that UpdateFormulaByImport changes.
                        fm.GUID = rowsFormula[0]["GUID"].ToString();
                        d_Formula.UpdateFormulaByImport(fm);
                    }
                    // Counts inserts and updates alike.
                    rowCount++;
                }
                return rowCount;

            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Collects each MaterialNo in dtFormulaEntry that isMaterialNoExist cannot find, once each
        /// and in first-seen order. For example, entries M1, X9, X9 with only M1 known give [X9].
        /// An empty entry table gives an empty list.
        /// </summary>
        public ArrayList GetNotExistMaterial(DataTable dtMaterials, DataTable dtFormulaEntry)
        {
            try
            {
                ArrayList arl = new ArrayList();
                foreach (DataRow dr in dtFormulaEntry.Rows)
                {
                    if (!isMaterialNoExist(dtMaterials, dr["MaterialNo"].ToString()))
                    {
                        if (!arl.Contains(dr["MaterialNo"].ToString()))
                            arl.Add(dr["MaterialNo"].ToString());
                    }
                }
                return arl;
            }
            catch
            {
                throw;
            }
        }

        public bool isMaterialNoExist(DataTable dtMaterials, string MaterialNo)
        {
            try
            {
                bool isExist = false;
                // Compares every PartNo to MaterialNo with ordinal, case-sensitive string.Equals,
                // scanning the whole table. Every PartNo must be non-null, because Equals is
                // called on it.
                var vLinq = dtMaterials.AsEnumerable().Where(q => q.Field<string>("PartNo").Equals(MaterialNo));
                if (vLinq != null && vLinq.ToList().Count > 0) isExist = true;
                return isExist;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// dtFormulaEntry 结构，必须包含下列列：MaterialNo,StepNo,MaterialWeight
        /// </summary>
        /// <param name="dtFormulaEntry">配方主题</param>
        /// <returns></returns>
        public bool CheckFormulaEntry(DataTable dtFormulaEntry)
        {
            // Returns false at the first broken rule, checked in this order: a blank field, a bad
            // number format, a material with no bucket (only while Common.Mtd.RubberScaleExist is
            // false), the same material twice in one step, and step numbers that do not start at
            // or below 1 or have gaps. Every column is read with Field<string>, so a typed numeric
            // column throws InvalidCastException instead of returning false.
            try
            {
                Common.Mtd mtd = new Common.Mtd();
                // Re-read on each call, so ImportFormula fetches the bucket table once per recipe.
                DataTable dtBuckets = d_MaterialAndTanks.GetBuckets();
                //是否有空列
                var vEmpty = from q in dtFormulaEntry.AsEnumerable()
                             where q.Field<string>("MaterialNo") == null
                    || string.IsNullOrWhiteSpace(q.Field<string>("MaterialNo"))
                    || q.Field<string>("MaterialWeight") == null
                    || string.IsNullOrWhiteSpace(q.Field<string>("MaterialWeight"))
                    || q.Field<string>("StepNo") == null
                    || string.IsNullOrWhiteSpace(q.Field<string>("StepNo"))
                             select q;
                // A single row with a blank or whitespace-only MaterialNo, MaterialWeight or
                // StepNo rejects the whole recipe.
                if (vEmpty != null && vEmpty.ToList().Count > 0) return false;

                //步序是否是正整数，配方重量是否是正浮点数
                var vIsFloatNum = from q in dtFormulaEntry.AsEnumerable()
                                  where !mtd.isFloat(q.Field<string>("MaterialWeight"))
            || !mtd.isPosNum(q.Field<string>("StepNo"))
                                  select q;
                // Which formats are accepted is decided entirely by Common.Mtd.isFloat and
                // isPosNum.
                if (vIsFloatNum != null && vIsFloatNum.ToList().Count > 0) return false;

                //检查表中是否含有笔数数据，数据是否正确
                var vInTanks = from m in dtFormulaEntry.AsEnumerable()
                               join d in dtBuckets.AsEnumerable()
                               on m.Field<string>("MaterialNo") equals d.Field<string>("MaterialNo") into temptable
                               from tt in temptable.DefaultIfEmpty()
                               select new { MaterialNo = m.Field<string>("MaterialNo"), BucketNo = tt == null ? "-1" : tt.Field<string>("BucketNo") };
                // The left join gives every entry whose MaterialNo matches no bucket row a
                // BucketNo of "-1". Such entries reject the recipe only while RubberScaleExist is
                // false. When it is true they are allowed, and their steps are validated in the
                // separate non-bucket sequence below.
                if (!Common.Mtd.RubberScaleExist)
                {
                    var vNotInTank = from f in vInTanks
                                     where f.BucketNo.Equals("-1")
                                     select new { MaterialNo = f.MaterialNo };
                    if (vNotInTank != null && vNotInTank.ToList().Count > 0)
                    {
                        return false;
                    }
                }

                //是否有一个步序有多笔 
                var vOneMoreMaterial = from q in dtFormulaEntry.AsEnumerable()
                                       group q by new { MaterialNo = q.Field<string>("MaterialNo"), StepNo = q.Field<string>("StepNo") } into g
                                       where g.Count() > 1
                                       select new { MaterialNo = g.Key.MaterialNo, StepNo = g.Key.StepNo };
                // Grouping uses material and step together: M1 twice in step 2 fails, but M1 in
                // steps 1 and 2, or M1 and M2 both in step 2, pass.
                if (vOneMoreMaterial != null && vOneMoreMaterial.ToList().Count > 0) return false;

                //判断步序是否连续
                List<int> lTankSteo = new List<int>();
                List<int> lCarSteo = new List<int>();
                // Steps are split into two distinct sets: steps of materials held in a bucket, and
                // steps of all other materials. A step number used by both kinds appears in both
                // sets.
                foreach (DataRow dr in dtFormulaEntry.Rows)
                {
                    int iStep = dr["StepNo"] != null ? Convert.ToInt32(dr["StepNo"].ToString()) : -1;
                    if (isMaterialInTank(dtBuckets, dr["MaterialNo"].ToString()))//是否存在料槽里面
                    {
                        if (lTankSteo.IndexOf(iStep) < 0) //步序不重复的添加
                        {
                            lTankSteo.Add(iStep);
                        }
                    }
                    else
                    {
                        if (lCarSteo.IndexOf(iStep) < 0) //步序不重复的添加
                        {
                            lCarSteo.Add(iStep);
                        }
                    }
                }

                //开始对步序验证 ：1、从1开始；2、连续
                lTankSteo.Sort();
                if (lTankSteo.Count > 0)
                {
                    // A sorted distinct set has no gaps exactly when max minus min equals count
                    // minus 1. For example, {1,2,3} gives 3-1 = 2 and passes, {1,3} gives 2
                    // against 1 and fails, and {2,3} fails the first test because it starts above
                    // 1.
                    if (lTankSteo[0] > 1) return false;
                    if ((lTankSteo[lTankSteo.Count - 1] - lTankSteo[0]) != (lTankSteo.Count - 1)) return false;
                }

                lCarSteo.Sort();
                if (lCarSteo.Count > 0)
                {
                    // The same rule applies to non-bucket steps, checked on their own, so bucket
                    // steps {1,2} and other steps {1,2,3} pass together.
                    if (lCarSteo[0] > 1) return false;
                    if ((lCarSteo[lCarSteo.Count - 1] - lCarSteo[0]) != (lCarSteo.Count - 1)) return false;
                }

                // Also reached for an empty entry table, since no rule has a row to reject.
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// True only when some row's MaterialNo equals MaterialNo ordinally. A null or empty table,
        /// or rows with a null MaterialNo, never match.
        /// </summary>
        public bool isMaterialInTank(DataTable dtTankAndMaterials, string MaterialNo)
        {
            try
            {
                if (dtTankAndMaterials != null && dtTankAndMaterials.Rows.Count > 0)
                {
                    var vLinq = dtTankAndMaterials.AsEnumerable().Where(q => q.Field<string>("MaterialNo") != null && q.Field<string>("MaterialNo").Equals(MaterialNo));
                    if (vLinq != null && vLinq.ToList().Count > 0) return true;
                }

            }
            catch
            {
                throw;
            }
            return false;
        }

        /// <summary>
        /// Passes the grid control itself down to D_Formula, together with the table and the recipe
        /// GUID.
        /// </summary>
        public void SaveFormulaEntry(DataTable dt, DataGridView dgv, string strGuid)
        {
            try
            {
                d_Formula.SaveFormulaEntry(dt, dgv, strGuid);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetBlowdownRouting(string strGuid)
        {
            try
            {
                return d_Formula.GetBlowdownRouting(strGuid);

            }
            catch
            {
                throw;
            }
        }

        public void SaveBlowdownRouting(DataTable dt, DataGridView dgv)
        {
            try
            {
                d_Formula.SaveBlowdownRouting(dt, dgv);

            }
            catch
            {
                throw;
            }
        }

        public void CopyFormula(FormulaModel fm)
        {
            try
            {
                d_Formula.CopyFormula(fm);

            }
            catch
            {
                throw;
            }
        }

        #region 配方经过工序相关
        /// <summary>
        /// Process configuration comes from B_WordBank, not from D_Formula.
        /// </summary>
        public DataTable GetProcessConfig()
        {
            try
            {
                return b_WordBank.GetProcessConfig();
            }
            catch
            {
                throw;
            }

        }

        public DataTable GetProcessWordCode(string id)
        {
            try
            {
                return b_WordBank.GetProcessWordCode(id);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetProcessEntry(string strGUID, string isHighLowProcess = "")
        {
            try
            {
                return d_Formula.GetProcessEntry(strGUID, isHighLowProcess);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetProcessEntryByFormula(string strWorkOrder, string isHighLowProcess = "")
        {
            try
            {
                return d_Formula.GetProcessEntryByFormula(strWorkOrder, isHighLowProcess);
            }
            catch
            {
                throw;
            }
        }

        public void AddFormulaProcess(string strGUID, string ActionID, string sn)
        {
            try
            {
                d_Formula.AddFormulaProcess(strGUID, ActionID, sn);
            }
            catch
            {
                throw;
            }
        }

        public void DeleteFormulaProcess(string sid, string sn, string sGuid)
        {
            try
            {
                d_Formula.DeleteFormulaProcess(sid, sn, sGuid);
            }
            catch
            {
                throw;
            }
        }

        public void SaveFormulaProcess(DataTable dt, DataGridView dgv)
        {
            try
            {
                d_Formula.SaveFormulaProcess(dt, dgv);
            }
            catch
            {
                throw;
            }
        }

        public void SortingFormulaProcess(int id1, int sn1, int id2, int sn2)
        {
            try
            {
                d_Formula.SortingFormulaProcess(id1, sn1, id2, sn2);
            }
            catch
            {
                throw;
            }
        }

        public bool IsSerialStepNo(FormulaEntryModel fem)
        {
            try
            {
                return d_Formula.IsSerialStepNo(fem);

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取工序流程的顺序
        /// </summary>
        /// <param name="ConfigID"></param>
        /// <returns></returns>
        public int GetProcessConfigSnByID(string ConfigID)
        {
            // Has no try/catch, which behaves the same as the rethrowing wrappers elsewhere in
            // this class.
            return d_Formula.GetProcessConfigSnByID(ConfigID);
        }

        public DataTable GetFormulaConstantTemperatureParam(string FormulaGUID)
        {
            try
            {
                return d_Formula.GetFormulaConstantTemperatureParam(FormulaGUID);
            }
            catch
            {
                throw;
            }
        }

        public DataTable UpdateFormulaConstantTemperatureParam(ConstantTemperatureParamModel ctpModel)
        {
            try
            {
                return d_Formula.UpdateFormulaConstantTemperatureParam(ctpModel);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetFormulaConstantTempMixingParams(string FormulaNo)
        {
            try
            {
                return d_Formula.GetFormulaConstantTempMixingParams(FormulaNo);
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// 更新配方中的密炼工序
        /// </summary>
        /// <param name="fem"></param>
        public void UpdateHighLowMixerProcess(FormulaEntryModel fem)
        {
            try
            {
                d_Formula.UpdateHighLowMixerProcess(fem);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 添加密炼工序
        /// </summary>
        /// <param name="fem"></param>
        public void AddLowMixerProcess(FormulaEntryModel fem)
        {
            try
            {
                d_Formula.AddLowMixerProcess(fem);
            }
            catch
            {
                throw;
            }
        }




        #endregion

        #region 配方组

        /// <summary>
        /// HasNull is passed through unchanged; its effect is decided in D_Formula.
        /// </summary>
        public DataTable GetFormulaGroup(bool HasNull = false)
        {
            try
            {
                return d_Formula.GetFormulaGroup(HasNull);
            }
            catch
            {
                throw;

            }
        }

        public bool CanDeleteFormulaGroup(string GroupNo)
        {
            try
            {
                return d_Formula.CanDeleteFormulaGroup(GroupNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Does not call CanDeleteFormulaGroup; that check is left to the caller.
        /// </summary>
        public void DeleteFormulaGroup(string GroupNo)
        {
            try
            {
                d_Formula.DeleteFormulaGroup(GroupNo);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 检测配方组是否存在
        /// </summary>
        /// <param name="GroupNo"></param>
        /// <returns></returns>
        public bool isFormulaGroupExisting(string GroupNo)
        {
            try
            {
                return d_Formula.isFormulaGroupExisting(GroupNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Does not call isFormulaGroupExisting before adding.
        /// </summary>
        public void AddFormulaGroup(string GroupNo)
        {
            try
            {
                d_Formula.AddFormulaGroup(GroupNo);
            }
            catch
            {
                throw;
            }
        }

        public void UpdataFormulaGroup(FormulaModel fm)
        {
            try
            {
                d_Formula.UpdataFormulaGroup(fm);
            }
            catch
            {
                throw;
            }
        }
        #endregion


    }
}
