/*
 * Provides business-layer calls for the packing scale: creating packing tasks, reading work orders
 * by state, checking completion, uploading tasks, and reporting batches and weights. The class has
 * no field and no constructor. Every method creates a new D_PackingScale for that one call, so
 * calls share nothing and no connection string can be supplied. Exceptions are rethrown unchanged
 * with their original stack traces.
 */
using FormSystem.DAL.AWS;
using System.Data;

namespace FormSystem.BLL.AWS
{
    public class B_PackingScale
    {
        //添加包装任务
        public DataTable AddPackingList(string WorkOrderNo, decimal PackingWeight)
        {
            try
            {
                // A new data-access object serves this call only, and its table is returned as is.
                return new D_PackingScale().AddPackingList(WorkOrderNo, PackingWeight);
            }
            catch
            {
                throw;
            }
        }

        //查询包装作业信息(待称重工单)
        public DataTable GetPackingWorkOrder1(string WorkOrderNo)
        {
            try
            {
                return new D_PackingScale().GetPackingWorkOrder1(WorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        //查询包装作业信息(已完成工单)
        public DataTable GetPackingWorkOrder2(string WorkOrderNo)
        {
            try
            {
                return new D_PackingScale().GetPackingWorkOrder2(WorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        //查询包装作业信息(已分配电子秤工单)
        public DataTable GetPackingWorkOrder3()
        {
            try
            {
                return new D_PackingScale().GetPackingWorkOrder3();
            }
            catch
            {
                throw;
            }
        }

        //查询包装作业信息(混炼机工单计划完成信息)
        public DataTable GetMixerWorkOrderSchedule()
        {
            try
            {
                return new D_PackingScale().GetMixerWorkOrderSchedule();
            }
            catch
            {
                throw;
            }
        }

        //判断是否可以生成包装任务
        public bool IsWorkOrderCompleted(string WorkOrderNo)
        {
            try
            {
                // Answers whether a packing task may be created for the order. AddPackingList does
                // not call it, so any such check is left to the caller.
                return new D_PackingScale().IsWorkOrderCompleted(WorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        //包装任务上传
        public void UploadPackingList()
        {
            try
            {
                new D_PackingScale().UploadPackingList();
            }
            catch
            {
                throw;
            }
        }

        //报告包装工序最终生产批次及实际产量
        public void UpdateWorkingStateForMES(string WorkOrderNo, string ProductNo, string Batches, string Plan, string Achieve)
        {
            try
            {
                // Batches, Plan and Achieve arrive as strings and are passed on without parsing,
                // so no numeric check happens in this layer.
                new D_PackingScale().UpdateWorkingStateForMES(WorkOrderNo, ProductNo, Batches, Plan, Achieve);
            }
            catch
            {
                throw;
            }
        }

        //报告电子秤重量
        public void UpdateWorkOrderInfoForMES(string MaterialNo, string Weight, string Batch, string MachineType)
        {
            try
            {
                // Weight and Batch are also passed on as strings without parsing.
                new D_PackingScale().UpdateWorkOrderInfoForMES(MaterialNo, Weight, Batch, MachineType);
            }
            catch
            {
                throw;
            }

        }
    }
}
