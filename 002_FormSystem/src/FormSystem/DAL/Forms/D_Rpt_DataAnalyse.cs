/*
 * Turns completed batches and weighings into report tables. Crop groups WorkOrderCompletion rows
 * by day or by hour, and on request pads every period in the range with zero rows.
 * GetMaterialUseAnalyse totals the weighings of each material with its percentage of the whole.
 * GetDayCrop and GetHourCrop differ only in the SQL format and the step they hand to Crop.
 */
using System;
using System.Data;
using System.Linq;

namespace FormSystem.DAL.Forms
{
    public class D_Rpt_DataAnalyse : DalBase
    {
        public D_Rpt_DataAnalyse()
        {
        }

        public D_Rpt_DataAnalyse(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// The batches finished and their weight per period (the format names the period) between
        /// the times; with addVoid each period without output is there as a zero row.
        /// </summary>
        private DataTable Crop(string StartTime, string FinishTime, bool addVoid, string format, TimeSpan step)
        {
            // BETWEEN keeps both ends of the range. The format string sets the grouping, so each
            // Period is text: a day, or a day with its hour and zero minutes.
            DataTable dt = Query("SELECT DATE_FORMAT(CreateTime, @Format) AS Period, COUNT(*) AS Batches, SUM(BatchWeight) AS Weight FROM WorkOrderCompletion " +
                "WHERE CreateTime BETWEEN @StartTime AND @FinishTime GROUP BY Period ORDER BY Period",
                P("@Format", format), P("@StartTime", StartTime), P("@FinishTime", FinishTime));
            if (!addVoid)
                return dt;
            // netFormat must render a time exactly as the SQL format does, because the padding
            // below matches periods by string equality.
            string netFormat = format == "%Y-%m-%d" ? "yyyy-MM-dd" : "yyyy-MM-dd HH:00:00";
            DataTable all = dt.Clone();
            DateTime finish = DateTime.Parse(FinishTime);
            // Formatting and reparsing the start cuts it down to its period. With hourly steps, a
            // start of 13:45 and a finish of 16:10 yield 13:00, 14:00, 15:00 and 16:00, so four
            // rows.
            for (DateTime t = DateTime.Parse(DateTime.Parse(StartTime).ToString(netFormat)); t <= finish; t += step)
            {
                string period = t.ToString(netFormat);
                DataRow found = dt.Rows.Cast<DataRow>().FirstOrDefault(r => r["Period"].ToString() == period);
                // A period with no query row gets 0 batches and 0m weight. The Clone gives all the
                // same columns as the query, in the same order.
                all.Rows.Add(period, found == null ? 0 : found["Batches"], found == null ? 0m : found["Weight"]);
            }
            return all;
        }

        public DataTable GetDayCrop(string StartTime, string FinishTime, bool IsAddVoidValueData)
        {
            return Crop(StartTime, FinishTime, IsAddVoidValueData, "%Y-%m-%d", TimeSpan.FromDays(1));
        }

        public DataTable GetHourCrop(string StartTime, string FinishTime, bool IsAddVoidValueData)
        {
            return Crop(StartTime, FinishTime, IsAddVoidValueData, "%Y-%m-%d %H:00:00", TimeSpan.FromHours(1));
        }

        /// <summary>
        /// What was weighed of each material between the times and its share (Percent) of all;
        /// by share, largest first, when SortByPercent, else by material.
        /// </summary>
        public DataTable GetMaterialUseAnalyse(string StartTime, string FinishTime, bool SortByPercent)
        {
            // Percent divides each material's total by the subquery's total over the same range,
            // so 30 of 120 gives 25. The LEFT JOIN keeps materials that have no part, and their
            // PartName is then null.
            return Query("SELECT r.MaterialNo, MAX(p.PartName) AS PartName, SUM(r.WeighingValue) AS Weight, " +
                "SUM(r.WeighingValue) * 100 / (SELECT SUM(WeighingValue) FROM WeighingRecord WHERE CreateTime BETWEEN @StartTime AND @FinishTime) AS Percent " +
                "FROM WeighingRecord r LEFT JOIN Parts p ON p.PartNo = r.MaterialNo WHERE r.CreateTime BETWEEN @StartTime AND @FinishTime GROUP BY r.MaterialNo " +
                (SortByPercent ? "ORDER BY Percent DESC, r.MaterialNo" : "ORDER BY r.MaterialNo"), P("@StartTime", StartTime), P("@FinishTime", FinishTime));
        }
    }
}
