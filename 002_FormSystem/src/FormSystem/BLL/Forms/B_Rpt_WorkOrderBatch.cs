/*
 * Serves the work order and batch report from a D_Rpt_WorkOrderBatch. The per-batch queries take a
 * work order number and a batch number, while the export queries take the work order number alone.
 * GetBatchInfo returns nothing and hands its results back through ref parameters. Every method
 * forwards its arguments and rethrows exceptions unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using FormSystem.DAL.Forms;
using Common;

namespace FormSystem.BLL.Forms
{
    public class B_Rpt_WorkOrderBatch
    {
        private D_Rpt_WorkOrderBatch drw;

        public B_Rpt_WorkOrderBatch()
        {
            drw = new D_Rpt_WorkOrderBatch();
        }

        public B_Rpt_WorkOrderBatch(string connectionString)
        {
            drw = new D_Rpt_WorkOrderBatch(connectionString);
        }

        /// <summary>
        /// The third constructor also passes dicConfig and dicLanguages, a string-to-string
        /// dictionary and a string-to-Hashtable dictionary, to the data layer. The other two
        /// constructors create it without them.
        /// </summary>
        public B_Rpt_WorkOrderBatch(string connectionString,Dictionary<string,string> dicConfig,Dictionary<string,Hashtable> dicLanguages)
        {
            drw = new D_Rpt_WorkOrderBatch(connectionString, dicConfig, dicLanguages);
        }

        /// <summary>
        /// DateFrom and DateTo are nullable and go to drw as given, nulls included; how a null
        /// bound affects the filter is decided there.
        /// </summary>
        public DataTable GetWorkOrder(string WorkOrderNo, string FormulaCode, string FormulaName, DateTime? DateFrom, DateTime? DateTo)
        {
            try
            {
                return drw.GetWorkOrder(WorkOrderNo, FormulaCode, FormulaName, DateFrom, DateTo);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetWeighingRecord(string pWorkOrderNo, int pBatch)
        {
            try
            {
                return drw.GetWeighingRecord(pWorkOrderNo, pBatch);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetAlarm(string pWorkOrderNo, int pBatch)
        {
            try
            {
                return drw.GetAlarm(pWorkOrderNo, pBatch);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetProcess(string pWorkOrderNo, int pBatch)
        {
            try
            {
                return drw.GetProcess(pWorkOrderNo, pBatch);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetHighProcess(string pWorkOrderNo, int pBatch)
        {
            try
            {
                return drw.GetHighProcess(pWorkOrderNo, pBatch);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// As C# requires for ref, the caller must assign all five ref arguments before the call.
        /// They are passed straight to drw, and the start time, finish time, use time, mix time and
        /// actual total weight reach the caller only through them.
        /// </summary>
        public void GetBatchInfo(string pWorkOrderNo, int pBatch,
            ref string pStartTime, ref string pFinishTime, ref int pUseTime, ref double pMixTime,
            ref string pActualTotalWeight)
        {
            try
            {
                drw.GetBatchInfo(pWorkOrderNo, pBatch,
                    ref pStartTime, ref pFinishTime, ref pUseTime, ref pMixTime,
                    ref pActualTotalWeight);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The export variants differ from GetWeighingRecord, GetAlarm and GetProcess in that they
        /// take no batch number.
        /// </summary>
        public DataTable GetWeighingRecordExport(string pWorkOrderNo)
        {
            try
            {
                return drw.GetWeighingRecordExport(pWorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetAlarmExport(string pWorkOrderNo)
        {
            try
            {
                return drw.GetAlarmExport(pWorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetProcessExport(string pWorkOrderNo)
        {
            try
            {
                return drw.GetProcessExport(pWorkOrderNo);
            }
            catch
            {
                throw;
            }
        }
    }
}
