using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_TanksConfig : DalBase
    {
        public D_TanksConfig()
        {
        }

        public D_TanksConfig(string connectionString)
            : base(connectionString)
        {
        }

        public void AddBucketNo(BucketsModel bm)
        {
            throw new NotImplementedException();
        }

        public bool BucketNoCanBeDelete(string sid)
        {
            throw new NotImplementedException();
        }

        public void DeleteBucketNo(string sid)
        {
            throw new NotImplementedException();
        }

        public DataTable GetChannels()
        {
            throw new NotImplementedException();
        }

        public DataTable GetChannelsTanks()
        {
            throw new NotImplementedException();
        }

        public DataSet GetMachineChannels(int MachineID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetTanks()
        {
            throw new NotImplementedException();
        }

        public DataTable GetTanksAndQty()
        {
            throw new NotImplementedException();
        }

        public DataTable GetTanksForChannels()
        {
            throw new NotImplementedException();
        }

        public bool IsBucketGroupExist(string s_id, string sBucketGroup, string s_PartNo)
        {
            throw new NotImplementedException();
        }

        public bool IsBucketNoExist(BucketsModel bm)
        {
            throw new NotImplementedException();
        }

        public void SaveChannels(DataTable dt, DataGridView dgv)
        {
            throw new NotImplementedException();
        }
    }
}
