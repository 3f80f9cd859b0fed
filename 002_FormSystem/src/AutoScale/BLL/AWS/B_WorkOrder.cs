/*
 * Forwards each work-order operation, such as querying, checking, adding, updating, re-sorting,
 * ending, deleting and importing, unchanged to one AutoScale.DAL.AWS.D_WorkOrder instance, adding
 * no validation or logic of its own. A constructor creates that data-access object once and stores
 * it in a private field that every method shares, so the database all calls reach is fixed when
 * this object is built. Each method returns the data layer's result as is and lets any exception
 * from it reach the caller. The check methods, such as CanBeDeleteWorkOrder, isTargetBatchNumOK
 * and CanBeEndWorkOrder, are separate calls that nothing here makes before the matching action, so
 * callers that want a check must make it themselves.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Collections.Generic;
using AutoScale.Model;
using AutoScale.Model.AWS;
using AutoScale.Common;

namespace AutoScale.BLL.AWS
{
    public class B_WorkOrder
    {
        /// <summary>
        /// Shared by every method below and assigned only in the constructors; the dictionary
        /// constructor leaves it null when its keys are missing.
        /// </summary>
        AutoScale.DAL.AWS.D_WorkOrder d_WorkOrder;
        public B_WorkOrder()
        {
            // Uses D_WorkOrder's parameterless constructor, so the connection settings are not
            // chosen in this class.
            d_WorkOrder = new AutoScale.DAL.AWS.D_WorkOrder();
        }

        public B_WorkOrder(Dictionary<string, string> dicConfig)
        {
            // Both keys are required. If either "connstring" or "DBIP" is absent, nothing is
            // assigned, so the field stays null and every later method fails with a
            // NullReferenceException that its catch rethrows. A null dictionary throws here
            // already.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                // The two values are passed positionally, connection string first and then DBIP;
                // any other keys in the dictionary are ignored.
                d_WorkOrder = new AutoScale.DAL.AWS.D_WorkOrder(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }

        /// <summary>
        ///   查询工单
        /// </summary>
        /// <param name="ProductNo">产品代号</param>
        /// <param name="DateF">开始日期</param>
        /// <param name="dateT">截止日期</param>
        /// <param name="ltState">工单状态</param>
        /// <returns>工单</returns>
        public DataTable GetWorkOrder(string ProductNo,
                                       DateTime? DateF,
                                       DateTime? dateT,
                                       List<string> ltState,
                                       bool isDefault)
        {
            try
            {
                // All five filters are passed unchanged, so how null dates, an empty or null state
                // list and isDefault narrow the result is decided in D_WorkOrder.
                return d_WorkOrder.GetWorkOrder(ProductNo,
                                                DateF,
                                                dateT,
                                                ltState,
                                                isDefault);
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack trace intact, so
                // this try/catch adds no handling and behaves like a direct call.
                throw;
            }
        }

        /// <summary>
        /// 获取成分组名称
        /// </summary>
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
        /// 库存中是否存在成份组
        /// </summary>
        public bool  CheckBucketMaterial(WorkOrderModel wom)
        {
            try
            {
                // The answer comes straight from the data layer on every call; nothing is cached
                // here, so two calls can differ if stock changes in between.
                return d_WorkOrder.CheckBucketMaterial(wom);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 增加工单
        /// </summary>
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
        /// 能否删除工单
        /// </summary>
        public bool CanBeDeleteWorkOrder(string ID)
        {
            try
            {
                // Only reports whether deletion is allowed; DeleteWorkOrder below does not consult
                // it, so callers decide whether to honour the result.
                return d_WorkOrder.CanBeDeleteWorkOrder(ID);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 工单删除
        /// </summary>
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
        /// 目标批次数是否能修改
        /// </summary>
        public int  CanBeModifyTargetBatchNum(WorkOrderModel wom)
        {
            try
            {
                // The int is returned as is; what each value means is defined by D_WorkOrder, not
                // here.
                return d_WorkOrder.CanBeModifyTargetBatchNum(wom);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 库存中料是否够目标批量
        /// </summary>
        public bool isTargetBatchNumOK(WorkOrderModel wom)
        {
            try
            {
                // Separate query from UpdateWorkOrder, which does not call it before writing.
                return d_WorkOrder.isTargetBatchNumOK(wom);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 工单修改
        /// </summary>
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

        /// <summary>
        /// 修改已生产批数
        /// </summary>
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
        /// 修改排序
        /// </summary>
        public void UpdateWorkOrderSort(int id1, int id2, int SortID1, int SortID2)
        {
            try
            {
                // Forwarded positionally in the same order, two ids then two sort values, so
                // callers must pair each id with the sort value the data layer expects for it.
                d_WorkOrder.UpdateWorkOrderSort(id1,id2,SortID1,SortID2);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 能否结束工单
        /// </summary>
        public bool CanBeEndWorkOrder(string strWorkOrderNo)
        {
            try
            {
                // This check and EndWorkOrder are two independent calls, so the work order's state
                // can change between them.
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
        /// 获取工单配方成份组数通过用工单号
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <returns>配方成份组数通过用工单号</returns>
        public DataTable GetWorkOrderFormula(string WorkOrderNo)
        {
            try
            {
                // The work order number is passed unchanged; an unknown number yields whatever
                // D_WorkOrder returns for it.
                return d_WorkOrder.GetWorkOrderFormula(WorkOrderNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取工单配方成份组数通过机台
        /// </summary>
        /// <param name="LineNo">机台号</param>
        /// <returns>配方成份组数通过机台</returns>
        public DataSet GetWorkOrderEach(string[] LineNo)
        {
            try
            {
                return d_WorkOrder.GetWorkOrderEach(LineNo);
            }
            catch (Exception ex)
            {
                // From here through UpdateWorkOrderFinishBatch the catch rethrows with throw ex,
                // which restarts the exception's stack trace at this line instead of keeping the
                // data layer's frames.
                throw ex;
            }
        }

        /// <summary>
        /// 获取工单配方组成通过产线
        /// </summary>
        /// <param name="LineNo">产线号</param>
        /// <returns>配方组成通过产线</returns>
        public DataSet GetWorkOrderDetail(string[] LineNo)
        {
            try
            {
                // The line number array goes through untouched; empty or null arrays are handled,
                // or not, by D_WorkOrder.
                return d_WorkOrder.GetWorkOrderDetail(LineNo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取变更后配方每个单元
        /// </summary>
        /// <param name="strWorkOrderNo">工单号</param>
        /// <returns>变更后配方每个单元</returns>
        public DataSet GetUpdateFormulaDetail(string strWorkOrderNo)
        {
            try
            {
                return d_WorkOrder.GetUpdateFormulaDetail(strWorkOrderNo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取工单通过产线
        /// </summary>
        /// <param name="LineNo">产线号</param>
        /// <returns>工单通过产线</returns>
        public DataSet GetWorkOrder(string[] LineNo)
        {
            try
            {
                // Overload of GetWorkOrder chosen by parameter type: passing a string array of
                // line numbers selects this version, which returns a DataSet instead of the
                // filtered DataTable.
                return d_WorkOrder.GetWorkOrder(LineNo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取变更后工单每个单元
        /// </summary>
        /// <param name="strWorkOrderNo">工单号</param>
        /// <returns>变更后工单每个单元</returns>
        public DataSet GetUpdateWorkOrderEach(string strWorkOrderNo)
        {
            try
            {
                // Same pass-through for one work order number; the returned DataSet may hold
                // several tables as built by the data layer.
                return d_WorkOrder.GetUpdateWorkOrderEach(strWorkOrderNo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取变更后工单
        /// </summary>
        /// <param name="strWorkOrderNo">工单号</param>
        /// <returns>变更后工单</returns>
        public DataSet GetUpdateWorkOrder(string strWorkOrderNo)
        {
            try
            {
                return d_WorkOrder.GetUpdateWorkOrder(strWorkOrderNo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 修改工单状态
        /// </summary>
        /// <param name="workOrderModel">工单实体</param>
        public bool UpdateWorkOrderState(WorkOrderModel workOrderModel)
        {
            try
            {
                // The bool result from the data layer is returned unchanged; no exception is
                // raised here when it is false.
                return d_WorkOrder.UpdateWorkOrderState(workOrderModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 重置工单状态
        /// </summary>
        /// <param name="workOrderModel">工单实体</param>
        public bool UpdateWorkOrderResetState(WorkOrderModel workOrderModel)
        {
            try
            {
                // Same shape as UpdateWorkOrderState: the whole model goes down and the data
                // layer's bool comes back.
                return d_WorkOrder.UpdateWorkOrderResetState(workOrderModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 工单成量
        /// </summary>
        /// <param name="workOrderModel">工单实体</param>
        public bool UpdateWorkOrderFinishBatch(WorkOrderModel workOrderModel)
        {
            try
            {
                // Like the two state updates above, this returns a bool, unlike
                // UpdateFinishBatchNum earlier, which returns nothing.
                return d_WorkOrder.UpdateWorkOrderFinishBatch(workOrderModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 导入工单
        /// </summary>
        public int ImportWorkOrder(DataTable dt)
        {
            try
            {
                // The DataTable is handed over whole and the int result comes straight from
                // D_WorkOrder; this method and GetWorkOrderNo go back to the bare throw that keeps
                // the original trace.
                return d_WorkOrder.ImportWorkOrder(dt);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取工单号
        /// </summary>
        public string GetWorkOrderNo()
        {
            try
            {
                // Takes no input, so any numbering rule lives in D_WorkOrder; the string it builds
                // is returned unchanged.
                return d_WorkOrder.GetWorkOrderNo();
            }
            catch
            {
                throw;
            }
        }
    }

    
}
