/*
 * Forwards operation-log writes to one D_OperationLog held in a field. That object is built either
 * with no arguments or from the connstring and DBIP config entries.
 */
using AutoScale.DAL.AWS;
using AutoScale.Model;
using System.Collections.Generic;

namespace AutoScale.BLL.AWS
{
    public class B_OperationLog
    {
        private D_OperationLog d_OperationLog;

        public B_OperationLog()
        {
            d_OperationLog = new D_OperationLog();
        }

        /// <summary>
        /// 构造函数，从配置文件里读取连接信息
        /// </summary>
        /// <param name="dicConfig">配置信息键值对</param>
        public B_OperationLog(Dictionary<string, string> dicConfig)
        {
            // If either key is missing, the field stays null and AddOperationLogs throws
            // NullReferenceException.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_OperationLog = new D_OperationLog(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }

        public void AddOperationLogs(List<OperationLog> listopear, OperationLog operationLog)
        {
            try
            {
                // The list and the single entry go over in one call. How they are combined is
                // decided by the data layer.
                d_OperationLog.AddOperationLogs(listopear, operationLog);
            }
            catch
            {
                throw;
            }
        }
    }
}
