/*
 * Describes a scanned material barcode with its material number, unit weight, expiry date and used
 * flag. Outside the properties region it also carries a material name, string date bounds, two
 * boolean switches, work order and issue numbers, and a nested RubberCheckModel.
 */
using System;

namespace FormSystem.Model.AWS
{
    public class MaterialBarcodeModel
    {
        private int _id;
        private string _barcode;
        private bool _barcodeShelfLife = false;
        private string _materialno;
        private decimal? _unitbarcodeweight;
        private bool _beused = false;
        private DateTime _createtime = DateTime.Now;
        
        #region [ Properties ]
        
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public string Barcode
        {
            get { return _barcode; }
            set { _barcode = value; }
        }
        
        public bool BarcodeShelfLife
        {
            get { return _barcodeShelfLife; }
            set { _barcodeShelfLife = value; }
        }
        
        public string MaterialNo
        {
            get { return _materialno; }
            set { _materialno = value; }
        }
        
        public decimal? UnitBarcodeWeight
        {
            get { return _unitbarcodeweight; }
            set { _unitbarcodeweight = value; }
        }
        
        /// <summary>
        /// Non-nullable auto-property with no initializer, so an unset expiry reads as
        /// DateTime.MinValue, not null. Compare against that value when checking for a missing
        /// date.
        /// </summary>
        public DateTime ExpirationDate { get; set; }
        
        public bool BeUsed
        {
            get { return _beused; }
            set { _beused = value; }
        }
        
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
        #endregion
		
	    /// <summary>
        /// 物料名称
        /// </summary>
        public string MaterialName { get; set; }

        /// <summary>
        /// DateFrom and DateTo are plain strings that nothing here parses or checks, so any format
        /// or an empty value is accepted.
        /// </summary>
        public string DateFrom { get; set; }

        public string DateTo { get; set; }

        public bool OnlyShowNoUsed { get; set; }

        public bool QueryByDate { get; set; }

        public string WorkOrderNo { get; set; }

        public string MaterialIssueNo { get; set; }

        /// <summary>
        /// Null until assigned, so code reading its flags must check for null first.
        /// </summary>
        public RubberCheckModel rubberCheckModel { get; set; }
    }
}
