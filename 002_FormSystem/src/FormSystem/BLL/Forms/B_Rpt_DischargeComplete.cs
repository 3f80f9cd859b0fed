/*
 * Forwards discharge-completion report queries to a D_Rpt_DischargeComplete built with the default
 * or given connection string. A DischargeCompleteRecordModel carries the query input for the total
 * count, a single page and the full record set, so one model can feed all three calls.
 */
using System.Data;
using FormSystem.DAL.Forms;
using Common;

namespace FormSystem.BLL.Forms
{
    public class B_Rpt_DischargeComplete
    {
        private D_Rpt_DischargeComplete d_Rpt_DischargeComplete;

        public B_Rpt_DischargeComplete()
        {
            d_Rpt_DischargeComplete = new D_Rpt_DischargeComplete();
        }

        public B_Rpt_DischargeComplete(string connectionString)
        {
            d_Rpt_DischargeComplete = new D_Rpt_DischargeComplete(connectionString);
        }


        /// <summary>
        /// The count is D_Rpt_DischargeComplete's result for the model's criteria; nothing here
        /// checks it against the rows a page returns.
        /// </summary>
        public int GetDischargeCompleteRecordTotalCount(FormSystem.Model.DischargeCompleteRecordModel model)
        {
            try
            {
                return d_Rpt_DischargeComplete.GetDischargeCompleteRecordTotalCount(model);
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
                return d_Rpt_DischargeComplete.GetDischargeCompleteRecordByPage(model);
            }
            catch
            {
                throw;
            }
        }
        public DataTable GetDischargeCompleteRecord(FormSystem.Model.DischargeCompleteRecordModel model)
        {
            try
            {
                return d_Rpt_DischargeComplete.GetDischargeCompleteRecord(model);
            }
            catch
            {
                throw;
            }
        }
    }
}
