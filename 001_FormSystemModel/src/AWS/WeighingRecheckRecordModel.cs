/*
 * Stores a recheck of one weighing: the work order, scale, step and batch it belongs to, plus the
 * setting, weighed and rechecked values, a validity flag and the recheck time.
 */
using System;

namespace FormSystem.Model.AWS
{
    public class WeighingRecheckRecordModel
    {
        private long _id;
        private string _workorderno;
        /// <summary>
        /// Scale, step and batch are nullable, so a recheck can be stored without them.
        /// </summary>
        private int? _scaleno;
        private int? _stepno;
        private int? _batch;
        /// <summary>
        /// The three decimals default to 0, and nothing here compares them. For instance,
        /// SettingValue 10.0, WeighingValue 9.8 and RecheckingValue 9.9 are stored as given, and
        /// any deviation is worked out by the caller.
        /// </summary>
        private decimal _settingvalue;
        private decimal _weighingvalue;
        private decimal _recheckingvalue;
        /// <summary>
        /// New records start valid and are stamped with the local construction time.
        /// </summary>
        private bool _isvalid = true;
        private DateTime? _recheckingtime = DateTime.Now;
        
        #region [ Properties ]
        
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public string WorkOrderNo
        {
            get { return _workorderno; }
            set { _workorderno = value; }
        }
        
        public int? ScaleNo
        {
            get { return _scaleno; }
            set { _scaleno = value; }
        }
        
        public int? StepNo
        {
            get { return _stepno; }
            set { _stepno = value; }
        }
        
        public int? Batch
        {
            get { return _batch; }
            set { _batch = value; }
        }
        
        public decimal SettingValue
        {
            get { return _settingvalue; }
            set { _settingvalue = value; }
        }
        
        public decimal WeighingValue
        {
            get { return _weighingvalue; }
            set { _weighingvalue = value; }
        }
        
        public decimal RecheckingValue
        {
            get { return _recheckingvalue; }
            set { _recheckingvalue = value; }
        }
        
        public bool IsValid
        {
            get { return _isvalid; }
            set { _isvalid = value; }
        }
        
        public DateTime? RecheckingTime
        {
            get { return _recheckingtime; }
            set { _recheckingtime = value; }
        }
        #endregion
		
	}
}
