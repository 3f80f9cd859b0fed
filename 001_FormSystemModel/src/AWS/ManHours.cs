/*
 * Records a time span for a machine, work order, batch and group, with begin and end times, a
 * minute count and an AddSeconds value.
 */
using System;

namespace FormSystem.Model.AWS
{
    public class ManHours
    {
        private long _id;
        private string _corp;
        /// <summary>
        /// MachineID and Batch are nullable, so a record can exist without them, while the id is a
        /// non-nullable long.
        /// </summary>
        private int? _machineid;
        private string _workorderno;
        private int? _batch;
        private string _groupid;
        private DateTime? _begintime;
        private DateTime? _endtime;
        /// <summary>
        /// Minutes is stored independently, and nothing in this class derives it from BeginTime and
        /// EndTime. For example, times 08:00 and 08:45 leave Minutes null unless a caller sets it
        /// to 45.
        /// </summary>
        private int? _minutes;
        /// <summary>
        /// Defaults to 30 for every new instance and is non-nullable, so it always holds a number,
        /// which is 30 unless overwritten.
        /// </summary>
        private int _AddSeconds = 30;
        
        #region [ Properties ]
        
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public string Corp
        {
            get { return _corp; }
            set { _corp = value; }
        }
        
        public int? MachineID
        {
            get { return _machineid; }
            set { _machineid = value; }
        }
        
        public string WorkOrderNo
        {
            get { return _workorderno; }
            set { _workorderno = value; }
        }
        
        public int? Batch
        {
            get { return _batch; }
            set { _batch = value; }
        }
        
        public string GroupID
        {
            get { return _groupid; }
            set { _groupid = value; }
        }
        
        public DateTime? BeginTime
        {
            get { return _begintime; }
            set { _begintime = value; }
        }
        
        public DateTime? EndTime
        {
            get { return _endtime; }
            set { _endtime = value; }
        }
        
        public int? Minutes
        {
            get { return _minutes; }
            set { _minutes = value; }
        }

        /// <summary>
        /// 时间容差（单位：秒）
        /// </summary>
        public int AddSeconds
        {
            get { return _AddSeconds; }
            set { _AddSeconds = value; }
        }
        #endregion
		
	}
}
