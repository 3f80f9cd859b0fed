using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.Forms
{
    public class D_Rpt_DataAnalyse : DalBase
    {
        public D_Rpt_DataAnalyse()
        {
        }

        public D_Rpt_DataAnalyse(string connectionString)
            : base(connectionString)
        {
        }

        public DataTable GetDayCrop(string StartTime, string FinishTime, bool IsAddVoidValueData)
        {
            throw new NotImplementedException();
        }

        public DataTable GetHourCrop(string StartTime, string FinishTime, bool IsAddVoidValueData)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMaterialUseAnalyse(string StartTime, string FinishTime, bool SortByPercent)
        {
            throw new NotImplementedException();
        }
    }
}
