/*
 * Business-layer wrapper for raw materials, their bins and buckets, and two stock reports, each
 * method forwarding to D_MaterialAndTanks and returning its result unchanged. Checks stay
 * separate: AddParts does not call isPartNoExisting, and CanBeDelete only answers. Most methods
 * rethrow with a bare throw, while the two report queries use throw ex.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Common;
using FormSystem.DAL.AWS;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.BLL.AWS
{
    public class B_MaterialAndTanks
    {
        /// <summary>
        /// Same data helper type that B_Formula uses for its import checks.
        /// </summary>
        private D_MaterialAndTanks d_MaterialAndTanks;

        public B_MaterialAndTanks()
        {
            d_MaterialAndTanks = new D_MaterialAndTanks();
        }

        /// <summary>
        /// The connection string goes to D_MaterialAndTanks unchanged.
        /// </summary>
        public B_MaterialAndTanks(string connectionString)
        {
            d_MaterialAndTanks = new D_MaterialAndTanks(connectionString);
        }

        #region 原材料管理

        /// <summary>
        /// listPartClass is forwarded as given, so callers choose which part classes come back.
        /// </summary>
        public DataTable GetMaterials(List<string> listPartClass)
        {
            try
            {
                return d_MaterialAndTanks.GetMaterials(listPartClass);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断原材料是否存在
        /// </summary>
        /// <param name="pm"></param>
        /// <returns></returns>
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
        /// 增加原材料
        /// </summary>
        /// <param name="pm"></param>
        public void AddParts(PartsModel pm)
        {
            try
            {
                // Inserts without calling isPartNoExisting; callers that need the duplicate check
                // run it first.
                d_MaterialAndTanks.AddParts(pm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 保存原材料管理（最终版）
        /// </summary>
        public void SaveParts(DataTable dt, DataGridView dgv)
        {
            try
            {
                // Takes the edited table and its grid together; the data layer decides what it
                // reads from the grid.
                d_MaterialAndTanks.SaveParts(dt, dgv);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 料仓和料罐管理
        /// <summary>
        /// 更新料罐绑定的原材料（最终版）
        /// </summary>
        /// <param name="sID"></param>
        /// <param name="sBucketGroup"></param>
        public void UpdateBucketGroup(string sID, string sBucketGroup)
        {
            try
            {
                // Both identifiers stay strings and are passed unparsed.
                d_MaterialAndTanks.UpdateBucketGroup(sID, sBucketGroup);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 更新料仓绑定的原材料（最终版）
        /// </summary>
        /// <param name="TankID"></param>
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
        /// 判读原材料是否被配方使用（最终版）
        /// </summary>
        /// <param name="PartNo"></param>
        /// <returns></returns>
        public bool CanBeDelete(string PartNo)
        {
            try
            {
                // Only answers; no method in this class deletes a material, so acting on the
                // result is up to the caller.
                return d_MaterialAndTanks.CanBeDelete(PartNo);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 料仓料罐报表

        /// <summary>
        /// 查询设备编码
        /// </summary>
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

        /// <summary>
        /// Forwards to the same D_MaterialAndTanks.GetBuckets that B_Formula.CheckFormulaEntry uses
        /// to decide which materials count as in a tank.
        /// </summary>
        public DataTable GetBuckets()
        {
            try
            {
                return d_MaterialAndTanks.GetBuckets();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// GM料仓及料斗统计表查询（最终版）
        /// </summary>
        /// <param name="bucketModel"></param>
        public DataSet GetMaterialQty(BucketsModel bucketModel)
        {
            try
            {
                return d_MaterialAndTanks.GetMaterialQty(bucketModel);
            }
            catch (Exception ex)
            {
                // throw ex rethrows the same exception object but restarts its stack trace here,
                // so a trace from this report ends at this line rather than inside the data layer.
                throw ex;
            }
        }

        /// <summary>
        /// GM原材料出入库汇总表查询（最终版）
        /// </summary>
        public DataSet GetMaterialStock()
        {
            try
            {
                // Returns a DataSet, which can hold more than one table; it is passed back
                // unchanged.
                return d_MaterialAndTanks.GetMaterialStock();
            }
            catch (Exception ex)
            {
                // Same throw ex behaviour as GetMaterialQty: the stack trace restarts at this
                // line.
                throw ex;
            }
        }

        #endregion
    }
}
