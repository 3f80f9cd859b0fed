/*
 * Holds one bucket's settings as plain get/set properties, with no validation or logic of its own.
 * Both timestamps start at the moment the object is constructed, so a freshly built instance
 * already carries a local time rather than null.
 */
using System;

namespace FormSystem.Model.AWS
{
    public class BucketsModel
    {
        /// <summary>
        /// DateTime.Now is evaluated once per instance at construction, and the time does not
        /// advance later. Whatever a loader or caller assigns through EditTime replaces it,
        /// including null.
        /// </summary>
        private DateTime? _edittime = DateTime.Now;
        /// <summary>
        /// Initialized separately from _edittime, so the two defaults can differ by a few ticks.
        /// </summary>
        private DateTime? _materialedittime = DateTime.Now;
        
        #region [ Properties ]
        
        private int _id ;

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        private int _areano;

        /// <summary>
        /// 区域号
        /// </summary>
        public int AreaNo
        {
            get { return _areano; }
            set { _areano = value; }
        }
        
        private string _bucketgroup;

        /// <summary>
        /// 料斗分组号
        /// </summary>
        public string BucketGroup
        {
            get { return _bucketgroup; }
            set { _bucketgroup = value; }
        }
        
        private string _bucketno;

        /// <summary>
        /// 料斗号
        /// </summary>
        public string BucketNo
        {
            get { return _bucketno; }
            set { _bucketno = value; }
        }
        
        /// <summary>
        /// Held as an int while BucketNo is a string, and nothing here keeps the two consistent, so
        /// code matching them has to convert one to the other.
        /// </summary>
        private int _plcbucketno;

        /// <summary>
        /// PLC中对应料斗ID
        /// </summary>
        public int PlcBucketNo
        {
            get { return _plcbucketno; }
            set { _plcbucketno = value; }
        }

        /// <summary>
        /// No initializer, so ChannelNum reads 0 until assigned.
        /// </summary>
        private int _ChannelNum;

        public int ChannelNum
        {
            get { return _ChannelNum; }
            set { _ChannelNum = value; }
        }
        
        private string _materialno;

        /// <summary>
        /// 料斗物料
        /// </summary>
        public string MaterialNo
        {
            get { return _materialno; }
            set { _materialno = value; }
        }
        
        public DateTime? EditTime
        {
            get { return _edittime; }
            set { _edittime = value; }
        }
        
        public DateTime? MaterialEditTime
        {
            get { return _materialedittime; }
            set { _materialedittime = value; }
        }
        #endregion
		
	}
}
