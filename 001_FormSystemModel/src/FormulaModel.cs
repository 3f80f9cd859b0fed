using System.Collections.Generic;
using FormSystem.Model.AWS;

namespace FormSystem.Model
{
    /// <summary>
    /// A recipe and its material steps.
    /// </summary>
    public class FormulaModel
    {
        public string GUID { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public string FormulaGroupNo { get; set; }
        public List<FormulaEntryModel> FormulaEntryList { get; set; }
    }
}
