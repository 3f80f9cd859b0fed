using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_MultiTankChoice : DalBase
    {
        public D_MultiTankChoice()
        {
        }

        public D_MultiTankChoice(string connectionString)
            : base(connectionString)
        {
        }

        public DataTable GetMultiTanks(string MaterialNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMultiTanksList()
        {
            throw new NotImplementedException();
        }

        public void SaveMultiTankChoice(string MaterialNo, List<string> lt)
        {
            throw new NotImplementedException();
        }

        public void UpdateMultiTanks(int id, int ChannelType, string MaterialNo)
        {
            throw new NotImplementedException();
        }
    }
}
