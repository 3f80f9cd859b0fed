/*
 * Runs read-only report queries for weighing records, recheck records, alarm and operation logs,
 * main-material statistics, material storing, Tekrema curve data and printed barcodes. Each
 * instance holds one D_Reports, built in its constructor with or without a connection string.
 * Every method forwards its filters to the same-named method on that object and returns the
 * resulting table. Exceptions are rethrown unchanged with their original stack traces.
 */
using System;
using System.Data;
using FormSystem.DAL.AWS;

namespace FormSystem.BLL.AWS
{
    public class B_Reports
    {
        /// <summary>
        /// Shared by all the report methods of this instance and assigned only in the constructors.
        /// </summary>
        private D_Reports d_Reports;

        public B_Reports()
        {
            d_Reports = new D_Reports();
        }
        public B_Reports(string connectionString)
        {
            d_Reports = new D_Reports(connectionString);
        }

        /// <summary>
        /// 查询处方称量记录
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="FromTime"></param>
        /// <param name="ToTime"></param>
        /// <returns></returns>
        public DataTable GetWeighingRecord(string WorkOrderNo, DateTime? FromTime, DateTime? ToTime, string FormulaCode, string FormulaName, bool NotShowRubber)
        {
            try
            {
                // FromTime and ToTime are nullable here, so a caller may pass null for either
                // bound and it reaches the data layer as null.
                return d_Reports.GetWeighingRecord(WorkOrderNo, FromTime, ToTime, FormulaCode, FormulaName, NotShowRubber);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 查询处方称量记录
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="FromTime"></param>
        /// <param name="ToTime"></param>
        /// <returns></returns>
        public DataTable GetFractionalWeighingRecord(string WorkOrderNo, DateTime? FromTime, DateTime? ToTime, string FormulaCode, bool NotShowRubber)
        {
            try
            {
                // Takes the same nullable time range as GetWeighingRecord but has no FormulaName
                // filter.
                return d_Reports.GetFractionalWeighingRecord(WorkOrderNo, FromTime, ToTime, FormulaCode, NotShowRubber);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询报警日志
        /// </summary>
        /// <param name="DateFrom"></param>
        /// <param name="DateTo"></param>
        public DataTable GetAlarmLog(DateTime DateFrom, DateTime DateTo, string AlarmGroup)
        {
            try
            {
                // Unlike the weighing queries, both dates are required values; AlarmGroup is
                // passed on as given.
                return d_Reports.GetAlarmLog(DateFrom, DateTo, AlarmGroup);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询处方复核记录
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="FromTime"></param>
        /// <param name="ToTime"></param>
        /// <returns></returns>
        public DataTable GetWeighingRecheckRecord(string WorkOrderNo, DateTime FromTime, DateTime ToTime, string FormulaCode, string FormulaName)
        {
            try
            {
                // The time range is not nullable here, so both bounds must be supplied, unlike in
                // GetWeighingRecord.
                return d_Reports.GetWeighingRecheckRecord(WorkOrderNo, FromTime, ToTime, FormulaCode, FormulaName);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询主材统计报表
        /// </summary>
        /// <param name="FromTime"></param>
        /// <param name="ToTime"></param>
        /// <param name="MaterialNo"></param>
        /// <returns></returns>
        public DataTable GetMainMaterialRecord(DateTime FromTime, DateTime ToTime, int iType, string MaterialNo)
        {
            try
            {
                // iType is passed on unchanged, together with the time range and the material
                // number.
                return d_Reports.GetMainMaterialRecord(FromTime, ToTime, iType, MaterialNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询物料入库报表
        /// </summary>
        /// <returns></returns>
        public DataTable GetMaterialStoring()
        {
            try
            {
                // Takes no filter, so the data layer receives no arguments.
                return d_Reports.GetMaterialStoring();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询 Tekrema 称量曲线
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="Batch"></param>
        /// <returns></returns>
        public DataTable GetTRS_Parameter(string WorkOrderNo, int Batch)
        {
            try
            {
                // WorkOrderNo and Batch together select the rows, and GetTRS_StepData below takes
                // the same pair.
                return d_Reports.GetTRS_Parameter(WorkOrderNo, Batch);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询 Tekrema 称量曲线
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="Batch"></param>
        /// <returns></returns>
        public DataTable GetTRS_StepData(string WorkOrderNo, int Batch)
        {
            try
            {
                // Uses the same key pair as GetTRS_Parameter, for step data.
                return d_Reports.GetTRS_StepData(WorkOrderNo, Batch);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询打印条码信息
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="FormulaCode"></param>
        /// <returns></returns>
        public DataTable GetPrintBarcode(string WorkOrderNo, DateTime FromTime, DateTime ToTime, string FormulaCode)
        {
            try
            {
                // The time range is required, and FormulaCode is passed on as received.
                return d_Reports.GetPrintBarcode(WorkOrderNo, FromTime, ToTime, FormulaCode);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询操作日志
        /// </summary>
        /// <param name="Operator">操作人员</param>
        /// <param name="OperatingForm">操作窗体</param>
        /// <param name="OperatingType">操作类型</param>
        /// <param name="From">开始时间</param>
        /// <param name="To">结束时间</param>
        /// <returns></returns>
        public DataTable GetOperationLog(string Operator, DateTime From, DateTime To, string OperatingForm, string OperatingType)
        {
            try
            {
                // Arguments are passed in signature order: operator, the two times, then form and
                // type. The catch names the Exception type but uses a bare throw, so the original
                // stack trace is kept.
                return d_Reports.GetOperationLog(Operator, From, To, OperatingForm, OperatingType);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
