using System.Data;
using FormSystem.DAL.Forms;
using Common;

namespace FormSystem.BLL.Forms
{
    /// <summary>
    /// Discharge completion report. The count and page queries take the same model, so the filters
    /// match between the total and the pages.
    /// </summary>
    public class B_Rpt_DischargeComplete
    {
        private D_Rpt_DischargeComplete drw;

        public B_Rpt_DischargeComplete()
        {
            drw = new D_Rpt_DischargeComplete();
        }

        public B_Rpt_DischargeComplete(string connectionString)
        {
            drw = new D_Rpt_DischargeComplete(connectionString);
        }


        /// <summary>
        /// The total row count, used together with GetDischargeCompleteRecordByPage to work out the
        /// number of pages.
        /// </summary>
        public int GetDischargeCompleteRecordTotalCount(FormSystem.Model.DischargeCompleteRecordModel model)
        {
            try
            {
                return drw.GetDischargeCompleteRecordTotalCount(model);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 投料完成情况
        /// </summary>
        /// <returns></returns>
        public DataTable GetDischargeCompleteRecordByPage(FormSystem.Model.DischargeCompleteRecordModel model)
        {
            try
            {
                return drw.GetDischargeCompleteRecordByPage(model);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the unpaged result for the same model filters, for example when every row is
        /// needed at once.
        /// </summary>
        public DataTable GetDischargeCompleteRecord(FormSystem.Model.DischargeCompleteRecordModel model)
        {
            try
            {
                return drw.GetDischargeCompleteRecord(model);
            }
            catch
            {
                throw;
            }
        }
    }
}
