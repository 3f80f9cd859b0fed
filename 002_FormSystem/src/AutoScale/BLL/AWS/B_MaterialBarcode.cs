/*
 * Forwards raw-material barcode work to one D_MaterialBarcode held in a field: querying, adding,
 * bulk-importing and deleting barcodes, listing parts, reading and topping up tank stock, and
 * checking or updating rubber barcodes. Each public method passes its arguments straight to the
 * data method of the same name and returns that result. Nothing is validated or cached here. Which
 * connection the data object uses is settled once, by whichever constructor built this instance.
 * The existence and deletability checks are separate calls, so a caller that wants them must run
 * them before AddBarcode or DeleteBarcode.
 */
using System.Data;
using AutoScale.Model;
using AutoScale.DAL.AWS;
using System.Collections.Generic;

namespace AutoScale.BLL.AWS
{
    public class B_MaterialBarcode
    {
        /// <summary>
        /// Set only by a constructor and shared by every later call on this instance. It stays null
        /// when the config constructor finds a key missing.
        /// </summary>
        private D_MaterialBarcode d_MaterialBarcode;

        public B_MaterialBarcode()
        {
            // No connection details are passed in here, unlike the config constructor.
            d_MaterialBarcode = new D_MaterialBarcode();
        }

        /// <summary>
        /// 构造函数，从配置文件里读取连接信息
        /// </summary>
        /// <param name="dicConfig">配置信息键值对</param>
        public B_MaterialBarcode(Dictionary<string, string> dicConfig)
        {
            // Both keys must be present. If either is missing, nothing is assigned, the field
            // stays null and every later method throws NullReferenceException. A null dicConfig
            // throws NullReferenceException at the first ContainsKey.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_MaterialBarcode = new D_MaterialBarcode(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }
        /// <summary>
        /// 获取原材料条码
        /// </summary>
        /// <param name="mbm">物料条码实体</param>
        /// <returns></returns>
        public DataTable GetMaterialBarcodes(MaterialBarcodeModel mbm)
        {
            // The bare throw rethrows the same exception with its stack trace intact, so this
            // try/catch leaves errors exactly as the data layer raised them. The same holds for
            // every other method here except UpdateRubberScaleBarcode.
            try
            {
                return d_MaterialBarcode.GetMaterialBarcodes(mbm);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 判断条码能否被删除条件
        /// </summary>
        /// <param name="mbm">物料条码实体</param>
        /// <returns>能否删除</returns>
        public bool BarcodeCanBeDelete(MaterialBarcodeModel mbm)
        {
            try
            {
                // Only reports whether deletion is allowed. DeleteBarcode does not call this
                // itself.
                return d_MaterialBarcode.BarcodeCanBeDelete(mbm);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 删除条码
        /// </summary>
        /// <param name="mbm">物料条码实体</param>
        public void DeleteBarcode(MaterialBarcodeModel mbm)
        {
            try
            {
                // BarcodeCanBeDelete is not consulted here, so the guard applies only if the
                // caller ran it first.
                d_MaterialBarcode.DeleteBarcode(mbm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 批量增加条码
        /// </summary>
        /// <param name="dt">条码数据</param>
        /// <param name="NeedCheckExpirationDate">是否检查有效期</param>
        /// <returns>成功条数</returns>
        public int ImportBarcode(DataTable dt, bool NeedCheckExpirationDate)
        {
            try
            {
                // The count comes back exactly as the data layer reports it. The flag is passed
                // through untouched, so any expiration-date check happens in D_MaterialBarcode.
                return d_MaterialBarcode.ImportBarcode(dt, NeedCheckExpirationDate);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 批量增加小料条码
        /// </summary>
        /// <param name="dt">条码数据</param>
        /// <param name="NeedCheckExpirationDate">是否检查有效期</param>
        /// <returns>成功条数</returns>
        public int ImportSmallMaterialBarcode(DataTable dt, bool NeedCheckExpirationDate)
        {
            try
            {
                // Same pass-through as ImportBarcode, but to the small-material import, with its
                // own count returned unchanged.
                return d_MaterialBarcode.ImportSmallMaterialBarcode(dt, NeedCheckExpirationDate);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 得到所有的物料编码（不包括小料和混料）
        /// </summary>
        /// <returns>物料编码、名称、简称、小料类型表</returns>
        public DataTable GetParts()
        {
            try
            {
                return d_MaterialBarcode.GetParts();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 检查条码是否存在
        /// </summary>
        /// <param name="mbm">物料条码实体</param>
        /// <returns>是否存在，true存在</returns>
        public bool IsBarcodeExsiting(MaterialBarcodeModel mbm)
        {
            try
            {
                return d_MaterialBarcode.IsBarcodeExsiting(mbm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 增加原材料条码
        /// </summary>
        /// <param name="mbm">物料条码实体</param>
        public void AddBarcode(MaterialBarcodeModel mbm)
        {
            try
            {
                // IsBarcodeExsiting is not called first, so a duplicate is handled only as the
                // data layer handles it.
                d_MaterialBarcode.AddBarcode(mbm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取料罐物料
        /// </summary>
        /// <param name="AreaNo">料罐编号</param>
        /// <returns>投料区，料罐物料视图</returns>
        public DataTable GetTankAndMaterials(string AreaNo)
        {
            try
            {
                return d_MaterialBarcode.GetTankAndMaterials(AreaNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 手工增加料罐的物料
        /// </summary>
        /// <param name="AreaNo">投料区编号</param>
        /// <param name="MaterialNo">物料编码</param>
        /// <param name="BucketNo">料罐编号</param>
        /// <param name="dWt">重量</param>
        public void AddMaterialStockByManual(int AreaNo, string MaterialNo, string BucketNo, decimal dWt)
        {
            try
            {
                // AreaNo is an int here, while GetTankAndMaterials takes it as a string. The
                // weight is a decimal passed on without range checks.
                d_MaterialBarcode.AddMaterialStockByManual(AreaNo, MaterialNo, BucketNo, dWt);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 检测胶料条码
        /// </summary>
        /// <param name="materialBarcodeModel">原材料条码实体</param>
        /// <returns></returns>
        public bool CheckRubberScaleBarcode(AutoScale.Model.AWS.MaterialBarcodeModel materialBarcodeModel)
        {
            try
            {
                // Takes the model type from AutoScale.Model.AWS, not the AutoScale.Model type the
                // other barcode methods receive through the using directive.
                return d_MaterialBarcode.CheckRubberScaleBarcode(materialBarcodeModel);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 更新胶料条码数
        /// </summary>
        /// <param name="materialBarcodeModel">原材料条码实体</param>
        /// <returns></returns>
        public bool UpdateRubberScaleBarcode(AutoScale.Model.AWS.MaterialBarcodeModel materialBarcodeModel)
        {
            try
            {
                return d_MaterialBarcode.UpdateRubberScaleBarcode(materialBarcodeModel);
            }
            catch
            {
                // Any exception from the data layer is swallowed and reported as false. A caller
                // therefore cannot tell a failed update from a plain false result. This is the one
                // method here where nothing propagates.
                return false;
            }
        }
    }
}
