using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_WorkOrder : DalBase
    {
        public D_WorkOrder()
        {
        }

        public D_WorkOrder(string connectionString)
            : base(connectionString)
        {
        }

        public void AddWorkOrder(WorkOrderModel wom)
        {
            throw new NotImplementedException();
        }

        public bool CanBeDeleteWorkOrder(string ID)
        {
            throw new NotImplementedException();
        }

        public bool CanBeEndWorkOrder(string strWorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public int CanBeModifyTargetBatchNum(WorkOrderModel wom)
        {
            throw new NotImplementedException();
        }

        public bool CheckBucketMaterial(WorkOrderModel wom)
        {
            throw new NotImplementedException();
        }

        public void DeleteWorkOrder(string ID)
        {
            throw new NotImplementedException();
        }

        public void EndWorkOrder(string strWorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFormulaEntry(string FGUID)
        {
            throw new NotImplementedException();
        }

        public DataSet GetUpdateFormulaDetail(string strWorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataSet GetUpdateWorkOrder(string strWorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataSet GetUpdateWorkOrderEach(string strWorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWorkOrder(string ProductNo, DateTime? DateF, DateTime? dateT, List<string> ltState, bool isDefault)
        {
            throw new NotImplementedException();
        }

        public DataSet GetWorkOrder(string[] LineNo)
        {
            throw new NotImplementedException();
        }

        public DataSet GetWorkOrderDetail(string[] LineNo)
        {
            throw new NotImplementedException();
        }

        public DataSet GetWorkOrderEach(string[] LineNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWorkOrderFormula(string WorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public string GetWorkOrderNo()
        {
            throw new NotImplementedException();
        }

        public int ImportWorkOrder(DataTable dt)
        {
            throw new NotImplementedException();
        }

        public bool isTargetBatchNumOK(WorkOrderModel wom)
        {
            throw new NotImplementedException();
        }

        public void UpdateFinishBatchNum(WorkOrderModel wom)
        {
            throw new NotImplementedException();
        }

        public void UpdateWorkOrder(WorkOrderModel wom)
        {
            throw new NotImplementedException();
        }

        public bool UpdateWorkOrderFinishBatch(WorkOrderModel workOrderModel)
        {
            throw new NotImplementedException();
        }

        public bool UpdateWorkOrderResetState(WorkOrderModel workOrderModel)
        {
            throw new NotImplementedException();
        }

        public void UpdateWorkOrderSort(int id1, int id2, int SortID1, int SortID2)
        {
            throw new NotImplementedException();
        }

        public bool UpdateWorkOrderState(WorkOrderModel workOrderModel)
        {
            throw new NotImplementedException();
        }
    }
}
