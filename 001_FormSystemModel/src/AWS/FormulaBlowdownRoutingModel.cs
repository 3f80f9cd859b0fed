/*
 * Describes one routing row keyed by id, with step, scale, sequence and interval numbers.
 */
namespace FormSystem.Model.AWS
{
    public class FormulaBlowdownRoutingModel
    {
        private int _id;
        /// <summary>
        /// All four numeric fields are nullable and have no initializer, so each reads null rather
        /// than 0 until assigned, and readers must handle the null case.
        /// </summary>
        private int? _stepno;
        private int? _scaleno;
        private int? _sequenceno;
        private int? _interval;
        
        #region [ Properties ]
        
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public int? StepNo
        {
            get { return _stepno; }
            set { _stepno = value; }
        }
        
        public int? ScaleNo
        {
            get { return _scaleno; }
            set { _scaleno = value; }
        }
        
        public int? SequenceNo
        {
            get { return _sequenceno; }
            set { _sequenceno = value; }
        }
        
        public int? Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }
        #endregion
		
	}
}
