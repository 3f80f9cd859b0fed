/*
 * Records one attribute value captured for a work order batch, grouped by process type, process
 * serial number and attribute group. It carries both the time the attribute was taken and the time
 * the record was created.
 */
using System;

namespace FormSystem.Model.AWS
{
    public class ProcessTypeRecordModel
    {
        private long _id;
        private string _workorderno;
        /// <summary>
        /// Batch, ProcessType and ProcessSN are non-nullable ints, so an unset one reads 0 rather
        /// than null, and cannot be told apart from an explicit zero.
        /// </summary>
        private int _batch;
        private int _processtype;
        private int _processsn;
        private string _attributeid;
        private string _attributegroup;
        private string _attributename;
        /// <summary>
        /// The value is a string whatever the attribute's type, so numeric values must be parsed by
        /// whoever reads them.
        /// </summary>
        private string _attributevalue;
        /// <summary>
        /// Both timestamps call DateTime.Now at construction in field order, so they hold local
        /// time and may differ by a few ticks. Set AttributeTime explicitly when the reading's own
        /// time matters.
        /// </summary>
        private DateTime _attributetime = DateTime.Now;
        private DateTime _createtime = DateTime.Now;
        
        #region [ Properties ]
        
        public long ID
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public string WorkOrderNo
        {
            get { return _workorderno; }
            set { _workorderno = value; }
        }
        
        public int Batch
        {
            get { return _batch; }
            set { _batch = value; }
        }
        
        public int ProcessType
        {
            get { return _processtype; }
            set { _processtype = value; }
        }
        
        public int ProcessSN
        {
            get { return _processsn; }
            set { _processsn = value; }
        }

        public string AttributeGroup
        {
            get { return _attributegroup; }
            set { _attributegroup = value; }
        }
        
        public string AttributeID
        {
            get { return _attributeid; }
            set { _attributeid = value; }
        }
        
        public string AttributeName
        {
            get { return _attributename; }
            set { _attributename = value; }
        }
        
        public string AttributeValue
        {
            get { return _attributevalue; }
            set { _attributevalue = value; }
        }
        
        public DateTime AttributeTime
        {
            get { return _attributetime; }
            set { _attributetime = value; }
        }
        
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
        #endregion
    }
}
