using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_MaterialAndTanks : DalBase
    {
        public D_MaterialAndTanks()
        {
        }

        public D_MaterialAndTanks(string connectionString)
            : base(connectionString)
        {
        }

        public void AddParts(PartsModel pm)
        {
            throw new NotImplementedException();
        }

        public bool CanBeDelete(string PartNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetBuckets()
        {
            throw new NotImplementedException();
        }

        public DataTable GetMachines()
        {
            throw new NotImplementedException();
        }

        public DataSet GetMaterialQty(BucketsModel bucketModel)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMaterials(List<string> listPartClass)
        {
            throw new NotImplementedException();
        }

        public DataSet GetMaterialStock()
        {
            throw new NotImplementedException();
        }

        public bool isPartNoExisting(PartsModel pm)
        {
            throw new NotImplementedException();
        }

        public void SaveParts(DataTable dt, DataGridView dgv)
        {
            throw new NotImplementedException();
        }

        public void UpdateBucketGroup(string sID, string sBucketGroup)
        {
            throw new NotImplementedException();
        }

        public void UpdateTanksMaterial(string TankID, string MaterialNo)
        {
            throw new NotImplementedException();
        }
    }
}
