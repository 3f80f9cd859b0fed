/*
 * Passes data-collection report queries to one D_Rpt_DataCollection: the work-order list, the
 * batches and formula for a work order, curve values for an attribute, constant-temperature times,
 * and the formula numbers for two work orders. Each method returns the data layer's DataTable
 * unchanged and rethrows its exceptions.
 */
using AutoScale.DAL.Forms;
using System.Collections.Generic;
using System.Data;

namespace AutoScale.BLL.Forms
{
    public class B_Rpt_DataCollection
    {
        D_Rpt_DataCollection d_Rpt_DataCollection;

        public B_Rpt_DataCollection()
        {
            d_Rpt_DataCollection = new D_Rpt_DataCollection();
        }
        public B_Rpt_DataCollection(System.Collections.Generic.Dictionary<string, string> dicConfig)
        {
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                // The data-access object exists only when both keys are present. Otherwise
                // d_Rpt_DataCollection stays null.
                d_Rpt_DataCollection = new D_Rpt_DataCollection(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }
        /// <summary>
        /// Get Work Order.
        /// </summary>
        /// <returns></returns>
        public DataTable GetWorkOrder()
        {
            try
            {
                return d_Rpt_DataCollection.GetWorkOrder();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// get batch
        /// </summary>
        /// <param name="sWorkOrderNo"></param>
        /// <returns></returns>
        public DataTable GetBatch(string sWorkOrderNo)
        {
            try
            {
                // GetBatch, GetFormulaNoAndName and the curve and temperature queries all take the
                // work-order number as a string key. No lookup or check happens in this layer.
                return d_Rpt_DataCollection.GetBatch(sWorkOrderNo);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 查询配方
        /// </summary>
        /// <param name="sWorkOrderNo"></param>
        /// <returns></returns>
        public DataTable GetFormulaNoAndName(string sWorkOrderNo)
        {
            try
            {
                return d_Rpt_DataCollection.GetFormulaNoAndName(sWorkOrderNo);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 得到温度 压力 流量曲线的值
        /// </summary>
        /// <param name="sAttributeID"></param>
        /// <param name="WorkOrderNo"></param>
        /// <param name="Batch"></param>
        /// <returns></returns>
        public DataTable GetCurveValues(string sAttributeID, string WorkOrderNo, string Batch,bool isuserMysql=false)
        {
            try
            {
                // isuserMysql defaults to false and is the one argument here that is not a query
                // key. It reaches the data layer unchanged.
                return d_Rpt_DataCollection.GetCurveValues(sAttributeID, WorkOrderNo, Batch, isuserMysql);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 恒温时间
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="Batch"></param>
        /// <returns></returns>
        public DataTable GetConstantTemperatureTime(string WorkOrderNo, string Batch)
        {
            try
            {
                // This takes the same key pair as GetConstantTemperatureSettingTime below. The two
                // differ only in the data-layer method they call.
                return  d_Rpt_DataCollection.GetConstantTemperatureTime(WorkOrderNo, Batch);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetConstantTemperatureSettingTime(string WorkOrderNo, string Batch)
        {
            try
            {
                return d_Rpt_DataCollection.GetConstantTemperatureSettingTime(WorkOrderNo, Batch);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetFormulaNoByWorkOrderNo(string WorkOrderNo1, string WorkOrderNo2)
        {
            try
            {
                // Both work-order numbers are forwarded in order. How they are combined is decided
                // in D_Rpt_DataCollection.
                return d_Rpt_DataCollection.GetFormulaNoByWorkOrderNo(WorkOrderNo1, WorkOrderNo2);
            }
            catch
            {
                throw;
            }
        }
    }
}
