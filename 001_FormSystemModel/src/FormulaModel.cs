using System;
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

        /// <summary>
        /// The process of the library that the recipe mixes by.
        /// </summary>
        public int? ProcessID { get; set; }

        /// <summary>
        /// The verification data: whether, by whom and when the recipe was verified.
        /// </summary>
        public bool IsVerified { get; set; }
        public string VerifiedBy { get; set; }
        public DateTime? VerifyTime { get; set; }
    }
}
