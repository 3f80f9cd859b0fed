using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_Reports : DalBase
    {
        public D_Reports()
        {
        }

        public D_Reports(string connectionString)
            : base(connectionString)
        {
        }

        public DataTable GetAlarmLog(DateTime DateFrom, DateTime DateTo, string AlarmGroup)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFractionalWeighingRecord(string WorkOrderNo, DateTime? FromTime, DateTime? ToTime, string FormulaCode, bool NotShowRubber)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMainMaterialRecord(DateTime FromTime, DateTime ToTime, int iType, string MaterialNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMaterialStoring()
        {
            throw new NotImplementedException();
        }

        public DataTable GetOperationLog(string Operator, DateTime From, DateTime To, string OperatingForm, string OperatingType)
        {
            throw new NotImplementedException();
        }

        public DataTable GetPrintBarcode(string WorkOrderNo, DateTime FromTime, DateTime ToTime, string FormulaCode)
        {
            throw new NotImplementedException();
        }

        public DataTable GetTRS_Parameter(string WorkOrderNo, int Batch)
        {
            throw new NotImplementedException();
        }

        public DataTable GetTRS_StepData(string WorkOrderNo, int Batch)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWeighingRecheckRecord(string WorkOrderNo, DateTime FromTime, DateTime ToTime, string FormulaCode, string FormulaName)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWeighingRecord(string WorkOrderNo, DateTime? FromTime, DateTime? ToTime, string FormulaCode, string FormulaName, bool NotShowRubber)
        {
            throw new NotImplementedException();
        }
    }
}
