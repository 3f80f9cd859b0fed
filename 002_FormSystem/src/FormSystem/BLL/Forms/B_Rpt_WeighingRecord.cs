/*
 * Forwards a production statistics query for the FromTime to ToTime range to a
 * D_Rpt_WeighingRecord made with the default or given connection string, and rethrows any
 * exception unchanged.
 */
using System;
using System.Data;
using FormSystem.DAL.Forms;

namespace FormSystem.BLL.Forms
{
    public class B_Rpt_WeighingRecord
    {
        private D_Rpt_WeighingRecord d_Rpt_WeighingRecord;

        public B_Rpt_WeighingRecord()
        {
            d_Rpt_WeighingRecord = new D_Rpt_WeighingRecord();
        }

        public B_Rpt_WeighingRecord(string connectionString)
        {
            d_Rpt_WeighingRecord = new D_Rpt_WeighingRecord(connectionString);
        }

        public DataTable GetProductionStatistics(DateTime FromTime, DateTime ToTime)
        {
            try
            {
                return d_Rpt_WeighingRecord.GetProductionStatistics(FromTime, ToTime);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
