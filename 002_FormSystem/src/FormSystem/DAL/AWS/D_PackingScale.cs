using System.Data;

namespace FormSystem.DAL.AWS
{
    public class D_PackingScale : DalBase
    {
        private const string TaskSql = "SELECT p.id, p.WorkOrderNo, w.ProductNo, w.FinishBatchNum, w.FinishWeight, p.PackingWeight, p.Uploaded, p.CreateTime, p.UploadTime " +
            "FROM PackingList p JOIN WorkOrder w ON w.WorkOrderNo = p.WorkOrderNo";

        public D_PackingScale()
        {
        }

        public D_PackingScale(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// A packing task of the order's weight; returns it.
        /// </summary>
        public DataTable AddPackingList(string WorkOrderNo, decimal PackingWeight)
        {
            return Query("INSERT INTO PackingList (WorkOrderNo, PackingWeight, CreateTime) VALUES (@WorkOrderNo, @PackingWeight, NOW()); " +
                TaskSql + " WHERE p.id = LAST_INSERT_ID()", P("@WorkOrderNo", WorkOrderNo), P("@PackingWeight", PackingWeight));
        }

        /// <summary>
        /// The completed orders (of that number; every one when empty) waiting to be packed: no
        /// packing task yet.
        /// </summary>
        public DataTable GetPackingWorkOrder1(string WorkOrderNo)
        {
            return Query(D_WorkOrder.OrderSql + " WHERE w.OrderState = @Ended AND (@WorkOrderNo = '' OR w.WorkOrderNo = @WorkOrderNo) " +
                "AND NOT EXISTS (SELECT 1 FROM PackingList p WHERE p.WorkOrderNo = w.WorkOrderNo) ORDER BY w.FinishTime, w.id",
                P("@Ended", D_WorkOrder.Ended), P("@WorkOrderNo", WorkOrderNo ?? ""));
        }

        /// <summary>
        /// The packed orders' tasks (of that order; every one when empty).
        /// </summary>
        public DataTable GetPackingWorkOrder2(string WorkOrderNo)
        {
            return Query(TaskSql + " WHERE @WorkOrderNo = '' OR p.WorkOrderNo = @WorkOrderNo ORDER BY p.id", P("@WorkOrderNo", WorkOrderNo ?? ""));
        }

        /// <summary>
        /// The tasks at the electronic scale: not sent to the MES yet.
        /// </summary>
        public DataTable GetPackingWorkOrder3()
        {
            return Query(TaskSql + " WHERE p.Uploaded = 0 ORDER BY p.id");
        }

        /// <summary>
        /// Each mixer order's plan and what is finished, in queue order.
        /// </summary>
        public DataTable GetMixerWorkOrderSchedule()
        {
            return Query("SELECT w.WorkOrderNo, w.MachineID, w.ProductNo, f.FormulaCode, w.TargetBatchNum, IFNULL(w.FinishBatchNum, 0) AS FinishBatchNum, " +
                "w.FinishWeight, w.OrderState FROM WorkOrder w LEFT JOIN Formula f ON f.GUID = w.FormulaGUID ORDER BY w.SortID, w.id");
        }

        /// <summary>
        /// True once the order has ended.
        /// </summary>
        public bool IsWorkOrderCompleted(string WorkOrderNo)
        {
            return Exists("SELECT 1 FROM WorkOrder WHERE WorkOrderNo = @WorkOrderNo AND OrderState = @Ended", P("@WorkOrderNo", WorkOrderNo), P("@Ended", D_WorkOrder.Ended));
        }

        private D_PackingScale Mes()
        {
            return new D_PackingScale(ConnectionStringOf(D_WeighingRecord.MesConnectionName));
        }

        /// <summary>
        /// Sends the tasks not sent yet to the MES, once: each is then marked sent.
        /// </summary>
        public void UploadPackingList()
        {
            DataTable tasks = GetPackingWorkOrder3();
            D_PackingScale mes = Mes();
            foreach (DataRow task in tasks.Rows)
            {
                mes.Execute("INSERT INTO MES_PackingList (PackingID, WorkOrderNo, PackingWeight, ReportTime) VALUES (@id, @WorkOrderNo, @PackingWeight, NOW())",
                    P("@id", task["id"]), P("@WorkOrderNo", task["WorkOrderNo"]), P("@PackingWeight", task["PackingWeight"]));
                Execute("UPDATE PackingList SET Uploaded = 1, UploadTime = NOW() WHERE id = @id", P("@id", task["id"]));
            }
        }

        /// <summary>
        /// Reports the packing's final batches and output of the order to the MES.
        /// </summary>
        public void UpdateWorkingStateForMES(string WorkOrderNo, string ProductNo, string Batches, string Plan, string Achieve)
        {
            Mes().Execute("INSERT INTO MES_WorkingState (WorkOrderNo, ProductNo, Batches, Plan, Achieve, ReportTime) VALUES (@WorkOrderNo, @ProductNo, @Batches, @Plan, " +
                "@Achieve, NOW()) ON DUPLICATE KEY UPDATE ProductNo = @ProductNo, Batches = @Batches, Plan = @Plan, Achieve = @Achieve, ReportTime = NOW()",
                P("@WorkOrderNo", WorkOrderNo), P("@ProductNo", ProductNo), P("@Batches", Batches), P("@Plan", Plan), P("@Achieve", Achieve));
        }

        /// <summary>
        /// Reports an electronic scale's weight to the MES.
        /// </summary>
        public void UpdateWorkOrderInfoForMES(string MaterialNo, string Weight, string Batch, string MachineType)
        {
            Mes().Execute("INSERT INTO MES_WeightInfo (MaterialNo, Weight, Batch, MachineType, ReportTime) VALUES (@MaterialNo, @Weight, @Batch, @MachineType, NOW())",
                P("@MaterialNo", MaterialNo), P("@Weight", Weight), P("@Batch", Batch), P("@MachineType", MachineType));
        }
    }
}
