/*
 * Holds one work order: its business unit, number, form date, line, product and formula reference.
 * It also holds the ordered and target batch counts and weight, the machine, the finished batch
 * count and weight, start and finish times, state, sort position, lot number and rejects weight.
 * Every property simply stores what it is given; no total, count or state is derived from another
 * field. Apart from id, SortID and RejectsWeight, every field is a string or nullable value and
 * starts null, except CreateTime, which is stamped at construction.
 */
using System;

namespace FormSystem.Model
{
    public class WorkOrderModel
    {
        private long _id;
        private string _bu_code;
        private string _workorderno;
        /// <summary>
        /// The form date is kept twice, as a string in FormDate and as a nullable DateTime in
        /// FormDate2, and setting one does not update the other.
        /// </summary>
        private string _formdate;
        private DateTime? _formdate2;
        /// <summary>
        /// LineID is a string here, while DataCollectionModel and ProcessDataCollectionModel use an
        /// int, so comparisons across them need a conversion.
        /// </summary>
        private string _lineid;
        private string _productno;
        private string _formulaguid;
        private int? _orderbatchnum;
        private decimal? _orderweight;
        private int? _machineid;
        private int? _targetbatchnum;
        /// <summary>
        /// Finished batch count and weight are independent of the ordered and target figures. For
        /// example, TargetBatchNum 10 with FinishBatchNum 10 does not change OrderState, which only
        /// moves when a caller sets it.
        /// </summary>
        private int? _finishbatchnum;
        private decimal? _finishweight;
        private DateTime? _starttime;
        private DateTime? _finishtime;
        /// <summary>
        /// A raw nullable number with no enum attached in this class.
        /// </summary>
        private int? _orderstate;
        private DateTime? _createtime = DateTime.Now;
        private DateTime? _updatetime;
        private long _sortid;
        private string _lotno;
        
        #region [ Properties ]
        
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public string BU_Code
        {
            get { return _bu_code; }
            set { _bu_code = value; }
        }
        
        public string WorkOrderNo
        {
            get { return _workorderno; }
            set { _workorderno = value; }
        }
        
        public string FormDate
        {
            get { return _formdate; }
            set { _formdate = value; }
        }
        
        public DateTime? FormDate2
        {
            get { return _formdate2; }
            set { _formdate2 = value; }
        }
        
        public string LineID
        {
            get { return _lineid; }
            set { _lineid = value; }
        }
        
        public string ProductNo
        {
            get { return _productno; }
            set { _productno = value; }
        }
        
        public string FormulaGUID
        {
            get { return _formulaguid; }
            set { _formulaguid = value; }
        }
        
        public int? OrderBatchNum
        {
            get { return _orderbatchnum; }
            set { _orderbatchnum = value; }
        }
        
        public decimal? OrderWeight
        {
            get { return _orderweight; }
            set { _orderweight = value; }
        }
        
        public int? MachineID
        {
            get { return _machineid; }
            set { _machineid = value; }
        }
        
        public int? TargetBatchNum
        {
            get { return _targetbatchnum; }
            set { _targetbatchnum = value; }
        }
        
        public int? FinishBatchNum
        {
            get { return _finishbatchnum; }
            set { _finishbatchnum = value; }
        }
        
        public decimal? FinishWeight
        {
            get { return _finishweight; }
            set { _finishweight = value; }
        }
        
        public DateTime? StartTime
        {
            get { return _starttime; }
            set { _starttime = value; }
        }
        
        public DateTime? FinishTime
        {
            get { return _finishtime; }
            set { _finishtime = value; }
        }

        public int? OrderState
        {
            get { return _orderstate; }
            set { _orderstate = value; }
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
        
        public long SortID
        {
            get { return _sortid; }
            set { _sortid = value; }
        }
        
        /// <summary>
        /// Non-nullable auto-property, so it reads 0 until set, unlike the nullable FinishWeight.
        /// </summary>
        public decimal RejectsWeight { get; set; }
        
        public string LotNo
        {
            get { return _lotno; }
            set { _lotno = value; }
        }
        #endregion
		
	}
}
