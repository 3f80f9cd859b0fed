/*
 * Forwards operation-log writes to a D_OperationLog that the instance owns, created with or
 * without a connection string, and rethrows any exception unchanged.
 */
using FormSystem.DAL.AWS;
using FormSystem.Model;
using System.Collections.Generic;
namespace FormSystem.BLL.AWS
{
    public class B_OperationLog
    {
        private D_OperationLog d_OperationLog;

        public B_OperationLog()
        {
            d_OperationLog = new D_OperationLog();
        }
        public B_OperationLog(string connectionString)
        {
            d_OperationLog = new D_OperationLog(connectionString);
        }
        /// <summary>
        /// Passes the list and the single entry to the data layer together in one call.
        /// </summary>
        public void AddOperationLogs(List<OperationLog> listopear, OperationLog operationLog)
        {
            try
            {
                d_OperationLog.AddOperationLogs(listopear, operationLog);
            }
            catch
            {
                throw;
            }
        }
    }
}
