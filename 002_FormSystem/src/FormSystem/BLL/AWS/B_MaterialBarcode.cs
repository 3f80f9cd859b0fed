/*
 * Handles material barcodes for the business layer: it queries barcodes and raw parts, checks
 * whether a barcode exists or can be deleted, adds and deletes barcodes, bulk-imports them from a
 * DataTable and records manual stock additions. Each instance creates one D_MaterialBarcode in its
 * constructor. Every method passes its arguments unchanged to the same-named method on that object
 * and returns its result. Exceptions reach the caller through bare rethrows, except in
 * UpdateRubberScaleBarcode, which turns any failure into false. The check methods only return
 * answers, and this class never calls them before DeleteBarcode or AddBarcode, so the caller sets
 * that order.
 */
using System.Data;
using FormSystem.DAL.AWS;
using FormSystem.Model;
using FormSystem.Model.AWS;


namespace FormSystem.BLL.AWS
{
    public class B_MaterialBarcode
    {
        /// <summary>
        /// The data-access object used by every call on this instance; whichever constructor runs
        /// assigns it once, and nothing replaces it.
        /// </summary>
        private D_MaterialBarcode d_MaterialBarcode;

        /// <summary>
        /// Builds the data-access object through its parameterless constructor, so no connection
        /// string is supplied from this layer.
        /// </summary>
        public B_MaterialBarcode()
        {
            d_MaterialBarcode = new D_MaterialBarcode();
        }

        /// <summary>
        /// Hands the connection string to the data-access object, so it reaches the object that
        /// every method here uses.
        /// </summary>
        public B_MaterialBarcode(string connectionString)
        {
            d_MaterialBarcode = new D_MaterialBarcode(connectionString);
        }

        /// <summary>
        /// 查询物料条码
        /// </summary>
        /// <returns></returns>
        public DataTable GetMaterialBarcodes(MaterialBarcodeModel mbm)
        {
            // A catch with a bare throw rethrows the same exception with its original stack trace,
            // so this try block adds no handling; the methods below repeat the pattern.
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
        /// 查询物料条码能否被删除
        /// </summary>
        /// <returns></returns>
        public bool BarcodeCanBeDelete(MaterialBarcodeModel mbm)
        {
            try
            {
                return d_MaterialBarcode.BarcodeCanBeDelete(mbm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 删除物料条码
        /// </summary>
        /// <param name="mbm"></param>
        /// <returns></returns>
        public void DeleteBarcode(MaterialBarcodeModel mbm)
        {
            try
            {
                d_MaterialBarcode.DeleteBarcode(mbm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 导入物料条码
        /// </summary>
        /// <returns></returns>
        public int ImportBarcode(DataTable dt, bool NeedCheckExpirationDate)
        {
            try
            {
                // NeedCheckExpirationDate is passed on as given, and the returned count comes
                // straight from the data layer without being checked here.
                return d_MaterialBarcode.ImportBarcode(dt, NeedCheckExpirationDate);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 导入物料条码
        /// </summary>
        /// <returns></returns>
        public int ImportSmallMaterialBarcode(DataTable dt, bool NeedCheckExpirationDate)
        {
            try
            {
                // Forwards the same way as ImportBarcode, but to the small-material import; both
                // take the whole table in one call.
                return d_MaterialBarcode.ImportSmallMaterialBarcode(dt, NeedCheckExpirationDate);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询原材料
        /// </summary>
        /// <returns></returns>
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
        /// 判断条码是否存在
        /// </summary>
        /// <returns></returns>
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
        /// 新增条码
        /// </summary>
        /// <param name="mbm"></param>
        public void AddBarcode(MaterialBarcodeModel mbm)
        {
            try
            {
                d_MaterialBarcode.AddBarcode(mbm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询PLC和称与物料对应关系
        /// </summary>
        /// <param name="AreaNo"></param>
        /// <returns></returns>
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
        /// 更新物料库存(人工作业)
        /// </summary>
        /// <param name="AreaNo"></param>
        /// <param name="MaterialNo"></param>
        /// <param name="dWt"></param>
        public void AddMaterialStockByManual(int AreaNo, string MaterialNo, string BucketNo, decimal dWt)
        {
            try
            {
                // AreaNo is an int here but a string in GetTankAndMaterials, so the two methods
                // take the area number in different types.
                d_MaterialBarcode.AddMaterialStockByManual(AreaNo, MaterialNo, BucketNo, dWt);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断条码是否存在
        /// </summary>
        /// <returns></returns>
        public bool CheckRubberScaleBarcode(FormSystem.Model.AWS.MaterialBarcodeModel materialBarcodeModel)
        {
            try
            {
                return d_MaterialBarcode.CheckRubberScaleBarcode(materialBarcodeModel);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 修改物料条码
        /// </summary>
        /// <param name="materialBarcodeModel"></param>
        public bool UpdateRubberScaleBarcode(FormSystem.Model.AWS.MaterialBarcodeModel materialBarcodeModel)
        {
            try
            {
                return d_MaterialBarcode.UpdateRubberScaleBarcode(materialBarcodeModel);
            }
            catch
            {
                // Any exception is swallowed and returned as false. A caller therefore cannot tell
                // a failed update from one where the data layer returned false, and the exception
                // details are lost.
                return false;
            }
        }
    }

}
