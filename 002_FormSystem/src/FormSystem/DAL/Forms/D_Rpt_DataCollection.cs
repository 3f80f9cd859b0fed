using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.Forms
{
    public class D_Rpt_DataCollection : DalBase
    {
        public D_Rpt_DataCollection()
        {
        }

        public D_Rpt_DataCollection(string connectionString)
            : base(connectionString)
        {
        }

        public DataTable GetBatch(string sWorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetBlenderCurveValues(string sAttributeID, string WorkOrderNo, string Batch, int BlenderNo, int MachineType, bool IsByBatch)
        {
            throw new NotImplementedException();
        }

        public DataTable GetConstantTemperatureSettingTime(string WorkOrderNo, string Batch)
        {
            throw new NotImplementedException();
        }

        public DataTable GetConstantTemperatureTime(string WorkOrderNo, string Batch)
        {
            throw new NotImplementedException();
        }

        public DataTable GetCurveValues(string sAttributeID, string WorkOrderNo, string Batch, bool isuserMysql)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFormulaNoAndName(string sWorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFormulaNoByWorkOrderNo(string WorkOrderNo1, string WorkOrderNo2)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWorkOrder()
        {
            throw new NotImplementedException();
        }
    }
}
