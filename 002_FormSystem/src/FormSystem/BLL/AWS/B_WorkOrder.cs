/*
 * Gives the business layer access to work orders. It queries orders by product, date and state,
 * reads formulas and formula entries, and adds, updates, deletes, reorders and ends orders. It
 * also updates states and batch counts, imports orders from a DataTable and gets a work-order
 * number. Each instance owns one D_WorkOrder, built in its constructor with or without a
 * connection string, and every method forwards to the same-named method on it. The checks
 * CanBeDeleteWorkOrder, CanBeModifyTargetBatchNum, isTargetBatchNumOK and CanBeEndWorkOrder are
 * separate calls, and no method here runs them before the matching change. The DataSet queries and
 * the three state updates rethrow with throw e; the rest use a bare throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FormSystem.DAL.AWS;
using FormSystem.Model;

namespace FormSystem.BLL.AWS
{
    public class B_WorkOrder
    {
        /// <summary>
        /// Shared by every call on this instance and assigned only in the constructors.
        /// </summary>
        private D_WorkOrder d_WorkOrder;

        public B_WorkOrder()
        {
            d_WorkOrder = new D_WorkOrder();
        }
        public B_WorkOrder(string connectionString)
        {
            d_WorkOrder = new D_WorkOrder(connectionString);
        }

        /// <summary>
        /// DateF and dateT are nullable, so null reaches the data layer for a missing bound;
        /// ltState and isDefault are passed on unchanged. This overload returns a DataTable, while
        /// the one that takes a string array returns a DataSet.
        /// </summary>
        public DataTable GetWorkOrder(string ProductNo, Nullable<DateTime> DateF, Nullable<DateTime> dateT,List<string> ltState, Boolean isDefault)
        {
            try
            {
                return d_WorkOrder.GetWorkOrder(ProductNo, DateF, dateT, ltState, isDefault);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetFormulaEntry(string FGUID)
        {
            try
            {
                return d_WorkOrder.GetFormulaEntry(FGUID);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns only the data layer's answer; AddWorkOrder below does not call it.
        /// </summary>
        public bool CheckBucketMaterial(WorkOrderModel wom)
        {
            try
            {
                return d_WorkOrder.CheckBucketMaterial(wom);
            }
            catch
            {
                throw;
            }
        }

        public void AddWorkOrder(WorkOrderModel wom)
        {
            try
            {
                d_WorkOrder.AddWorkOrder(wom);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the row ID as a string, the same key DeleteWorkOrder uses, so the check and the
        /// delete can use one value.
        /// </summary>
        public Boolean CanBeDeleteWorkOrder(string ID)
        {
            try
            {
                return d_WorkOrder.CanBeDeleteWorkOrder(ID);
            }
            catch
            {
                throw;
            }
        }

        public void DeleteWorkOrder(string ID)
        {
            try
            {
                d_WorkOrder.DeleteWorkOrder(ID);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the data layer's int unchanged, unlike the bool-returning checks around it.
        /// </summary>
        public int CanBeModifyTargetBatchNum(WorkOrderModel wom)
        {
            try
            {
                return d_WorkOrder.CanBeModifyTargetBatchNum(wom);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// A separate bool check on the same model; UpdateWorkOrder does not call it first.
        /// </summary>
        public bool isTargetBatchNumOK(WorkOrderModel wom)
        {
            try
            {
                return d_WorkOrder.isTargetBatchNumOK(wom);
            }
            catch
            {
                throw;
            }
        }

        public void UpdateWorkOrder(WorkOrderModel wom)
        {
            try
            {
                d_WorkOrder.UpdateWorkOrder(wom);
            }
            catch
            {
                throw;
            }
        }

        public void UpdateFinishBatchNum(WorkOrderModel wom)
        {
            try
            {
                d_WorkOrder.UpdateFinishBatchNum(wom);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the two ids and the two sort values on in the order received, in one call.
        /// </summary>
        public void UpdateWorkOrderSort(int id1, int id2,int SortID1,int SortID2)
        {
            try
            {
                d_WorkOrder.UpdateWorkOrderSort(id1, id2,SortID1,SortID2);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 工单是否可以结束
        /// </summary>
        /// <returns></returns>
        public bool CanBeEndWorkOrder(string strWorkOrderNo)
        {
            try
            {
                // Takes the order number as a string here, while deletion uses the row ID.
                return d_WorkOrder.CanBeEndWorkOrder(strWorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 结束工单
        /// </summary>
        /// <returns></returns>
        public void EndWorkOrder(string strWorkOrderNo)
        {
            try
            {
                d_WorkOrder.EndWorkOrder(strWorkOrderNo);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 查询工单处方
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <returns></returns>
        public DataTable GetWorkOrderFormula(string WorkOrderNo)
        {
            try
            {
                return d_WorkOrder.GetWorkOrderFormula(WorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询工单产品明细
        /// </summary>
        /// <param name="LineNo"></param>
        /// <returns></returns>
        public DataSet GetWorkOrderEach(string[] LineNo)
        {
            try
            {
                // LineNo is a string array passed on as one argument, and the result is a DataSet
                // rather than a single table.
                return d_WorkOrder.GetWorkOrderEach(LineNo);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 查询工单处方物料
        /// </summary>
        /// <param name="LineNo"></param>
        /// <returns></returns>
        public DataSet GetWorkOrderDetail(string[] LineNo)
        {
            try
            {
                return d_WorkOrder.GetWorkOrderDetail(LineNo);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 查询工单处方物料-更新
        /// </summary>
        /// <param name="strWorkOrderNo"></param>
        /// <returns></returns>
        public DataSet GetUpdateFormulaDetail(string strWorkOrderNo)
        {
            try
            {
                // Uses a single work-order number, unlike the array-based queries above.
                return d_WorkOrder.GetUpdateFormulaDetail(strWorkOrderNo);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 工单部分合集查询
        /// </summary>
        /// <param name="LineNo"></param>
        /// <returns></returns>
        public DataSet GetWorkOrder(string[] LineNo)
        {
            try
            {
                // Overloads GetWorkOrder by parameter list: passing only a string array selects
                // this DataSet version.
                return d_WorkOrder.GetWorkOrder(LineNo);

            }
            catch (Exception e)
            {
                throw e;
            }
        }


        public DataSet GetUpdateWorkOrderEach(string strWorkOrderNo)
        {
            try
            {
                // Works like GetWorkOrderEach but for one work-order number.
                return d_WorkOrder.GetUpdateWorkOrderEach(strWorkOrderNo);

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public DataSet GetUpdateWorkOrder(string strWorkOrderNo)
        {
            try
            {
                return d_WorkOrder.GetUpdateWorkOrder(strWorkOrderNo);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 更新工单状态 - 生产批次号
        /// </summary>
        /// <param name="workOrderModel"></param>
        public bool UpdateWorkOrderState(WorkOrderModel workOrderModel)
        {
            try
            {
                // Returns the data layer's bool unchanged; this and the two updates below all take
                // the whole WorkOrderModel.
                return d_WorkOrder.UpdateWorkOrderState(workOrderModel);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 更新工单状态 - 生产批次号
        /// </summary>
        /// <param name="workOrderModel"></param>
        public bool UpdateWorkOrderResetState(WorkOrderModel workOrderModel)
        {
            try
            {
                // Has the same shape as UpdateWorkOrderState but calls a different data-layer
                // method.
                return d_WorkOrder.UpdateWorkOrderResetState(workOrderModel);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 更新工单状态 - 生产批次号
        /// </summary>
        /// <param name="workOrderModel"></param>
        public bool UpdateWorkOrderFinishBatch(WorkOrderModel workOrderModel)
        {
            try
            {
                // The third update on the same model, this time for the finished batch.
                return d_WorkOrder.UpdateWorkOrderFinishBatch(workOrderModel);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 从Excel导入工单
        /// </summary>
        /// <param name="dt"></param>
        ///<return></return>
        public int ImportWorkOrder(DataTable dt)
        {
            try
            {
                // The returned int comes straight from the data layer, and this layer does not
                // check the table.
                return d_WorkOrder.ImportWorkOrder(dt);
            }
            catch
            {
                throw;
            }
        }

        public string GetWorkOrderNo()
        {
            try
            {
                // Takes no input, so the data layer produces the returned number entirely.
                return d_WorkOrder.GetWorkOrderNo();
            }
            catch
            {
                throw;
            }
        }
    }
}
