/*
 * Exposes packing-scale operations: creating a packing list for a work order, reading work-order
 * views and the mixer schedule, checking completion, uploading packing data, and sending working
 * state and order info for MES. Unlike the sibling classes, it keeps no field and has no config
 * constructor. Every method builds a fresh D_PackingScale with its parameterless constructor, so
 * nothing is shared between calls and each call gets the same default connection. Each catch
 * rethrows with a bare throw, leaving exceptions and stack traces as the data layer raised them.
 */
using AutoScale.DAL.AWS;
using System.Data;

namespace AutoScale.BLL.AWS
{
    public class B_PackingScale
    {
        public B_PackingScale()
        {
        }

        /// <summary>
        /// 创建包装单信息
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <param name="PackingWeight">包装重量，传0表示不限制</param>
        public DataTable AddPackingList(string WorkOrderNo, decimal PackingWeight)
        {
            try
            {
                // A new data object per call, so no connection or state carries over from an
                // earlier call. PackingWeight goes through unchanged, including 0.
                D_PackingScale d_PackingScale = new D_PackingScale();
                return d_PackingScale.AddPackingList(WorkOrderNo, PackingWeight);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取工单信息1
        /// </summary>
        /// <param name="WorkOrderNo">工单号为空时，返回整个视图</param>
        /// <returns></returns>
        public DataTable GetPackingWorkOrder1(string WorkOrderNo)
        {
            try
            {
                D_PackingScale d_PackingScale = new D_PackingScale();
                // An empty WorkOrderNo is forwarded as-is. A null value is not converted to empty
                // here.
                return d_PackingScale.GetPackingWorkOrder1(WorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取工单信息2
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <returns></returns>
        public DataTable GetPackingWorkOrder2(string WorkOrderNo)
        {
            try
            {
                D_PackingScale d_PackingScale = new D_PackingScale();
                return d_PackingScale.GetPackingWorkOrder2(WorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        ///提供卡片显示
        /// </summary>
        /// <returns></returns>
        public DataTable GetPackingWorkOrder3()
        {
            try
            {
                D_PackingScale d_PackingScale = new D_PackingScale();
                // Takes no filter, so the rows returned are whatever the data layer's card query
                // selects.
                return d_PackingScale.GetPackingWorkOrder3();
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetMixerWorkOrderSchedule()
        {
            try
            {
                D_PackingScale d_PackingScale = new D_PackingScale();
                return d_PackingScale.GetMixerWorkOrderSchedule();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 检测工单是否完成
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <returns>工单是否完成</returns>
        public bool IsWorkOrderCompleted(string WorkOrderNo)
        {
            try
            {
                D_PackingScale d_PackingScale = new D_PackingScale();
                // The completion test itself is done in D_PackingScale. This method only relays
                // its bool.
                return d_PackingScale.IsWorkOrderCompleted(WorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 上报包装信息
        /// </summary>
        /// <returns></returns>
        public void UploadPackingList()
        {
            try
            {
                D_PackingScale d_PackingScale = new D_PackingScale();
                // Returns nothing, so a failed upload shows only as an exception.
                d_PackingScale.UploadPackingList();
            }
            catch
            {
                throw;
            }
        }

        public void UpdateWorkingStateForMES(string WorkOrderNo, string ProductNo, string Batches, string Plan, string Achieve)
        {
            try
            {
                // All five values, including Plan and Achieve, arrive as text, and no numeric
                // conversion happens here.
                new D_PackingScale().UpdateWorkingStateForMES(WorkOrderNo, ProductNo, Batches, Plan, Achieve);
            }
            catch
            {
                throw;
            }
        }
        public void UpdateWorkOrderInfoForMES(string MaterialNo, string Weight, string Batch, string MachineType)
        {
            try
            {
                // Weight and Batch are also strings, forwarded exactly as the caller formatted
                // them.
                new D_PackingScale().UpdateWorkOrderInfoForMES(MaterialNo, Weight, Batch, MachineType);
            }
            catch
            {
                throw;
            }
        }
    }
}
