/*
 * Supplies the data-collection report: work orders, their batches, formula number and name, curve
 * values, constant-temperature times and per-blender curves. Each is read from a
 * D_Rpt_DataCollection created with the default or given connection string. Every method forwards
 * its arguments unchanged and rethrows any exception, so all query logic, including filtering by
 * work order and batch, lives in the data layer.
 */
using System.Data; 
using Common;
using FormSystem.DAL.Forms;

namespace FormSystem.BLL.Forms
{
    public class B_Rpt_DataCollection
    {
        private D_Rpt_DataCollection d_Rpt_DataCollection;

        public B_Rpt_DataCollection()
        {
            d_Rpt_DataCollection = new D_Rpt_DataCollection(); 
        }

        public B_Rpt_DataCollection(string connectionString)
        {
            d_Rpt_DataCollection = new D_Rpt_DataCollection(connectionString); 

        }
       
        //WorkOrder
        public DataTable GetWorkOrder()
        {
            try
            {
                return d_Rpt_DataCollection.GetWorkOrder();
            }
            catch
            {
                throw;
            }
        }
                 
        /// <summary>
        /// Batches and formula details are requested by work order number alone, while
        /// GetCurveValues and the temperature queries take a batch as well.
        /// </summary>
        public DataTable GetBatch(string sWorkOrderNo)
        {
            try
            {
                return d_Rpt_DataCollection.GetBatch(sWorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetFormulaNoAndName(string sWorkOrderNo)
        {
            try
            {
                return d_Rpt_DataCollection.GetFormulaNoAndName(sWorkOrderNo);
            }
            catch
            {
                throw;
            }
        }
      
        /// <summary>
        /// isuserMysql defaults to false and is forwarded as is; D_Rpt_DataCollection decides what
        /// it changes.
        /// </summary>
        public DataTable GetCurveValues(string sAttributeID, string WorkOrderNo, string Batch,bool isuserMysql=false)
        {
            try
            {
                return d_Rpt_DataCollection.GetCurveValues(sAttributeID, WorkOrderNo, Batch, isuserMysql);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The measured and the setting constant-temperature times come from two separate calls
        /// that take the same work order and batch.
        /// </summary>
        public DataTable GetConstantTemperatureTime(string WorkOrderNo, string Batch)
        {
            try
            {
                return d_Rpt_DataCollection.GetConstantTemperatureTime(WorkOrderNo, Batch);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetConstantTemperatureSettingTime(string WorkOrderNo, string Batch)
        {
            try
            {
                return d_Rpt_DataCollection.GetConstantTemperatureSettingTime(WorkOrderNo, Batch);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Takes two work order numbers and forwards both in one call, keeping their order.
        /// </summary>
        public DataTable GetFormulaNoByWorkOrderNo(string WorkOrderNo1, string WorkOrderNo2)
        {
            try
            {
                return d_Rpt_DataCollection.GetFormulaNoByWorkOrderNo(WorkOrderNo1, WorkOrderNo2);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 获取指定搅拌机，指定配方，物理曲线值
        /// </summary>
        /// <param name="sAttributeID"></param>
        /// <param name="WorkOrderNo"></param>
        /// <param name="Batch"></param>
        /// <param name="BlenderNo"></param>
        /// <param name="MachineType"></param>
        /// <param name="IsByBatch"></param>
        /// <returns></returns>
        public DataTable GetBlenderCurveValues(string sAttributeID, string WorkOrderNo, string Batch, int BlenderNo, int MachineType, bool IsByBatch = true)
        {
            // IsByBatch defaults to true. BlenderNo and MachineType are forwarded as integers with
            // no range checks at this layer.
            try
            {
                return d_Rpt_DataCollection.GetBlenderCurveValues(sAttributeID, WorkOrderNo, Batch, BlenderNo, MachineType, IsByBatch);
            }
            catch
            {
                throw;
            }
        }
    }
}
