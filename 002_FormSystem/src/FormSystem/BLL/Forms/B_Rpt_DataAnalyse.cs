/*
 * Forwards production and material-usage analysis queries to a D_Rpt_DataAnalyse made with the
 * default or given connection string, and rethrows its exceptions.
 */
using System.Data;
using FormSystem.DAL.Forms;

namespace FormSystem.BLL.Forms
{
    public class B_Rpt_DataAnalyse
    {
        private D_Rpt_DataAnalyse drd;

        public B_Rpt_DataAnalyse()
        {
            drd = new D_Rpt_DataAnalyse();
        }

        public B_Rpt_DataAnalyse(string connectionString)
        {
            drd = new D_Rpt_DataAnalyse(connectionString);
        }


        /// <summary>
        /// StartTime and FinishTime stay strings here and are passed on unparsed.
        /// IsAddVoidValueData defaults to false for both the day and the hour query.
        /// </summary>
        public DataTable GetDayCrop(string StartTime, string FinishTime, bool IsAddVoidValueData=false)
        {
            try
            {
             return   drd.GetDayCrop(StartTime, FinishTime, IsAddVoidValueData);
            }
            catch
            {
                throw;
            }   
        }
        public DataTable GetHourCrop(string StartTime, string FinishTime, bool IsAddVoidValueData=false)
        {
            try
            {
                return drd.GetHourCrop(StartTime, FinishTime, IsAddVoidValueData);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// SortByPercent defaults to true and is forwarded together with the time range.
        /// </summary>
        public DataTable GetMaterialUseAnalyse(string StartTime, string FinishTime, bool SortByPercent=true)
        {
            try
            {
                return drd.GetMaterialUseAnalyse(StartTime, FinishTime, SortByPercent);
            }
            catch
            {
                throw;
            }
        }

       
    }
}
