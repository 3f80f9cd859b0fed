using System;

namespace FormSystem.Model
{
    /// <summary>
    /// The discharge (feeding completion) report's filters, each left open when empty or null,
    /// and the page asked for: PageIndex from 1, PageSize rows a page.
    /// </summary>
    public class DischargeCompleteRecordModel
    {
        public string WorkOrderNo { get; set; }
        public string FormulaCode { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 20;
    }
}
