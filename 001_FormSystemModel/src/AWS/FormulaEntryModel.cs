/*
 * Represents one line of a formula, tying a material number and target weight to a scale and step,
 * along with speed, drop difference, tolerance and inch settings. A new entry starts with scale 0,
 * step 1, sequence "01" and the valid flag set. Every decimal setting and both timestamps stay
 * null until assigned.
 */
using System;

namespace FormSystem.Model.AWS
{
    public class FormulaEntryModel
    {
        private int _id;
        private string _mformulaguid;
        private string _formulatype;
        /// <summary>
        /// Because the default is 0, a value is present even when no scale was chosen, so a null
        /// check alone will not detect an unset scale.
        /// </summary>
        private int? _scaleno = 0;
        private string _materialno;
        private decimal? _materialweight;
        private int? _stepno = 1;
        private decimal? _speed1;
        private decimal? _dropdiff;
        private decimal? _tolerance;
        private decimal? _Inch;
        /// <summary>
        /// Stored as a zero-padded two-character string, so ordering and comparison are textual.
        /// "01" sorts before "02", but "10" would sort before "9" if unpadded values were mixed in.
        /// </summary>
        private string _weighingsequenceno = "01";
        private bool _validflag = true;
        /// <summary>
        /// Unlike the creation timestamps on several sibling models, these two have no initializer
        /// and remain null until a caller sets them.
        /// </summary>
        private DateTime? _createtime;
        private DateTime? _updatetime;
        #region [ Properties ]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public string MFormulaGUID
        {
            get { return _mformulaguid; }
            set { _mformulaguid = value; }
        }
        
        public string FormulaType
        {
            get { return _formulatype; }
            set { _formulatype = value; }
        }

        public int? ScaleNo
        {
            get { return _scaleno; }
            set { _scaleno = value; }
        }
        
        public string MaterialNo
        {
            get { return _materialno; }
            set { _materialno = value; }
        }
        
        public decimal? MaterialWeight
        {
            get { return _materialweight; }
            set { _materialweight = value; }
        }
        
        public int? StepNo
        {
            get { return _stepno; }
            set { _stepno = value; }
        }
        
        public decimal? Speed1
        {
            get { return _speed1; }
            set { _speed1 = value; }
        }
        
        public decimal? DropDiff
        {
            get { return _dropdiff; }
            set { _dropdiff = value; }
        }
        
        public decimal? Tolerance
        {
            get { return _tolerance; }
            set { _tolerance = value; }
        }
        
        public decimal? Inch
        {
            get { return _Inch; }
            set { _Inch = value; }
        }
        
        public string WeighingSequenceNo
        {
            get { return _weighingsequenceno; }
            set { _weighingsequenceno = value; }
        }
        
        public bool ValidFlag
        {
            get { return _validflag; }
            set { _validflag = value; }
        }

        public DateTime? CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
        
        public DateTime? UpdateTime
        {
            get { return _updatetime; }
            set { _updatetime = value; }
        }
        #endregion
		
	}
}
