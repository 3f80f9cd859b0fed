/*
 * Forwards main-form work to D_MainForm: a database connection test, barcode validation, alarm
 * logging, binding a material barcode to a bucket, the AMMWS size table, and a user-group menu
 * permission check. Each method builds a new D_MainForm with its default constructor for that one
 * call, so B_MainForm holds no state and offers no way to choose a connection string. Exceptions
 * are rethrown unchanged.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using FormSystem.DAL;
using Common;
using System.Data;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.BLL
{
    public class B_MainForm
    {
        /// <summary>
        /// Success is shown only by returning normally; a failed test reaches the caller as the
        /// exception from D_MainForm.
        /// </summary>
        public void TestDBConn()
        {
            try
            {
                D_MainForm d_MainForm = new D_MainForm();
                d_MainForm.TestDBConn();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// ErrorNo is passed by ref, so D_MainForm can set it alongside the returned list. The
        /// caller must assign it before the call.
        /// </summary>
        public List<BarcodeScanningModel> IsValidBarcode(string BarcodeNO, ref int ErrorNo)
        {
            try
            {
                D_MainForm d_MainForm = new D_MainForm();
                return d_MainForm.IsValidBarcode(BarcodeNO, ref ErrorNo);
            }
            catch
            {
                throw;
            }
        }

        public void AddAlarmLog(AlarmModel am)
        {
            try
            {
                D_MainForm d_MainForm = new D_MainForm();
                d_MainForm.AddAlarmLog(am);
            }
            catch
            {
                throw;
            }
        }

        public void AddBarcodeToBucket(MaterialBarcodeModel mbm)
        {
            try
            {
                D_MainForm d_MainForm = new D_MainForm();
                d_MainForm.AddBarcodeToBucket(mbm);
            }
            catch
            {
                throw;
            }
        }
        public DataTable getAMMWSSize()
        {
            try
            {
                D_MainForm d_MainForm = new D_MainForm();
                return d_MainForm.getAMMWSSize();
            }
            catch
            {
                throw;
            }
        }

        public bool CheckAuthByUserGroupAndMenuNo(string usergroup, string menuno)
        {
            try
            {
                D_MainForm d_MainForm = new D_MainForm();
                return d_MainForm.CheckAuthByUserGroupAndMenuNo(usergroup, menuno);
            }
            catch
            {
                throw;
            }
        }
    }
}
