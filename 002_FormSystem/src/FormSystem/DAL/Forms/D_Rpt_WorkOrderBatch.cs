using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.Forms
{
    public class D_Rpt_WorkOrderBatch : DalBase
    {
        public D_Rpt_WorkOrderBatch()
        {
        }

        public D_Rpt_WorkOrderBatch(string connectionString)
            : base(connectionString)
        {
        }

        private Dictionary<string, string> dicConfig;
        private Dictionary<string, Hashtable> dicLanguages;

        /// <summary>
        /// The config and language tables label the report's columns.
        /// </summary>
        public D_Rpt_WorkOrderBatch(string connectionString, Dictionary<string, string> dicConfig, Dictionary<string, Hashtable> dicLanguages)
            : base(connectionString)
        {
            this.dicConfig = dicConfig;
            this.dicLanguages = dicLanguages;
        }

        public DataTable GetAlarm(string pWorkOrderNo, int pBatch)
        {
            throw new NotImplementedException();
        }

        public DataTable GetAlarmExport(string pWorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public void GetBatchInfo(string pWorkOrderNo, int pBatch, ref string pStartTime, ref string pFinishTime, ref int pUseTime, ref double pMixTime, ref string pActualTotalWeight)
        {
            throw new NotImplementedException();
        }

        public DataTable GetHighProcess(string pWorkOrderNo, int pBatch)
        {
            throw new NotImplementedException();
        }

        public DataTable GetProcess(string pWorkOrderNo, int pBatch)
        {
            throw new NotImplementedException();
        }

        public DataTable GetProcessExport(string pWorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWeighingRecord(string pWorkOrderNo, int pBatch)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWeighingRecordExport(string pWorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWorkOrder(string WorkOrderNo, string FormulaCode, string FormulaName, DateTime? DateFrom, DateTime? DateTo)
        {
            throw new NotImplementedException();
        }
    }
}
