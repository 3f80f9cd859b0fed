/*
 * Gives the business layer access to process definitions, the process configuration table and
 * work-order process lookups, and records process and Tekrema data. It keeps no state: every
 * method builds a new D_Process for its one call, so instances are interchangeable and no
 * connection string can be chosen here. The methods up to SaveProcessEntry rethrow with a bare
 * throw, which keeps the original stack trace. Those from GetWorkOrderProcess onward catch
 * Exception e and throw e, so the exception's stack trace starts again at this layer. No method
 * adds its own checks, so calling IsProcessCodeExisting before AddProcess, or CanDeleteProcess
 * before DeleteProcess, is up to the caller.
 */
using FormSystem.DAL.AWS;
using FormSystem.Model;
using FormSystem.Model.AWS;
using System;
using System.Collections.Generic;
using System.Data;

namespace FormSystem.BLL.AWS
{
    public class B_Process
    {
        /// <summary>
        /// 查询工序信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetProcess()
        {
            try
            {
                // The new data-access object serves this call only and is then dropped.
                return new D_Process().GetProcess();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断工序代码是否存在
        /// </summary>
        /// <param name="pm"></param>
        /// <returns></returns>
        public bool IsProcessCodeExisting(ProcessModel pm)
        {
            try
            {
                // Only reports whether the code exists; AddProcess does not repeat this check.
                return new D_Process().IsProcessCodeExisting(pm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 新增工序
        /// </summary>
        /// <param name="pm"></param>
        public void AddProcess(ProcessModel pm)
        {
            try
            {
                new D_Process().AddProcess(pm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 是否可以删除工序
        /// </summary>
        /// <param name="pm"></param>
        /// <returns></returns>
        public bool CanDeleteProcess(ProcessModel pm)
        {
            try
            {
                return new D_Process().CanDeleteProcess(pm);

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 删除工序
        /// </summary>
        /// <param name="pm"></param>
        /// <returns></returns>
        public void DeleteProcess(ProcessModel pm)
        {
            try
            {
                new D_Process().DeleteProcess(pm);

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询工序配置表信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetProcessConfig()
        {
            try
            {
                return new D_Process().GetProcessConfig();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询录入工序待选列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetProcessEntry(ProcessEntryModel pem)
        {
            try
            {
                // The ProcessEntryModel filters are passed on unchanged.
                return new D_Process().GetProcessEntry(pem);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 新增工序节点
        /// </summary>
        /// <param name="pem"></param>
        public void AddProcessEntryNo(ProcessEntryModel pem)
        {
            try
            {
                new D_Process().AddProcessEntryNo(pem);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 保存工序配置表
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dgv"></param>
        public void SaveProcessEntry(DataTable dt, System.Windows.Forms.DataGridView dgv)
        {
            try
            {
                // The form's grid control is handed to the data layer along with the table, so
                // this save depends on System.Windows.Forms.
                new D_Process().SaveProcessEntry(dt, dgv);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询工单产品工序
        /// </summary>
        /// <param name="strWOrkOrderNo"></param>
        /// <returns></returns>
        public DataSet GetWorkOrderProcess(string[] strWOrkOrderNo, string LanguageCode = "zh-CN")
        {
            try
            {
                // LanguageCode is "zh-CN" when omitted, and the array of work-order numbers is
                // passed on as is.
                return new D_Process().GetWorkOrderProcess(strWOrkOrderNo, LanguageCode);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 查询工单混炼机产品工序
        /// </summary>
        /// <param name="strWOrkOrderNo"></param>
        /// <returns></returns>
        public DataSet GetWorkOrderMixerProcess(string[] strWOrkOrderNo)
        {
            try
            {
                // A call that passes only the array binds to this overload rather than the one
                // below, because C# prefers the candidate that needs no omitted optional
                // arguments.
                return new D_Process().GetWorkOrderMixerProcess(strWOrkOrderNo);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 查询工单混炼机产品工序-多语
        /// </summary>
        /// <param name="strWOrkOrderNo"></param>
        /// <returns></returns>
        public DataSet GetWorkOrderMixerProcess(string[] strWOrkOrderNo, string LanguageCode = "zh-CN")
        {
            try
            {
                // A one-argument call never uses this LanguageCode default, because it resolves to
                // the overload above; this version runs only when a language code is passed
                // explicitly.
                return new D_Process().GetWorkOrderMixerProcess(strWOrkOrderNo, LanguageCode);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加工序数据
        /// </summary>
        /// <param name="ListprocessDataCollectionModels"></param>
        /// <returns></returns>
        public bool AddProcessDataCollection(List<ProcessDataCollectionModel> ListprocessDataCollectionModels, bool isuserMysql = false)
        {
            try
            {
                // isuserMysql defaults to false and is passed on unchanged, and the bool result
                // comes straight from the data layer.
                return new D_Process().AddProcessDataCollection(ListprocessDataCollectionModels, isuserMysql);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加工序事件数据
        /// </summary>
        /// <param name="ListProcessTypeRecordModels"></param>
        /// <returns></returns>
        public bool AddProcessTypeRecord(List<ProcessTypeRecordModel> ListProcessTypeRecordModels, bool isuserMysql = false)
        {
            try
            {
                // Forwards the same way as AddProcessDataCollection, with the same isuserMysql
                // default, for process event records.
                return new D_Process().AddProcessTypeRecord(ListProcessTypeRecordModels, isuserMysql);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加 Tekrema 参数值
        /// </summary>
        /// <param name="TRS_Param"></param>
        public void AddTRS_Parameter(TRS_Parameter TRS_Param)
        {
            try
            {
                // The parameter object is passed on as is. The method returns nothing, so a
                // failure shows only as an exception.
                new D_Process().AddTRS_Parameter(TRS_Param);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加 Tekrema 参数值（DataCollection）
        /// </summary>
        /// <param name="TRS_D"></param>
        public void AddTRS_DataCollection(TRS_DataCollection TRS_D)
        {
            try
            {
                // Works like AddTRS_Parameter for the collection record; it returns void, so only
                // an exception reports failure.
                new D_Process().AddTRS_DataCollection(TRS_D);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加 Tekrema 曲线值
        /// </summary>
        /// <param name="sd"></param>
        public void AddTRS_StepData(TRS_StepData sd)
        {
            try
            {
                // Sends the step data for the curve down the same path.
                new D_Process().AddTRS_StepData(sd);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 核实批次是否丢失，判断是否需要删除已存储的批次数据
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="Batch"></param>
        public void DeletePossibleProcessRemains(string WorkOrderNo, int Batch)
        {
            try
            {
                // WorkOrderNo and Batch are passed on together, and this layer makes no decision
                // about leftover batch data.
                new D_Process().DeletePossibleProcessRemains(WorkOrderNo, Batch);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
