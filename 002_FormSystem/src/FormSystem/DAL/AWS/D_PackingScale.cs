using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_PackingScale : DalBase
    {
        public D_PackingScale()
        {
        }

        public D_PackingScale(string connectionString)
            : base(connectionString)
        {
        }

        public DataTable AddPackingList(string WorkOrderNo, decimal PackingWeight)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMixerWorkOrderSchedule()
        {
            throw new NotImplementedException();
        }

        public DataTable GetPackingWorkOrder1(string WorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetPackingWorkOrder2(string WorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetPackingWorkOrder3()
        {
            throw new NotImplementedException();
        }

        public bool IsWorkOrderCompleted(string WorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public void UpdateWorkingStateForMES(string WorkOrderNo, string ProductNo, string Batches, string Plan, string Achieve)
        {
            throw new NotImplementedException();
        }

        public void UpdateWorkOrderInfoForMES(string MaterialNo, string Weight, string Batch, string MachineType)
        {
            throw new NotImplementedException();
        }

        public void UploadPackingList()
        {
            throw new NotImplementedException();
        }
    }
}
