using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL
{
    public class D_MainForm : DalBase
    {
        public D_MainForm()
        {
        }

        public D_MainForm(string connectionString)
            : base(connectionString)
        {
        }

        public void AddAlarmLog(AlarmModel am)
        {
            Execute("INSERT INTO AlarmLog (WorkOrderNo, Batch, AlarmGroup, AlarmCode, AlarmTime) VALUES (@WorkOrderNo, @Batch, @AlarmGroup, @AlarmCode, @AlarmTime)",
                P("@WorkOrderNo", am.WorkOrderNo), P("@Batch", am.Batch), P("@AlarmGroup", am.AlarmGroup), P("@AlarmCode", am.AlarmCode), P("@AlarmTime", am.AlarmTime));
        }

        public void AddBarcodeToBucket(MaterialBarcodeModel mbm)
        {
            throw new NotImplementedException();
        }

        public bool CheckAuthByUserGroupAndMenuNo(string usergroup, string menuno)
        {
            return Exists("SELECT 1 FROM MenuLevels WHERE LevelID = @LevelID AND MenuNo = @MenuNo AND Enabled = 1",
                P("@LevelID", usergroup), P("@MenuNo", menuno));
        }

        public DataTable getAMMWSSize()
        {
            throw new NotImplementedException();
        }

        public List<BarcodeScanningModel> IsValidBarcode(string BarcodeNO, ref int ErrorNo)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Opens the configured connection; throws when the server can't be reached.
        /// </summary>
        public void TestDBConn()
        {
            using (Open())
            {
            }
        }
    }
}
