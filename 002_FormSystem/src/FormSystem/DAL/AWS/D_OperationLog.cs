using System.Collections.Generic;
using FormSystem.Model;

namespace FormSystem.DAL.AWS
{
    public class D_OperationLog : DalBase
    {
        internal const string InsertSql =
            "INSERT INTO OperationLog (Operator, OperatingForm, OperatingType, OperatingTime, Field, NewValue) " +
            "VALUES (@Operator, @OperatingForm, @OperatingType, @OperatingTime, @Field, @NewValue)";

        public D_OperationLog()
        {
        }

        public D_OperationLog(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// One row per list entry: the header's operator, form, type and time with that entry's
        /// field and new value, all in one transaction.
        /// </summary>
        public void AddOperationLogs(List<OperationLog> listopear, OperationLog operationLog)
        {
            InTransaction(execute =>
            {
                foreach (OperationLog entry in listopear)
                {
                    execute(InsertSql, new[] { P("@Operator", operationLog.Operator), P("@OperatingForm", operationLog.OperatingForm),
                        P("@OperatingType", operationLog.OperatingType), P("@OperatingTime", operationLog.OperatingTime),
                        P("@Field", entry.Field), P("@NewValue", entry.NewValue) });
                }
            });
        }
    }
}
