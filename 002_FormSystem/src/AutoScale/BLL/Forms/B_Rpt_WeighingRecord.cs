/*
 * Passes a production-statistics query for a time range to D_Rpt_WeighingRecord. That object is
 * built either with defaults or from a dictionary that must hold both "connstring" and "DBIP";
 * otherwise the field stays null.
 */
using System;
using System.Data;
using AutoScale.DAL.Forms;

namespace AutoScale.BLL.Forms
{
    public class B_Rpt_WeighingRecord
    {
        D_Rpt_WeighingRecord d_Rpt_WeighingRecord ;
        public B_Rpt_WeighingRecord()
        {
           d_Rpt_WeighingRecord=new D_Rpt_WeighingRecord();
        }
        public B_Rpt_WeighingRecord(System.Collections.Generic.Dictionary<string, string> dicConfig)
        {
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_Rpt_WeighingRecord = new D_Rpt_WeighingRecord(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }
        public DataTable GetProductionStatistics(DateTime FromTime, DateTime ToTime)
        {
            try
            {
                // FromTime and ToTime are forwarded as DateTime values, with no check that
                // FromTime comes before ToTime.
                return d_Rpt_WeighingRecord.GetProductionStatistics(FromTime, ToTime);
            }
            catch (Exception)
            {
                
                throw;
            }
        }
    }
}
