/*
 * Passes report queries for daily and hourly totals and for material usage to D_Rpt_DataAnalyse,
 * filling in defaults for the optional flags. The time bounds travel as strings, so their format
 * and parsing are left to the data layer, and exceptions are rethrown unchanged.
 */
using System.Collections.Generic;
using System.Data;
using AutoScale.DAL.Forms;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 业务层
    /// </summary>
    public class B_Rpt_DataAnalyse
    {
        AutoScale.DAL.Forms.D_Rpt_DataAnalyse drd;
        public B_Rpt_DataAnalyse()
        {
            drd = new D_Rpt_DataAnalyse();
        }
        public B_Rpt_DataAnalyse(System.Collections.Generic.Dictionary<string, string> dicConfig)
        {
            // drd is created only when both "connstring" and "DBIP" are present. Otherwise it
            // stays null for every query.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                drd = new D_Rpt_DataAnalyse(dicConfig["connstring"],dicConfig["DBIP"]);
            }
        }
         /// <summary>
        /// 得到料桶的最毛重
        /// </summary>
        /// <param name="StartTime"></param>
        /// <param name="FinishTime"></param>
        /// <returns></returns>
        public DataTable GetDayCrop(string StartTime,string FinishTime,bool IsAddVoidValueData=false)
        {
            try
            {
                // IsAddVoidValueData defaults to false, here and in GetHourCrop, and is forwarded
                // unchanged.
                return drd.GetDayCrop(StartTime, FinishTime, IsAddVoidValueData);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 数据分析 按小时显示
        /// </summary>
        /// <param name="StartTime"></param>
        /// <param name="FinishTime"></param>
        /// <returns></returns>
        public DataTable GetHourCrop(string StartTime, string FinishTime, bool IsAddVoidValueData=false)
        {
            try
            {
                // The same string bounds and flag go to the hourly query. The two methods differ
                // only in the data-layer method called.
                return drd.GetHourCrop(StartTime, FinishTime, IsAddVoidValueData);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 物料使用情况分析
        /// </summary>
        /// <param name="StartTime"></param>
        /// <param name="FinishTime"></param>
        /// <returns></returns>
        public DataTable GetMaterialUseAnalyse(string StartTime, string FinishTime,bool SortByPercent=true)
        {
            try
            {
                // SortByPercent defaults to true, the opposite of the other flags' default.
                // Callers who omit it pass true.
                return drd.GetMaterialUseAnalyse(StartTime, FinishTime, SortByPercent);
            }
            catch
            {
                throw;
            }
        }
       
    }
}
