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
        private const string WorkOrderColumns = "BU_Code, WorkOrderNo, FormDate, FormDate2, LineID, ProductNo, FormulaGUID, OrderBatchNum, OrderWeight, MachineID, " +
            "TargetBatchNum, FinishBatchNum, FinishWeight, StartTime, FinishTime, OrderState, CreateTime, UpdateTime, SortID, RejectsWeight, LotNo";

        public D_WorkOrder()
        {
        }

        public D_WorkOrder(string connectionString)
            : base(connectionString)
        {
        }

        public void AddWorkOrder(WorkOrderModel wom)
        {
            Execute("INSERT INTO WorkOrder (" + WorkOrderColumns + ") VALUES (@BU_Code, @WorkOrderNo, @FormDate, @FormDate2, @LineID, @ProductNo, @FormulaGUID, " +
                "@OrderBatchNum, @OrderWeight, @MachineID, @TargetBatchNum, @FinishBatchNum, @FinishWeight, @StartTime, @FinishTime, @OrderState, @CreateTime, " +
                "@UpdateTime, @SortID, @RejectsWeight, @LotNo)",
                P("@BU_Code", wom.BU_Code), P("@WorkOrderNo", wom.WorkOrderNo), P("@FormDate", wom.FormDate), P("@FormDate2", wom.FormDate2), P("@LineID", wom.LineID),
                P("@ProductNo", wom.ProductNo), P("@FormulaGUID", wom.FormulaGUID), P("@OrderBatchNum", wom.OrderBatchNum), P("@OrderWeight", wom.OrderWeight),
                P("@MachineID", wom.MachineID), P("@TargetBatchNum", wom.TargetBatchNum), P("@FinishBatchNum", wom.FinishBatchNum), P("@FinishWeight", wom.FinishWeight),
                P("@StartTime", wom.StartTime), P("@FinishTime", wom.FinishTime), P("@OrderState", wom.OrderState), P("@CreateTime", wom.CreateTime),
                P("@UpdateTime", wom.UpdateTime), P("@SortID", wom.SortID), P("@RejectsWeight", wom.RejectsWeight), P("@LotNo", wom.LotNo));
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
