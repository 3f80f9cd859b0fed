/*
 * Serves the work-order batch report. It finds work orders by number, formula and an optional date
 * range. For a chosen work order and batch number, it returns weighing, alarm, process and
 * advanced process records, plus summary values for the batch. The export methods take only the
 * work-order number. Every call goes to the single D_Rpt_WorkOrderBatch in drw, which the
 * dictionary constructor creates only when both "connstring" and "DBIP" are present.
 */
using System;
using System.Data;
using AutoScale.DAL.Forms;
namespace AutoScale.BLL.Forms
{
    public class B_Rpt_WorkOrderBatch
    {
        D_Rpt_WorkOrderBatch drw;
        /// <summary>
        /// 构造函数
        /// </summary>
        public B_Rpt_WorkOrderBatch()
        {
            drw = new D_Rpt_WorkOrderBatch();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dicConfig"></param>
        public B_Rpt_WorkOrderBatch(System.Collections.Generic.Dictionary<string, string> dicConfig)
        {
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                drw = new D_Rpt_WorkOrderBatch(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }
         /// <summary>
         /// Get Work Order.
         /// </summary>
         /// <param name="WorkOrderNo"></param>
         /// <param name="FormulaCode"></param>
         /// <param name="FormulaName"></param>
         /// <param name="DateFrom"></param>
         /// <param name="DateTo"></param>
         /// <returns></returns>
        public DataTable GetWorkOrder(string WorkOrderNo, string FormulaCode, string FormulaName, DateTime? DateFrom, DateTime? DateTo)
        {
            try
            {
                // DateFrom and DateTo are nullable and forwarded as is, so a caller may leave
                // either bound null. What a null bound means is decided in the data layer.
                return drw.GetWorkOrder(WorkOrderNo, FormulaCode, FormulaName, DateFrom, DateTo);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 称量
        /// </summary>
        /// <param name="pWorkOrderNo"></param>
        /// <param name="pBatch"></param>
        /// <returns></returns>
        public DataTable GetWeighingRecord(string pWorkOrderNo, int pBatch)
        {
            try
            {
                // The per-batch queries share one key pair: the work-order number as text and the
                // batch as an int.
                return drw.GetWeighingRecord(pWorkOrderNo, pBatch);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 报警
        /// </summary>
        /// <param name="pWorkOrderNo"></param>
        /// <param name="pBatch"></param>
        /// <returns></returns>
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
        /// <summary>
        /// 过程
        /// </summary>
        /// <param name="pWorkOrderNo"></param>
        /// <param name="pBatch"></param>
        /// <returns></returns>
        public DataTable GetProcess(string pWorkOrderNo, int pBatch)
        {
            try
            {
                // This takes the same keys as GetWeighingRecord and GetAlarm. Only the data-layer
                // method differs.
                return drw.GetProcess(pWorkOrderNo, pBatch);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 高级过程
        /// </summary>
        /// <param name="pWorkOrderNo"></param>
        /// <param name="pBatch"></param>
        /// <returns></returns>
         public DataTable GetHighProcess(string pWorkOrderNo, int pBatch)
        {
            try
            {
                // This uses the same keys as GetProcess, but reads through drw.GetHighProcess.
                return drw.GetHighProcess(pWorkOrderNo, pBatch);
            }
            catch
            {
                throw;
            }
        }
         /// <summary>
         /// 计算water additions等信息
         /// </summary>
         /// <param name="pWorkOrderNo"></param>
         /// <param name="pBatch"></param>
         /// <param name="pStartTime"></param>
         /// <param name="pFinishTime"></param>
         /// <param name="pUseTime"></param>
         /// <param name="pMixTime"></param>
         /// <param name="pActualTotalWeight"></param>
        public void GetBatchInfo(string pWorkOrderNo,int pBatch, ref string pStartTime,ref string pFinishTime,
            ref int pUseTime,ref int pMixTime,ref string pActualTotalWeight)
        {
            try
            {
                // The five ref parameters carry the results. They are passed by reference so the
                // data layer can overwrite the caller's variables: two time strings, two integer
                // values and the total weight as text. C# requires each one to be assigned before
                // the call.
                drw.GetBatchInfo(pWorkOrderNo, pBatch,ref pStartTime, ref pFinishTime, 
                    ref pUseTime, ref pMixTime, ref pActualTotalWeight);
            }
            catch
            {
                throw;
            }
        }

         /// <summary>
         ///称量记录导出
         /// </summary>
         /// <param name="pWorkOrderNo"></param>
         /// <returns></returns>
         public DataTable GetWeighingRecordExport(string pWorkOrderNo)
         {
             try
             {
                 // The export queries take no batch argument, unlike the per-batch queries above.
                 // The work-order number is their only key.
                 return drw.GetWeighingRecordExport(pWorkOrderNo);
             }
             catch
             {
                 throw;
             }
         }

         /// <summary>
         /// 报警导出
         /// </summary>
         /// <param name="pWorkOrderNo"></param>
         /// <returns></returns>
         public DataTable GetAlarmExport(string pWorkOrderNo)
         {
             try
             {
                 // This has the same single-key shape as the weighing-record export and differs
                 // only in the data-layer method.
                 return drw.GetAlarmExport(pWorkOrderNo);
             }
             catch
             {
                 throw;
             }
         }

         /// <summary>
         /// 过程导出
         /// </summary>
         /// <param name="pWorkOrderNo"></param>
         /// <returns></returns>
         public DataTable GetProcessExport(string pWorkOrderNo)
         {
             try
             {
                 // This is the process counterpart of the two exports above, keyed the same way.
                 return drw.GetProcessExport(pWorkOrderNo);
             }
             catch
             {
                 throw;
             }
         }
    }
}
