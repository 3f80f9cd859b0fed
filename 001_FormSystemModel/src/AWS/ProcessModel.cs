/*
 * Describes a process by code and number, with a validity flag, an edit time and its list of step
 * entries.
 */
using System;
using System.Collections.Generic;

namespace FormSystem.Model.AWS
{
    public class ProcessModel
    {
        private int _id;

        private string _proccode;

        private int? _procnum;

        /// <summary>
        /// A new process is valid by default and stamped with the local construction time.
        /// </summary>
        private bool _isvalid = true;

        private DateTime? _edittime = DateTime.Now;

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public string ProcCode
        {
            get { return _proccode; }
            set { _proccode = value; }
        }

        public int? ProcNum
        {
            get { return _procnum; }
            set { _procnum = value; }
        }

        public bool IsValid
        {
            get { return _isvalid; }
            set { _isvalid = value; }
        }

        public DateTime? EditTime
        {
            get { return _edittime; }
            set { _edittime = value; }
        }

        /// <summary>
        /// Has no initializer, so it is null rather than empty until assigned; iterate over it only
        /// after a null check.
        /// </summary>
        public List<ProcessEntryModel> ltProcessEntry { get; set; }
    }
}
