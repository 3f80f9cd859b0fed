/*
 * Business-layer wrapper for raw materials (parts), machines and buckets. Each method forwards to
 * one D_MaterialAndTanks instance and has no logic of its own. Most methods rethrow with catch {
 * throw; }. GetMaterialQty and GetMaterialStock instead use throw ex, which rethrows the same
 * exception object but restarts its stack trace in this class.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using AutoScale.Model.AWS;
using AutoScale.Model;
using AutoScale.DAL.AWS;

namespace AutoScale.BLL.AWS
{
    public class B_MaterialAndTanks
    {
        D_MaterialAndTanks d_MaterialAndTanks;

        public B_MaterialAndTanks()
        {
            d_MaterialAndTanks = new D_MaterialAndTanks();
        }

        /// <summary>
        /// Both keys are required; otherwise the field stays null and every call throws
        /// NullReferenceException.
        /// </summary>
        public B_MaterialAndTanks(Dictionary<string, string> dicConfig)
        {
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_MaterialAndTanks = new D_MaterialAndTanks(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }

        #region 原材料相关

        /// <summary>
        /// 获得原材料
        /// </summary>
        /// <param name="listPartClass">1：碳黑，2：生胶，3：油类，4：硫磺，5：其他助剂</param>
        /// <returns></returns>
        public DataTable GetMaterials(List<string> listPartClass)
        {
            // The class codes in listPartClass are passed on unchanged; B_Formula.ImportFormula
            // calls its own D_MaterialAndTanks directly with classes "2" and "5".
            try
            {
                return d_MaterialAndTanks.GetMaterials(listPartClass);
            }
            catch
            {
                throw;
            }
        }

        public bool isPartNoExisting(PartsModel pm)
        {
            try
            {
                return d_MaterialAndTanks.isPartNoExisting(pm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Does not call isPartNoExisting first, so duplicate checking is up to the caller.
        /// </summary>
        public void AddParts(PartsModel pm)
        {
            try
            {
                d_MaterialAndTanks.AddParts(pm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Hands both the table and the grid control to the data layer, which decides what is
        /// saved.
        /// </summary>
        public void SaveParts(DataTable dt, DataGridView dgv)
        {
            try
            {
                d_MaterialAndTanks.SaveParts(dt, dgv);
            }
            catch
            {
                throw;
            }
        }

        public void UpdateBucketGroup(string sID, string sBucketGroup)
        {
            try
            {
                d_MaterialAndTanks.UpdateBucketGroup(sID, sBucketGroup);
            }
            catch
            {

                throw;
            }
        }

        /// <summary>
        /// 更新料槽中物料
        /// </summary>
        /// <param name="TankID">料槽号(14021)</param>
        /// <param name="MaterialNo"></param>
        public void UpdateTanksMaterial(string TankID, string MaterialNo)
        {
            try
            {
                d_MaterialAndTanks.UpdateTanksMaterial(TankID, MaterialNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Only reports whether PartNo may be deleted; this class exposes no method that deletes a
        /// part.
        /// </summary>
        public bool CanBeDelete(string PartNo)
        {
            try
            {
                return d_MaterialAndTanks.CanBeDelete(PartNo);

            }
            catch
            {
                throw;

            }
        }
        #endregion

        #region 机台相关
        public DataTable GetMachines()
        {
            try
            {
                return d_MaterialAndTanks.GetMachines();
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 料槽相关
        /// <summary>
        /// 获得料槽信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetBuckets()
        {
            // This is the same bucket table that B_Formula.CheckFormulaEntry loads through its own
            // D_MaterialAndTanks to match materials to buckets.
            try
            {
                return d_MaterialAndTanks.GetBuckets();
            }
            catch
            {
                throw;
            }

        }
        #endregion


        /// <summary>
        ///  查询料槽料量
        /// </summary>
        /// <returns></returns>
        public DataSet GetMaterialQty(BucketsModel bucketModel)
        {
            try
            {
                // Returns a DataSet rather than a DataTable, so callers pick tables out of it; its
                // layout is set by D_MaterialAndTanks.
                return d_MaterialAndTanks.GetMaterialQty(bucketModel);


            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        ///  查询料槽料量
        /// </summary>
        /// <returns></returns>
        public DataSet GetMaterialStock()
        {
            try
            {
                return d_MaterialAndTanks.GetMaterialStock();


            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

       



    }
}
