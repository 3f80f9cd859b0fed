/*
 * Reads the AppConfig settings and the logged operation types, and writes operation log rows,
 * using DalBase's Query and Execute. A single log row is inserted here with D_OperationLog's
 * insert SQL; a list of rows is passed on to a D_OperationLog.
 */
using System.Collections.Generic;
using System.Data;
using FormSystem.Model;

namespace FormSystem.DAL.AWS
{
    public class D_AppConfig : DalBase
    {
        public D_AppConfig()
        {
        }

        public D_AppConfig(string connectionString)
            : base(connectionString)
        {
        }

        public void AddOperationLog(OperationLog olg)
        {
            // Each parameter name must match one in D_OperationLog.InsertSql, so a change to
            // either must be made to both.
            Execute(D_OperationLog.InsertSql, P("@Operator", olg.Operator), P("@OperatingForm", olg.OperatingForm),
                P("@OperatingType", olg.OperatingType), P("@OperatingTime", olg.OperatingTime),
                P("@Field", olg.Field), P("@NewValue", olg.NewValue));
        }

        public void AddOperationLogs(List<OperationLog> listopear, OperationLog operationLog)
        {
            new D_OperationLog(ConnectionString).AddOperationLogs(listopear, operationLog);
        }

        /// <summary>
        /// The settings of one group, or of every group when GroupCode is empty.
        /// </summary>
        public DataTable GetAppConfig(string GroupCode)
        {
            // A null group is sent as '', which passes the first test, so GetAppConfig(null) and
            // GetAppConfig("") both return every group's rows.
            return Query("SELECT id, GroupCode, ConfigItem, ConfigTitle, ConfigValue, SerialNumber, LanguageWordCode FROM AppConfig " +
                "WHERE @GroupCode = '' OR GroupCode = @GroupCode ORDER BY GroupCode, SerialNumber, id", P("@GroupCode", GroupCode ?? ""));
        }

        /// <summary>
        /// The operation types that the log holds.
        /// </summary>
        public DataTable getOperationType()
        {
            return Query("SELECT DISTINCT OperatingType FROM OperationLog WHERE OperatingType IS NOT NULL ORDER BY OperatingType");
        }
    }
}
