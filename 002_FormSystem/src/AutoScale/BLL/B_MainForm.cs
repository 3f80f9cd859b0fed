/*
 * Passes scale-station calls to the data layer: the database connection test, barcode validation,
 * alarm logging, attaching a barcode to a bucket, and reading a window size. Every method creates
 * a fresh D_MainForm with its parameterless constructor, so this class holds no state and offers
 * no dictionary-based constructor.
 */
using System.Collections.Generic;
using AutoScale.Model;
using System.Data;
using Common;
using System.Windows.Forms;


namespace AutoScale.BLL
{
    public class B_MainForm
    {
        /// <summary>
        /// 测试数据库连接
        /// </summary>
        public void TestDBConn()
        {
            try
            {
                // TestDBConn returns nothing, so the only sign of failure is the exception
                // rethrown below.
                new AutoScale.DAL.D_MainForm().TestDBConn();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="BarcodeNO"></param>
        /// <returns>大于等于0：合法条码，料桶号，  -2：皮重超时，-3：毛重超时，-99：条码不合法    -100：料桶未通讯或不在自动模式下</returns>
        public System.Collections.Generic.List<AutoScale.Model.BarcodeScanningModel> IsValidBarcode(string BarcodeNO, ref int ErrorNo)
        {
            try
            {
                // ErrorNo is passed by reference so the data layer can set it along with the
                // returned list. C# requires the caller to assign it before the call.
                return new AutoScale.DAL.D_MainForm().IsValidBarcode(BarcodeNO, ref ErrorNo);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Add the alarm to log.
        /// </summary>
        /// <param name="am">am.</param>
        public void AddAlarmLog(AlarmModel am)
        {
            try
            {
                // The AlarmModel goes to the data layer as is; no field is filled in or checked
                // here.
                new AutoScale.DAL.D_MainForm().AddAlarmLog(am);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 将条码添加到料桶中
        /// </summary>
        /// <param name="mbm"></param>
        public void AddBarcodeToBucket(AutoScale.Model.MaterialBarcodeModel mbm)
        {
            try
            {
                // As in the other methods, a new D_MainForm is created only for this one call.
                new AutoScale.DAL.D_MainForm().AddBarcodeToBucket(mbm);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 得到AmmSotto 安灯的窗口大小
        /// </summary>
        /// <returns></returns>
        public DataTable getAMMWSSize()
        {
            try
            {
                return new AutoScale.DAL.D_MainForm().getAMMWSSize();
            }
            catch
            {
                throw;
            }
        }
    }
}
