/*
 * Fills the shared Mtd.AppConfigList from the configuration rows that D_AppConfig returns, and
 * hands operation-log writes and operation-type lookups to the same D_AppConfig. Each B_AppConfig
 * owns one D_AppConfig, made with its default connection or with the connection string given to
 * the constructor. Every method catches and rethrows with a bare throw, so callers get the data
 * layer's exceptions with their stack traces intact.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using FormSystem.DAL.AWS;
using FormSystem.Model;

namespace FormSystem.BLL.AWS
{
    public class B_AppConfig
    {
        private D_AppConfig d_AppConfig;

        public B_AppConfig()
        {
            d_AppConfig = new D_AppConfig();
        }

        public B_AppConfig(string connectionString)
        {
            d_AppConfig = new D_AppConfig(connectionString);
        }

        public void GetAppConfigList()
        {
            try
            {
                DataTable dt = d_AppConfig.GetAppConfig("");

                // The list is cleared only after the query has returned, so a failed query leaves
                // the old entries in place. It is cleared before the loop so that repeated calls
                // do not pile up duplicate entries.
                Mtd.AppConfigList.Clear();

                FormSystem.Model.AppConfigModel model;
                foreach (DataRow dr in dt.Rows)
                {
                    model = new Model.AppConfigModel();

                    // int.Parse throws on a null or non-numeric id, which ends the loop with only
                    // the earlier rows added. The text columns cannot throw here, because
                    // DBNull.ToString gives an empty string.
                    model.id = int.Parse(dr["id"].ToString());
                    model.GroupCode = dr["GroupCode"].ToString();
                    model.ConfigItem = dr["ConfigItem"].ToString();
                    model.ConfigTitle = dr["ConfigTitle"].ToString();
                    model.ConfigValue = dr["ConfigValue"].ToString();
                    model.SerialNumber = dr["SerialNumber"].ToString();
                    model.LanguageWordCode = dr["LanguageWordCode"].ToString();

                    Mtd.AppConfigList.Add(model);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 插入操作日志
        /// </summary>
        /// <param name="olg"></param>
        public void AddOperationLog(FormSystem.Model.OperationLog olg)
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

        public void AddOperationLogs(List<Model.OperationLog> listopear, FormSystem.Model.OperationLog operationLog)
        {
            try
            {
                d_AppConfig.AddOperationLogs(listopear, operationLog);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 获取操作类型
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
