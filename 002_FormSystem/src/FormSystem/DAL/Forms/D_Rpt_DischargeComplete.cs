using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.Forms
{
    public class D_Rpt_DischargeComplete : DalBase
    {
        public D_Rpt_DischargeComplete()
        {
        }

        public D_Rpt_DischargeComplete(string connectionString)
            : base(connectionString)
        {
        }

        public DataTable GetDischargeCompleteRecord(DischargeCompleteRecordModel model)
        {
            throw new NotImplementedException();
        }

        public DataTable GetDischargeCompleteRecordByPage(DischargeCompleteRecordModel model)
        {
            throw new NotImplementedException();
        }

        public int GetDischargeCompleteRecordTotalCount(DischargeCompleteRecordModel model)
        {
            throw new NotImplementedException();
        }
    }
}
