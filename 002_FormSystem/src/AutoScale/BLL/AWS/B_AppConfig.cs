/*
 * Loads application settings from the database into the shared static list Mtd.AppConfigList, and
 * passes operation-log writes and operation-type queries on to D_AppConfig. Every method works
 * through the single D_AppConfig held in d_AppConfig and rethrows its exceptions unchanged.
 */
using System;
using System.Collections.Generic;
using AutoScale.DAL.AWS;
using System.Data;
using Common;
using AutoScale.Model;

namespace AutoScale.BLL.AWS
{
    public class B_AppConfig
    {
        D_AppConfig d_AppConfig;
        public B_AppConfig()
        {
            d_AppConfig = new D_AppConfig();
        }
       public B_AppConfig(System.Collections.Generic.Dictionary<string, string> dicConfig)
        {
            // The data-access object is built only when both keys are present. If either key is
            // missing, d_AppConfig stays null.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_AppConfig = new D_AppConfig(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }
        /// <summary>
        /// 添加系统参数到静态变量
        /// </summary>
        public void GetAppConfigList()
        {
            try
            {
                // The query runs before the list is cleared. If it throws, Mtd.AppConfigList keeps
                // its previous contents.
                DataTable dt = d_AppConfig.GetAppConfig("");
                // Clearing first makes each call a full reload rather than an append. If a later
                // row fails to parse, the list holds only the rows read before that row.
                Mtd.AppConfigList.Clear();
                AppConfigModel am;
                foreach (DataRow dr in dt.Rows)
                {
                    am = new AppConfigModel();
                    // The id is parsed from the cell's text. A null or non-numeric cell makes
                    // int.Parse throw, and the exception is rethrown below.
                    am.id= int.Parse(dr["id"].ToString());
                    am.GroupCode = dr["GroupCode"].ToString();
                    am.ConfigItem = dr["ConfigItem"].ToString();
                    am.ConfigTitle = dr["ConfigTitle"].ToString();
                    am.ConfigValue = dr["ConfigValue"].ToString();
                    am.SerialNumber = dr["SerialNumber"].ToString();
                    am.LanguageWordCode = dr["LanguageWordCode"].ToString();
                    Mtd.AppConfigList.Add(am);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 记录用户修改参数、修改密码、登出操作的日志，以方便追踪
        /// </summary>
        /// <param name="olg"></param>
        public void AddOperationLog(OperationLog olg)
        {
            try
            {
                d_AppConfig.AddOperationLog(olg);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 记录用户修改参数、修改密码、登出操作的日志，以方便追踪 批量
        /// </summary>
        /// <param name="listopear"></param>
        /// <param name="operationLog"></param>
        public void AddOperationLogs(List<OperationLog> listopear, OperationLog operationLog)
        {
            try
            {
                // The list and the single OperationLog go to the data layer unchanged. How they
                // are combined is decided in D_AppConfig.
                d_AppConfig.AddOperationLogs(listopear, operationLog);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 获取类型编码关联数据
        /// </summary>
        /// <returns></returns>
        public DataTable getOperationType()
        {
            try
            {
                return d_AppConfig.getOperationType();
            }
            catch (Exception)
            {
                
                throw;
            }
        }
    }
}
