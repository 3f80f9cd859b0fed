/*
 * Covers process settings: maintaining process codes and recipe process entries, building
 * per-work-order process parameter sets, and storing collected process data, process type records
 * and TRS mixer parameters, samples and step data. There are no fields and no explicit
 * constructor. Each method creates a new D_Process, calls its method of the same name and returns
 * that result, so nothing carries over between calls. The first group of methods rethrows with a
 * bare throw, keeping the data layer's stack trace. From GetWorkOrderProcess on, throw ex restarts
 * the trace in this class. IsProcessCodeExisting and CanDeleteProcess are separate calls that
 * AddProcess and DeleteProcess do not run.
 */
using AutoScale.DAL.AWS;
using AutoScale.Model;
using AutoScale.Model.AWS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace AutoScale.BLL.AWS
{
    public class B_Process
    {
        /// <summary>
        /// 获取工艺设定
        /// </summary>
        /// <returns>工艺视图</returns>
        public DataTable GetProcess()
        {
            try
            {
                // A fresh D_Process per call, as in every method of this class.
                D_Process d_Process = new D_Process();
                return d_Process.GetProcess();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断工艺代码是否存在
        /// </summary>
        /// <param name="pm">工艺信息实体</param>
        /// <returns>判断结果，true为存在</returns>
        public bool IsProcessCodeExisting(ProcessModel pm)
        {
            try
            {
                D_Process d_Process = new D_Process();
                // true means the code is already present. AddProcess does not ask this itself.
                return d_Process.IsProcessCodeExisting(pm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 增加工艺信息
        /// </summary>
        /// <param name="pm">工艺信息实体</param>
        public void AddProcess(ProcessModel pm)
        {
            try
            {
                D_Process d_Process = new D_Process();
                // No IsProcessCodeExisting check happens here, so a duplicate code is handled only
                // as D_Process handles it.
                d_Process.AddProcess(pm);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 判断工艺是否可以删除
        /// </summary>
        /// <param name="pm">工艺信息实体</param>
        /// <returns>删除结果</returns>
        public bool CanDeleteProcess(ProcessModel pm)
        {
            try
            {
                D_Process d_Process = new D_Process();
                return d_Process.CanDeleteProcess(pm);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 删除工艺信息
        /// </summary>
        /// <param name="pm">工艺信息实体</param>
        public void DeleteProcess(ProcessModel pm)
        {
            try
            {
                D_Process d_Process = new D_Process();
                // CanDeleteProcess is not called here. A caller that needs the guard has to run it
                // before this.
                d_Process.DeleteProcess(pm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取配方工艺视图
        /// </summary>
        /// <returns>配方工艺视图</returns>
        public DataTable GetProcessConfig()
        {
            try
            {
                D_Process d_Process = new D_Process();
                return d_Process.GetProcessConfig();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获得配方工艺条目
        /// </summary>
        /// <param name="pem">参数实体</param>
        /// <returns></returns>
        public DataTable GetProcessEntry(ProcessEntryModel pem)
        {
            try
            {
                D_Process d_Process = new D_Process();
                return d_Process.GetProcessEntry(pem);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 增加配方工艺条目
        /// </summary>
        /// <param name="pem">参数实体</param>
        public void AddProcessEntryNo(ProcessEntryModel pem)
        {
            try
            {
                D_Process d_Process = new D_Process();
                d_Process.AddProcessEntryNo(pem);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 保存配方条目
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="dgv">数据控件</param>
        public void SaveProcessEntry(DataTable dt, DataGridView dgv)
        {
            try
            {
                D_Process d_Process = new D_Process();
                // The grid control itself goes to the data layer together with the table, so this
                // call needs a Windows Forms DataGridView from its caller.
                d_Process.SaveProcessEntry(dt, dgv);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获得工单混合的工艺参数表
        /// </summary>
        /// <param name="strWOrkOrderNo">工单号</param>
        /// <returns></returns>
        public DataSet GetWorkOrderProcess(string[] strWOrkOrderNo, string LanguageCode = "zh-CN")
        {
            try
            {
                // LanguageCode defaults to zh-CN, so a call with only the work-order array asks
                // for that language. The array is forwarded without checks, including when it is
                // empty.
                D_Process d_Process = new D_Process();
                return d_Process.GetWorkOrderProcess(strWOrkOrderNo, LanguageCode);
            }
            catch (Exception ex)
            {
                // throw ex rethrows the same exception object but resets its stack trace to this
                // line. The trace a caller sees then starts here rather than inside D_Process.
                throw ex;
            }
        }

        /// <summary>
        /// 获得工单混合的工艺参数表(移动混炼机)
        /// </summary>
        /// <param name="strWOrkOrderNo">工单号</param>
        /// <returns></returns>
        public DataSet GetWorkOrderMixerProcess(string[] strWOrkOrderNo)
        {
            try
            {
                // A one-argument call such as GetWorkOrderMixerProcess(orders) binds to this
                // overload, not the one below. C# prefers the candidate that needs no optional
                // parameter filled in by default.
                D_Process d_Process = new D_Process();
                return d_Process.GetWorkOrderMixerProcess(strWOrkOrderNo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获得工单混合的工艺参数表(移动混炼机)
        /// </summary>
        /// <param name="strWOrkOrderNo">工单号</param>
        /// <returns></returns>
        public DataSet GetWorkOrderMixerProcess(string[] strWOrkOrderNo, string LanguageCode = "zh-CN")
        {
            try
            {
                D_Process d_Process = new D_Process();
                // Reached only when LanguageCode is passed explicitly, for example
                // GetWorkOrderMixerProcess(orders, "en-US"). Its zh-CN default never applies,
                // because a one-argument call goes to the overload above.
                return d_Process.GetWorkOrderMixerProcess(strWOrkOrderNo, LanguageCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加工艺采集数据
        /// </summary>
        /// <param name="ListprocessDataCollectionModels">工艺采集实体</param>
        /// <returns>保存结果</returns>
        public bool AddProcessDataCollection(List<ProcessDataCollectionModel> ListprocessDataCollectionModels, bool isuserMysql = false)
        {
            try
            {
                D_Process d_Process = new D_Process();
                // isuserMysql defaults to false and is passed straight on, and D_Process decides
                // what it selects. b just holds the data layer's result until it is returned
                // unchanged.
                bool b = d_Process.AddProcessDataCollection(ListprocessDataCollectionModels, isuserMysql);

                return b;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加工艺类型记录
        /// </summary>
        /// <param name="ListProcessTypeRecordModels">工艺类型记录实体</param>
        /// <returns>保存结果</returns>
        public bool AddProcessTypeRecord(List<ProcessTypeRecordModel> ListProcessTypeRecordModels, bool isuserMysql = false)
        {
            try
            {
                D_Process d_Process = new D_Process();
                // Same flow as AddProcessDataCollection: the list and flag go through, and the
                // data layer's bool comes back as-is.
                bool b = d_Process.AddProcessTypeRecord(ListProcessTypeRecordModels, isuserMysql);

                return b;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加TRS炼胶机工艺参数
        /// </summary>
        /// <param name="TRS_Param">参数实体</param>
        public void AddTRS_Parameter(TRS_Parameter TRS_Param)
        {
            try
            {
                D_Process d_Process = new D_Process();
                // Returns nothing, so success shows only as the absence of an exception. The same
                // holds for the two TRS methods below.
                d_Process.AddTRS_Parameter(TRS_Param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加TRS炼胶机采集数据
        /// </summary>
        /// <param name="TRS_D">参数实体</param>
        public void AddTRS_DataCollection(TRS_DataCollection TRS_D)
        {
            try
            {
                D_Process d_Process = new D_Process();
                d_Process.AddTRS_DataCollection(TRS_D);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加TRS炼胶机步序数据
        /// </summary>
        /// <param name="sd">参数实体</param>
        public void AddTRS_StepData(TRS_StepData sd)
        {
            try
            {
                D_Process d_Process = new D_Process();
                d_Process.AddTRS_StepData(sd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除可能的工艺残留数据
        /// </summary>
        /// <param name="WorkOrderNo">工单号</param>
        /// <param name="Batch">车次</param>
        public void DeletePossibleProcessRemains(string WorkOrderNo, int Batch)
        {
            try
            {
                D_Process d_Process = new D_Process();
                // WorkOrderNo and Batch are forwarded together as the pair that scopes the
                // removal. Nothing is checked here before the delete.
                d_Process.DeletePossibleProcessRemains(WorkOrderNo, Batch);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
