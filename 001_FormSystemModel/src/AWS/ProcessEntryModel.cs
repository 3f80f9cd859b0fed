/*
 * Holds one step of a process as a set of nullable integer settings: action, mixing time and
 * temperature, rotate speed, pressure, platform, closing condition, turning count, and rising and
 * falling times. Only id is non-nullable. Every other field reads null until assigned, so a
 * missing setting stays distinguishable from a zero.
 */
using System;

namespace FormSystem.Model.AWS
{
    public class ProcessEntryModel
    {
        private int _id;

        /// <summary>
        /// ProcID and ProcNo are plain numbers, and nothing in this class links them to a
        /// ProcessModel. A ProcessModel holds its entries directly in its ltProcessEntry list.
        /// </summary>
        private int? _procid;

        private int? _procno;

        private int? _actionid;

        private int? _mixingtime;

        private int? _mixingtemp;

        private int? _rotatespeed;

        private int? _pressure;

        private int? _platformid;

        /// <summary>
        /// Stored as a raw number with no enum or lookup in this class, so its meaning is set
        /// entirely by the code that reads it.
        /// </summary>
        private int? _closingconditionid;

        private int? _turningtimes;

        private int? _risingtime;

        /// <summary>
        /// Rising and falling times are independent values, and nothing checks them against
        /// MixingTime or against each other.
        /// </summary>
        private int? _fallingtime;
        
        #region [ Properties ]
        
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public int? ProcID
        {
            get { return _procid; }
            set { _procid = value; }
        }
        
        public int? ProcNo
        {
            get { return _procno; }
            set { _procno = value; }
        }
        
        public int? ActionID
        {
            get { return _actionid; }
            set { _actionid = value; }
        }
        
        public int? MixingTime
        {
            get { return _mixingtime; }
            set { _mixingtime = value; }
        }
        
        public int? MixingTemp
        {
            get { return _mixingtemp; }
            set { _mixingtemp = value; }
        }
        
        public int? RotateSpeed
        {
            get { return _rotatespeed; }
            set { _rotatespeed = value; }
        }
        
        public int? Pressure
        {
            get { return _pressure; }
            set { _pressure = value; }
        }
        
        public int? PlatformID
        {
            get { return _platformid; }
            set { _platformid = value; }
        }
        
        public int? ClosingConditionID
        {
            get { return _closingconditionid; }
            set { _closingconditionid = value; }
        }
        
        public int? TurningTimes
        {
            get { return _turningtimes; }
            set { _turningtimes = value; }
        }
        
        public int? RisingTime
        {
            get { return _risingtime; }
            set { _risingtime = value; }
        }
        
        public int? FallingTime
        {
            get { return _fallingtime; }
            set { _fallingtime = value; }
        }
        #endregion
    }
}    
