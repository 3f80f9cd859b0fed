/*
 * Runs read-only report queries over weighing records, small-material weighing, alarms, rechecks,
 * feeding records, tank stock, TRS mixer parameters and step statistics, printed barcodes and the
 * operation log. Every method passes its filters to the one D_Reports in the field and returns the
 * DataTable it builds. No filter is checked or adjusted here. The field is set by the constructor
 * used, and the config constructor needs both connstring and DBIP. Every catch rethrows with a
 * bare throw, so exceptions reach the caller unchanged.
 */
using AutoScale.DAL.AWS;
using System;
using System.Collections.Generic;
using System.Data;
namespace AutoScale.BLL.AWS
{
    public class B_Reports
    {
        /// <summary>
        /// Shared by all report calls on this instance. It is null if the config constructor lacked
        /// a key.
        /// </summary>
        private D_Reports d_Reports;

        public B_Reports()
        {
            d_Reports = new D_Reports();
        }

        /// <summary>
        /// 构造函数，从配置文件里读取连接信息
        /// </summary>
        /// <param name="dicConfig">配置信息键值对</param>
        public B_Reports(Dictionary<string, string> dicConfig)
        {
            // If either key is absent, the field stays null and every report call throws
            // NullReferenceException.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_Reports = new D_Reports(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }

        /// <summary>
        /// 获取称量记录
        /// </summary>
        /// <returns></returns>
        public DataTable GetWeighingRecord(string WorkOrderNo, DateTime? FromTime, DateTime? ToTime, string FormulaCode, string FormulaName, bool NotShowRubber)
        {
            try
            {
                // The time bounds are nullable here, unlike in GetWeighingRecheckRecord, and a
                // null bound is forwarded as-is. NotShowRubber is passed through unchanged.
                return d_Reports.GetWeighingRecord(WorkOrderNo, FromTime, ToTime, FormulaCode, FormulaName, NotShowRubber);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 获取小料称量记录
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <param name="FromTime">开始时间</param>
        /// <param name="ToTime">结束时间</param>
        /// <param name="FormulaCode">配方编号</param>
        /// <returns>小料称量记录表</returns>
        public DataTable GetFractionalWeighingRecord(string WorkOrderNo, DateTime? FromTime, DateTime? ToTime, string FormulaCode, bool NotShowRubber)
        {
            try
            {
                // Takes no FormulaName, unlike GetWeighingRecord. All filters pass through
                // untouched.
                return d_Reports.GetFractionalWeighingRecord(WorkOrderNo, FromTime, ToTime, FormulaCode, NotShowRubber);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetAlarmLog(DateTime DateFrom, DateTime DateTo, string AlarmGroup)
        {
            try
            {
                // Both dates are required values, and AlarmGroup goes through without checks.
                return d_Reports.GetAlarmLog(DateFrom, DateTo, AlarmGroup);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取复称记录
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <param name="FromTime">开始时间</param>
        /// <param name="ToTime">结束时间</param>
        /// <param name="FormulaCode">配方编号</param>
        /// <param name="FormulaName">配方名称</param>
        /// <returns>复称记录表</returns>
        public System.Data.DataTable GetWeighingRecheckRecord(string WorkOrderNo, DateTime FromTime, DateTime ToTime, string FormulaCode, string FormulaName)
        {
            try
            {
                // The time bounds are plain DateTime values here, so a caller must always supply
                // both.
                return d_Reports.GetWeighingRecheckRecord(WorkOrderNo, FromTime, ToTime, FormulaCode, FormulaName);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取投料信息
        /// </summary>
        /// <param name="FromTime">开始时间</param>
        /// <param name="ToTime">结束时间</param>
        /// <param name="iType">查询类型，0为统计记录，1为详细记录</param>
        /// <param name="MaterialNo">物料编码，为空时查询全部</param>
        /// <returns>投料记录</returns>
        public System.Data.DataTable GetMainMaterialRecord(DateTime FromTime, DateTime ToTime, int iType, string MaterialNo)
        {
            try
            {
                // Neither iType nor MaterialNo is checked here. A value other than 0 or 1 reaches
                // D_Reports unchanged.
                return d_Reports.GetMainMaterialRecord(FromTime, ToTime, iType, MaterialNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取物料库存信息
        /// </summary>
        /// <returns>料罐物料库存数据</returns>
        public System.Data.DataTable GetMaterialStoring()
        {
            try
            {
                // Takes no filter, so it returns whatever stock rows the data layer selects.
                return d_Reports.GetMaterialStoring();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 得到炼胶机工艺参数
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <param name="Batch">车次</param>
        public DataTable GetTRS_Parameter(string WorkOrderNo, int Batch)
        {
            try
            {
                // WorkOrderNo and Batch together pick one run. Nothing here checks that the batch
                // exists.
                return d_Reports.GetTRS_Parameter(WorkOrderNo, Batch);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 得到炼胶机单个工单的工步统计记录
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <param name="Batch">车次</param>
        /// <returns></returns>
        public DataTable GetTRS_StepData(string WorkOrderNo, int Batch)
        {
            try
            {
                // Uses the same work order and batch pair as GetTRS_Parameter, so the two reports
                // can be read for one run.
                return d_Reports.GetTRS_StepData(WorkOrderNo, Batch);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 得到打印条码记录
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <param name="FromTime">开始时间</param>
        /// <param name="ToTime">结束时间</param>
        /// <param name="FormulaCode">配方号</param>
        /// <returns>打印条码记录</returns>
        public DataTable GetPrintBarcode(string WorkOrderNo, DateTime FromTime, DateTime ToTime, string FormulaCode)
        {
            try
            {
                // All four filters are required, and none is defaulted here.
                return d_Reports.GetPrintBarcode(WorkOrderNo, FromTime, ToTime, FormulaCode);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetOperationLog(string Operator, DateTime From, DateTime To, string OperatingForm, string OperatingType)
        {
            try
            {
                // catch (Exception) with a bare throw behaves like the other catches, so the
                // exception leaves with its original trace.
                return d_Reports.GetOperationLog(Operator, From, To, OperatingForm, OperatingType);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
