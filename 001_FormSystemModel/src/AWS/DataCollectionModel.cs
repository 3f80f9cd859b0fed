/*
 * Carries one collected attribute reading for a work order, line, batch and machine type. The
 * attribute is stored as name/value strings, alongside a CreateTime and a DischargeTemp decimal.
 * Setters store values unchanged, and no field is derived from another.
 */
using System;

namespace FormSystem.Model.AWS
{
    public class DataCollectionModel
    {
        private long _id;
        private string _workorderno;
        private int _batch;
        /// <summary>
        /// Starts as an empty string instead of null, so reading ProcessType before it is set
        /// returns "" rather than null. ProcessType is a string here, while
        /// ProcessDataCollectionModel.ProcessType is an int.
        /// </summary>
        private string _ProcessType = "";
        private int _lineID;
        private int _MachineType;
        private string _attributeid;
        private string _attributename;
        private string _attributevalue;
        /// <summary>
        /// Stamped with the local time when the object is built, unlike the other fields, which
        /// start at their type defaults.
        /// </summary>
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
        
        public int LineID
        {
            get { return _lineID; }
            set { _lineID = value; }
        }
        
        public int Batch
        {
            get { return _batch; }
            set { _batch = value; }
        }
        
        public string ProcessType
        {
            get { return _ProcessType; }
            set { _ProcessType = value; }
        }
        
        public int MachineType
        {
            get { return _MachineType; }
            set { _MachineType = value; }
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

        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }

        /// <summary>
        /// Auto-property with no initializer, so it reads 0 when never set.
        /// </summary>
        public decimal DischargeTemp { get; set; }
        #endregion
		
	}
}
