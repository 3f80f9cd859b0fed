/*
 * Business-layer facade for recipes. Nearly every public method passes its arguments to D_Formula,
 * or to B_WordBank for process configuration, and returns the result unchanged. ImportFormula is
 * the one method with real logic. It groups a flat table of recipe rows by recipe code and skips
 * groups with unknown materials or that fail CheckFormulaEntry. It then adds or updates each
 * remaining recipe, writing an operation log only for additions. CheckFormulaEntry decides tank
 * membership through isMaterialInTank against the bucket table from D_MaterialAndTanks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Common;
using FormSystem.DAL.AWS;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.BLL.AWS
{
    /// <summary>
    /// Its only state is the four helpers set in a constructor, so one instance can serve many
    /// calls; calls differ only by what the database returns.
    /// </summary>
    public class B_Formula
    {
        /// <summary>
        /// Target of almost every recipe, entry, process, parameter and group call in this class.
        /// </summary>
        private D_Formula d_Formula;
        /// <summary>
        /// Used only by GetProcessConfig and GetProcessWordCode.
        /// </summary>
        private B_WordBank b_WordBank;
        /// <summary>
        /// Used only on the import path: the material list for ImportFormula and the bucket list
        /// for CheckFormulaEntry.
        /// </summary>
        private D_MaterialAndTanks d_MaterialAndTanks;
        /// <summary>
        /// Written only when ImportFormula adds a new recipe; recipes that import updates leave no
        /// entry here.
        /// </summary>
        private D_OperationLog d_OperationLog;

        /// <summary>
        /// Builds every helper with its parameterless constructor, so each uses whatever connection
        /// it defaults to.
        /// </summary>
        public B_Formula()
        {
            d_Formula = new D_Formula();
            b_WordBank = new B_WordBank();
            d_MaterialAndTanks = new D_MaterialAndTanks();
            d_OperationLog = new D_OperationLog();
        }

        /// <summary>
        /// Passes one connection string to all four helpers, B_WordBank included, so every query
        /// and write made through this object goes to the same database.
        /// </summary>
        public B_Formula(string connectionString)
        {
            d_Formula = new D_Formula(connectionString);
            b_WordBank = new B_WordBank(connectionString);
            d_MaterialAndTanks = new D_MaterialAndTanks(connectionString);
            d_OperationLog = new D_OperationLog(connectionString);
        }
             
        /// <summary>
        /// 查询标准配方（最终版）
        /// </summary>
        /// <returns></returns>
        public DataTable GetFormula(string formulaGroupNo = "")
        {
            // The catch rethrows with a bare throw, so callers get the data layer's exception with
            // its stack trace intact; every wrapper below with this try and catch behaves the same
            // way.
            try
            {
                return d_Formula.GetFormula(formulaGroupNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same shape as GetFormula but served by D_Formula.GetFormula2; the empty default group
        /// number is passed through as is.
        /// </summary>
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

        /// <summary>
        /// 检查配方最短称量流程耗时（最终版）
        /// </summary>
        /// <returns></returns>
        public int CheckFormulaProcess(FormulaModel fm)
        {
            try
            {
                // Returns D_Formula's integer untouched; no unit change or range check is made at
                // this layer.
                return d_Formula.CheckFormulaProcess(fm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 更新配方的验证数据（最终版）
        /// </summary>
        public void VerifyFormula(FormulaModel fm)
        {
            try
            {
                // The whole model is forwarded, and which of its fields get written is decided by
                // D_Formula.VerifyFormula.
                d_Formula.VerifyFormula(fm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 更新高/低速流程的默认喂料方式（最终版）
        /// </summary>
        public void SwitchFeedType(string ProcessID, string ConfigCode)
        {
            try
            {
                // Both identifiers stay strings and reach the data layer unparsed and unchecked.
                d_Formula.SwitchFeedType(ProcessID, ConfigCode);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 根据平台查找平台所属的工艺树编号（最终版）
        /// </summary>
        public int GetPlatformConfigSN(int PlatformID)
        {
            try
            {
                // Hands back whatever integer D_Formula returns; a platform that matches nothing
                // gets no special handling here.
                return d_Formula.GetPlatformConfigSN(PlatformID);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断配方是否存在（最终版）
        /// </summary>
        public bool isFormulaExisting(FormulaModel fm)
        {
            try
            {
                // AddFormula runs no existence test of its own, so a caller that must avoid
                // duplicates calls this first.
                return d_Formula.isFormulaExisting(fm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 增加标准配方系统自建（最终版）
        /// </summary>
        public void AddFormula(FormulaModel fm)
        {
            try
            {
                // Writes through D_Formula.AddFormula directly; unlike ImportFormula, this path
                // applies no isRegularWords test and writes no operation log here.
                d_Formula.AddFormula(fm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 自建配方是否被使用过
        /// </summary>
        /// <param name="fm"></param>
        /// <returns></returns>
        public bool CanBeDeleteFormula(FormulaModel fm)
        {
            try
            {
                // DeleteFormula does not call this itself, so a caller that needs the usage check
                // must run it before deleting.
                return d_Formula.CanBeDeleteFormula(fm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 删除标准配方系统自建（最终版）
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

        /// <summary>
        /// 查询配方用料步数表的，当前配方的原材料明细参数（最终版）
        /// </summary>
        public DataTable GetFormulaEntryParam(FormulaEntryModel fepm)
        {
            try
            {
                // The entry model goes to D_Formula as is and its table comes back unchanged.
                return d_Formula.GetFormulaEntryParam(fepm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Looks up by the string pn through D_Formula.GetScaleType and returns that table as is.
        /// </summary>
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

        /// <summary>
        /// 判断“原材料用量表”是否存在物料配比表（最终版）
        /// </summary>
        public bool IsExistFormulaEntry(FormulaEntryModel fem)
        {
            try
            {
                // AddFormulaEntry does not test for an existing entry at this layer, so this is
                // the check to call before it.
                return d_Formula.IsExistFormulaEntry(fem);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 新增用料步数（最终版）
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

        /// <summary>
        /// 删除用料步数
        /// </summary>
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
        /// 导入配方增加用料配方（最终版）
        /// </summary>
        public int ImportFormula(DataTable dt)
        {
            // Used only for the logged weight; the weight stored through AddFormulaByImport and
            // UpdateFormulaByImport keeps the input's unit.
            const int UnitRatio = 1000;   //kg单位转为g单位的10^3倍数关系
            try
            {
                // Read once per import; every recipe's material codes are matched against this
                // table's PartNo column by GetNotExistMaterial.
                DataTable dtMaterials = d_MaterialAndTanks.GetMaterials(new List<string>() { "2", "5" }); //存在的原材料和胶皮标签
                // Recipes existing before the import starts. A new code decides between add and
                // update against this snapshot only; each code is handled once, so it never needs
                // the codes this import adds.
                DataTable dtFormulaCode = d_Formula.GetFormula("");   //存在的配方
                // Only the first two columns are found by position; entry values here and in
                // CheckFormulaEntry are read by the fixed names MaterialNo, MaterialWeight and
                // StepNo, so the input table must carry those column names.
                string columnFormulaCode = dt.Columns[0].ColumnName;
                string columnFormulaName = dt.Columns[1].ColumnName;
                string columnMaterialNo = dt.Columns[2].ColumnName;
                string columnWeight = dt.Columns[3].ColumnName;
                string columnStepNo = dt.Columns[4].ColumnName;

                DataTable dtTemp = new DataTable();
                // One view over the whole input is reused: its RowFilter is reset for each recipe
                // code and ToTable copies the matching rows into a new table.
                DataView dataView = new DataView(dt);
                // One row per distinct code and name pair. A code that appears with two different
                // names yields two rows, and each one filters by code alone, so only the first is
                // handled: the recipe takes that row's name and every row of its code.
                DataTable distinctTable = dataView.ToTable(true, new string[] { columnFormulaCode, columnFormulaName }); //通过配方编码和名称去掉重复的行
                HashSet<string> handledCodes = new HashSet<string>();
                // Counts recipes that were added or updated; every skipped code leaves it
                // unchanged.
                int nRTN = 0;
                foreach (DataRow drTemp in distinctTable.Rows) //为确保不缺件，将相同配方编码和名称保存到一个FormulaModel中
                {
                    string formulaCode = drTemp[0].ToString();
                    string formulaName = drTemp[1].ToString();

                    // A row with a blank code is dropped without an error or a count.
                    if (String.IsNullOrWhiteSpace(formulaCode)) continue;
                    if (!handledCodes.Add(formulaCode)) continue;

                    // Single quotes are doubled so the filter stays a valid string literal: a code
                    // AB'1 gives the expression column='AB''1'.
                    dataView.RowFilter = columnFormulaCode + "='" + formulaCode.Replace("'", "''") + "'";
                    dtTemp = dataView.ToTable();

                    // The returned list holds each missing material code once; here only its
                    // emptiness matters.
                    ArrayList array = GetNotExistMaterial(dtMaterials, dtTemp);   //判读料表是否存在配方的原材料没有建立在原材料里
                    if (array.Count > 0) continue; //存在原材料没有建立,则跳过这个配方
                    // Runs after the material check, so the bucket table is queried only for
                    // recipes whose materials all exist.
                    if (!CheckFormulaEntry(dtTemp)) continue; //配方检测不合格跳过这个配方

                    // FormulaGroupNo and GUID are not set here; GUID is filled in only on the
                    // update branch below.
                    FormulaModel fm = new FormulaModel()
                    {
                        FormulaCode = formulaCode,
                        FormulaName = formulaName,
                        FormulaEntryList = new List<FormulaEntryModel>()
                    };
                    foreach (DataRow drTemp1 in dtTemp.Rows)
                    {
                        // The Convert calls are reached only after CheckFormulaEntry has passed
                        // every row's weight and step tests.
                        FormulaEntryModel fem = new FormulaEntryModel()
                        {
                            MaterialNo = drTemp1["MaterialNo"].ToString(),
                            MaterialWeight = Convert.ToDecimal(drTemp1["MaterialWeight"].ToString()),
                            StepNo = Convert.ToInt32(drTemp1["StepNo"].ToString()),
                        };
                        fm.FormulaEntryList.Add(fem);
                    }
                    // Matched against the snapshot taken before the loop, with quotes doubled as
                    // in the row filter.
                    DataRow[] drTemp2 = dtFormulaCode.Select(string.Format("FormulaCode='{0}'", fm.FormulaCode.Replace("'", "''")));
                    if (drTemp2.Count() == 0) //如果配方不存在，为新增配方
                    {
                        // The format test applies only to new codes; an existing code is updated
                        // without it, and a rejected new code is skipped without being counted.
                        if (!new Mtd().isRegularWords(formulaCode)) //判断添加由英文字母数字组成
                        {
                            continue;
                        }
                        // Inserts the recipe and all its entries first; the log below is built
                        // only after this call returns.
                        d_Formula.AddFormulaByImport(fm);

                        #region 写过账
                        List<OperationLog> list = new List<OperationLog>();
                        OperationLog olTemp = null;
                        // Header shared by every field entry: fixed form and operation codes, the
                        // current Mtd.UserName and local time.
                        OperationLog ol = new OperationLog()
                        {
                            Operator = Mtd.UserName,
                            OperatingForm = "W1236",
                            OperatingType = "W1238",
                            OperatingTime = DateTime.Now
                        };
                        // The group entry is added only for a non-blank FormulaGroupNo; otherwise
                        // the list starts with the recipe code.
                        if (!String.IsNullOrWhiteSpace(fm.FormulaGroupNo))
                        {
                            olTemp = new OperationLog()
                            {
                                Field = "W1030",
                                NewValue = fm.FormulaGroupNo,
                            };
                            list.Add(olTemp);
                        }
                        olTemp = new OperationLog()
                        {
                            Field = "W0030",
                            NewValue = fm.FormulaCode,
                        };
                        list.Add(olTemp);

                        olTemp = new OperationLog()
                        {
                            Field = "W0031",
                            NewValue = fm.FormulaName,
                        };
                        list.Add(olTemp);

                        // Adds three entries per material row in entry order, so a recipe with n
                        // rows logs 3n of them after its code and name.
                        foreach (FormulaEntryModel fem in fm.FormulaEntryList)
                        {
                            olTemp = new OperationLog()
                            {
                                Field = "W0003",
                                NewValue = fem.MaterialNo,
                            };
                            list.Add(olTemp);

                            olTemp = new OperationLog()
                            {
                                Field = "W0179",
                                NewValue = fem.ScaleNo.ToString(),
                            };
                            list.Add(olTemp);

                            olTemp = new OperationLog()
                            {
                                Field = "W0037",
                                NewValue = (fem.MaterialWeight * UnitRatio).ToString(),
                            };
                            list.Add(olTemp);                            
                        }

                        // Header and all field entries go to the log in a single call.
                        d_OperationLog.AddOperationLogs(list, ol);
                        #endregion

                    }
                    else  //如果配方存在，为更新配方
                    {
                        // Uses the GUID of the first matching existing row so the update targets
                        // that record; no operation log is written on this branch.
                        fm.GUID = drTemp2[0]["GUID"].ToString();
                        d_Formula.UpdateFormulaByImport(fm);
                    }
                    // Reached for both added and updated recipes.
                    nRTN++;
                }

                // Equal to the number of distinct codes accepted. It can be 0 with no exception
                // thrown.
                return nRTN;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断原材料用量表中没在原材料表里出现的原材料代码
        /// </summary>
        public ArrayList GetNotExistMaterial(DataTable dtMaterials, DataTable dtFormulaEntry)
        {
            try
            {
                // Scans every entry row and checks each code with isMaterialNoExist. Each missing
                // code is listed once, in first-seen order, and an entry table with no rows gives
                // an empty list.
                ArrayList arrayList = new ArrayList();
                foreach (DataRow dr in dtFormulaEntry.Rows)
                {
                    if (!isMaterialNoExist(dtMaterials, dr["MaterialNo"].ToString()))
                        if (!arrayList.Contains(dr["MaterialNo"].ToString())) arrayList.Add(dr["MaterialNo"].ToString());
                }
                return arrayList;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断原材料使用量表中，“原材料”在原材料表中是否存在
        /// </summary>
        public bool isMaterialNoExist(DataTable dtMaterials, string MaterialNo)
        {
            try
            {
                bool RTN = false;
                // Uses string.Equals, so matching is exact and case-sensitive: ABC does not match
                // abc.
                var drs = from q in dtMaterials.AsEnumerable() where q.Field<string>("PartNo").Equals(MaterialNo) select q;
                if (drs != null && drs.ToList().Count > 0)
                    RTN = true;
                return RTN;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 用料配方检测（最终版）
        /// </summary>
        /// <param name="dtFormulaEntry"></param>
        /// <returns></returns>
        public bool CheckFormulaEntry(DataTable dtFormulaEntry)
        {
            try
            {
                Mtd mtd = new Mtd();
                // Read on every call, so an import queries the bucket table once for each recipe
                // that reaches this check.
                DataTable dtTankAndMaterial = d_MaterialAndTanks.GetBuckets();

                // Rule 1: every row needs a non-blank material, weight and step. The three columns
                // are read with Field<string>, so they must hold strings; a typed numeric column
                // would make the cast throw instead of returning false.
                var drs1 = from q in dtFormulaEntry.AsEnumerable() where ((q.Field<Object>("MaterialNo") == null || string.IsNullOrWhiteSpace(q.Field<string>("MaterialNo")) || q.Field<Object>("MaterialWeight") == null || string.IsNullOrWhiteSpace(q.Field<string>("MaterialWeight")) || q.Field<Object>("StepNo") == null) || string.IsNullOrWhiteSpace(q.Field<string>("StepNo"))) select q;
                if (drs1 != null && drs1.ToList().Count > 0)
                    return false;
                // Rule 2: weight must pass mtd.isFloat and step must pass mtd.isPosNum; one
                // failing row rejects the whole recipe.
                var drs2 = from q in dtFormulaEntry.AsEnumerable() where (!mtd.isFloat(q.Field<string>("MaterialWeight")) || !mtd.isPosNum(q.Field<string>("StepNo"))) select q;
                if (drs2 != null && drs2.ToList().Count > 0)
                    return false;

                // Left join on material code: a material with no bucket row gets BucketNo -1, and
                // one with several bucket rows appears several times, which does not change the
                // test below.
                var drs3 = from m in dtFormulaEntry.AsEnumerable()
                           join d in dtTankAndMaterial.AsEnumerable() on m.Field<string>("MaterialNo") equals d.Field<string>("MaterialNo") into t
                           from tt in t.DefaultIfEmpty()
                           select new { MaterialNo = m.Field<string>("MaterialNo"), BucketNo = tt == null ? "-1" : tt.Field<string>("BucketNo") };
                // Rule 3 applies only when Mtd.RubberScaleExist is false, and then every material
                // needs a bucket row. When it is true, materials without one pass and fall into
                // the not-in-tank group below.
                if (!Mtd.RubberScaleExist)
                {
                    var drsNoBucket = from f in drs3 where f.BucketNo.Equals("-1") select new { f.MaterialNo };
                    if (drsNoBucket != null && drsNoBucket.ToList().Count > 0)
                    {
                        return false;
                    }
                }
                // Rule 4: a material may not repeat within one step. Steps are compared as text
                // here, so 1 and 01 count as different steps.
                var drs4 = from q in dtFormulaEntry.AsEnumerable() group q by new { MaterialNo = q.Field<string>("MaterialNo"), StepNo = q.Field<string>("StepNo") } into g where g.Count() > 1 select new { g.Key.MaterialNo, g.Key.StepNo };
                if (drs4 != null && drs4.ToList().Count > 0)
                    return false;
                // Rule 5: steps are split into those using in-tank materials and those using other
                // materials, each list holding distinct numbers; a step can sit in both lists.
                List<int> notInTankList = new List<int>();
                List<int> inTankList = new List<int>();
                foreach (DataRow dr in dtFormulaEntry.Rows)
                {
                    int stepNo = dr["StepNo"] != null ? Convert.ToInt32(dr["StepNo"].ToString()) : -1;
                    // A material counts as in a tank when any bucket row carries its code,
                    // whatever that row's BucketNo is.
                    if (isMaterialInTank(dtTankAndMaterial, dr["MaterialNo"].ToString()))
                    { //原材料在罐中
                        if (inTankList.IndexOf(stepNo) < 0)
                        {
                            inTankList.Add(stepNo);
                        }
                    }
                    else
                    {    //原材料不在罐中
                        if (notInTankList.IndexOf(stepNo) < 0)
                        {
                            notInTankList.Add(stepNo);
                        }
                    }
                }

                inTankList.Sort();
                // A non-empty list must start at 1 or lower and have no gaps; for distinct sorted
                // values, max minus min equals count minus 1 only when they run without gaps. For
                // example, {1,2,3} gives 3-1=2 and passes, {1,3} gives 2 against 1 and fails, and
                // {2,3} fails on its first value.
                if (inTankList.Count > 0)
                {
                    if (inTankList[0] > 1)
                        return false;
                    if (inTankList[inTankList.Count - 1] - inTankList[0] != inTankList.Count - 1)
                        return false;
                }

                notInTankList.Sort();
                // The same test for steps of materials not in a tank. The two groups are judged
                // apart, so in-tank steps 1 to 2 alongside other steps 1 to 3 pass.
                if (notInTankList.Count > 0)
                {
                    if (notInTankList[0] > 1)
                        return false;
                    if (notInTankList[notInTankList.Count - 1] - notInTankList[0] != notInTankList.Count - 1)
                        return false;
                }

                // Reached only when all five rules hold; an entry table with no rows passes every
                // rule and returns true.
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// True when any row of the table has a MaterialNo equal to the code by exact,
        /// case-sensitive comparison. Rows with a null MaterialNo are skipped, and a null or empty
        /// table gives false.
        /// </summary>
        public bool isMaterialInTank(DataTable dtTankAndMaterials, string MaterialNo)
        {
            try
            {
                if (dtTankAndMaterials != null && dtTankAndMaterials.Rows.Count > 0)
                {
                    var drs = from q in dtTankAndMaterials.AsEnumerable() where (q.Field<Object>("MaterialNo") != null && q.Field<string>("MaterialNo").Equals(MaterialNo)) select q;
                    if (drs != null && drs.ToList().Count > 0)
                        return true;
                }
            }
            catch { throw; }
            return false;
        }

        /// <summary>
        /// 保存原材料用量表（最终版）
        /// </summary>
        public void SaveFormulaEntry(DataTable dt, DataGridView dgv, string strGuid)
        {
            try
            {
                // The grid travels with the table and recipe GUID; what is read from the grid is
                // decided in D_Formula.SaveFormulaEntry.
                d_Formula.SaveFormulaEntry(dt, dgv, strGuid);                
            }
            catch
            {
                throw;
            }
        }

        #region 炭黑工艺参数

        /// <summary>
        /// Reads by recipe GUID through D_Formula.GetBlowdownRouting and returns that table
        /// unchanged.
        /// </summary>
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

        /// <summary>
        /// Saves the table together with its grid through D_Formula; nothing is checked at this
        /// layer.
        /// </summary>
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

        #endregion

        /// <summary>
        /// 复制配方（最终版）
        /// </summary>
        public void CopyFormula(FormulaModel fm)
        {
            try
            {
                // The model goes unchanged to D_Formula.CopyFormula; no existence or code format
                // check runs here.
                d_Formula.CopyFormula(fm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询工艺配置库（最终版）
        /// </summary>
        /// <returns></returns>
        public DataTable GetProcessConfig()
        {
            try
            {
                // Served by B_WordBank rather than D_Formula, using the connection that helper was
                // built with.
                return b_WordBank.GetProcessConfig();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询工艺树
        /// </summary>
        /// <returns></returns>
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

        /// <summary>
        /// 根据配方查询工艺流程（最终版）
        /// </summary>
        /// <param name="strGUID">model.GUID</param>
        /// <param name="isHighLowProcess">高速低速流程</param>
        /// <returns></returns>
        public DataTable GetProcessEntry(string strGUID, string isHighLowProcess = "")
        {
            try
            {
                // The empty default for isHighLowProcess is passed through unchanged; how an empty
                // value filters is settled by D_Formula.
                return d_Formula.GetProcessEntry(strGUID, isHighLowProcess);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 根据配方查询工艺流程(非标、试验)（最终版）
        /// </summary>
        /// <param name="strWorkOrder">工单号</param>
        /// <param name="isHighLowProcess">高速低速流程</param>
        /// <returns></returns>
        public DataTable GetProcessEntryByFormula(string strWorkOrder, string isHighLowProcess = "")
        {
            try
            {
                // Keyed by work order number instead of recipe GUID; the same isHighLowProcess
                // default applies.
                return d_Formula.GetProcessEntryByFormula(strWorkOrder, isHighLowProcess);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 新增工艺流程（最终版）
        /// </summary>
        public void AddFormulaProcess(string strGUID, string ActionID, string sn)
        {
            try
            {
                // All three arguments stay strings and are forwarded without parsing.
                d_Formula.AddFormulaProcess(strGUID, ActionID, sn);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 删除工艺流程（最终版）
        /// </summary>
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

        /// <summary>
        /// 保存工艺参数（最终版）
        /// </summary>
        /// <returns></returns>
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

        /// <summary>
        /// 工艺流程排序（最终版）
        /// </summary>
        public void SortingFormulaProcess(int id1, int sn1, int id2, int sn2)
        {
            try
            {
                // Both id and sn pairs are forwarded as given; this layer does not check that they
                // differ or exist.
                d_Formula.SortingFormulaProcess(id1, sn1, id2, sn2);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断“原材料用量表”对应的配方的用料步数是否从1开始连续且不存在负数（最终版）
        /// </summary>
        /// <param name="fem"></param>
        /// <returns></returns>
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
        /// 查询工艺配置库SN
        /// </summary>
        /// <param name="ConfigID"></param>
        /// <returns></returns>
        public int GetProcessConfigSnByID(string ConfigID)
        {
            // This and HaveMaterialFormulaEntry are the two methods with no try and rethrow;
            // exceptions still reach the caller with the same stack trace.
            return d_Formula.GetProcessConfigSnByID(ConfigID);
        }

        /// <summary>
        /// 查询配方恒温工艺参数
        /// </summary>
        /// <param name="FormulaGUID"></param>
        /// <returns></returns>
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
        /// <summary>
        /// 更新配方恒温工艺参数
        /// </summary>
        /// <param name="ctpModel"></param>
        /// <returns></returns>
        public DataTable UpdateFormulaConstantTemperatureParam(ConstantTemperatureParamModel ctpModel)
        {
            try
            {
                // Returns the table that D_Formula's update hands back, not just a status.
                return d_Formula.UpdateFormulaConstantTemperatureParam(ctpModel);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Keyed by FormulaNo rather than the recipe GUID used by
        /// GetFormulaConstantTemperatureParam; the table is returned as is.
        /// </summary>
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
        /// 更新高低速工艺
        /// </summary>
        /// <param name="fem"></param>
        /// <returns></returns>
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
        /// 新增高低速
        /// </summary>
        /// <param name="fem"></param>
        /// <returns></returns>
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
        #region 分类名称

        /// <summary>
        /// 查询配方分类
        /// </summary>
        /// <param name="HasNull">是否有空行</param>
        public DataTable GetFormulaGroup(bool HasNull = false)
        {
            try
            {
                // HasNull is forwarded as given and defaults to false when omitted.
                return d_Formula.GetFormulaGroup(HasNull);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// DeleteFormulaGroup does not call this check itself, so callers run it first when
        /// deletion must be guarded.
        /// </summary>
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
        /// Deletes through D_Formula with no usage check at this layer.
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
        /// AddFormulaGroup runs no existence test, so callers that must avoid duplicate groups call
        /// this first.
        /// </summary>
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
        /// Adds the group number exactly as passed, with no trimming or format test.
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

        /// <summary>
        /// Forwards the model to D_Formula.UpdataFormulaGroup, which decides the fields written.
        /// </summary>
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

        /// <summary>
        /// Returns D_Formula.HaveMaterialFormulaEntry's answer directly.
        /// </summary>
        public bool HaveMaterialFormulaEntry(FormulaEntryModel fem)
        {
            return d_Formula.HaveMaterialFormulaEntry(fem);
        }
    }
}
