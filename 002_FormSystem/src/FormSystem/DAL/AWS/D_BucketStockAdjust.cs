using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_BucketStockAdjust : DalBase
    {
        public D_BucketStockAdjust()
        {
        }

        public D_BucketStockAdjust(string connectionString)
            : base(connectionString)
        {
        }

        public DataTable GetBucketStock()
        {
            throw new NotImplementedException();
        }

        public void SaveBucketStockAdjustment(List<BucketStockAdjustmentModel> lt)
        {
            throw new NotImplementedException();
        }
    }
}
