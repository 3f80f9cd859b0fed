using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.Forms
{
    public class D_Rpt_WeighingRecord : DalBase
    {
        public D_Rpt_WeighingRecord()
        {
        }

        public D_Rpt_WeighingRecord(string connectionString)
            : base(connectionString)
        {
        }

        public DataTable GetProductionStatistics(DateTime FromTime, DateTime ToTime)
        {
            throw new NotImplementedException();
        }
    }
}
