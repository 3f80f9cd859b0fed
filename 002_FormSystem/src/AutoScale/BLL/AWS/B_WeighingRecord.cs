/*
 * Records what the scales and mixers produce: real-time and rubber weighing rows, rubber barcodes,
 * batch weighing records, work-order completion, recheck records, process samples, rubber
 * temperatures, feeding man-hours, machine state and scale calibration. It also offers a query
 * over calibration records. Each method forwards to one D_WeighingRecord held in the field and
 * returns its bool or table. AddWorkOrderCompletion is the only method with extra logic: after
 * saving the completion, it uploads the weighing record when Common.Mtd.MESExist is set. Most
 * catches use throw ex, which restarts the stack trace here. GetAutoCheckScaleRecord uses a bare
 * throw and keeps the original trace.
 */
using AutoScale.DAL.AWS;
using AutoScale.Model;
using AutoScale.Model.AWS;
using System;
using System.Collections.Generic;
using System.Data;

namespace AutoScale.BLL.AWS
{
    public class B_WeighingRecord
    {
        /// <summary>
        /// Shared by every recording call on this instance. It is null when the config constructor
        /// lacked a key.
        /// </summary>
        private D_WeighingRecord d_WeighingRecord;

        public B_WeighingRecord()
        {
            d_WeighingRecord = new D_WeighingRecord();
        }

        /// <summary>
        /// 构造函数，从配置文件里读取连接信息
        /// </summary>
        /// <param name="dicConfig">配置信息键值对</param>
        public B_WeighingRecord(Dictionary<string, string> dicConfig)
        {
            // With either key missing, the field stays null and every method below throws
            // NullReferenceException.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_WeighingRecord = new D_WeighingRecord(dicConfig["connstring"], dicConfig["DBIP"]);

            }
        }

        /// <summary>
        /// 保存称量时的实时数据
        /// </summary>
        /// <param name="weighingRecordModel">称量记录实体</param>
        /// <returns>保存结果</returns>
        public bool AddRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                // throw ex keeps the exception object but resets its stack trace to this method,
                // so the trace a caller logs starts here rather than in D_WeighingRecord.
                return d_WeighingRecord.AddRealTimeWeighingRecord(weighingRecordModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 保存胶料称量时的实时数据
        /// </summary>
        /// <param name="weighingRecordModel">称量记录实体</param>
        /// <returns>保存结果</returns>
        public bool AddRubberRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                // Same flow as AddRealTimeWeighingRecord, but calling the rubber-specific save.
                return d_WeighingRecord.AddRubberRealTimeWeighingRecord(weighingRecordModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 保存胶料条码
        /// </summary>
        /// <param name="weighingRecordModel">称量记录实体</param>
        /// <returns>保存结果</returns>
        public bool AddRubberBarcode(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                return d_WeighingRecord.AddRubberBarcode(weighingRecordModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加称量记录
        /// </summary>
        /// <param name="listWeighingRecordModels">称量記錄實體</param>
        /// <returns>保存結果</returns>
        public bool AddWeighingRecord(List<WeighingRecordModel> listWeighingRecordModels)
        {
            try
            {
                // The whole list goes in one call, and the bool is whatever D_WeighingRecord
                // reports for it.
                return d_WeighingRecord.AddWeighingRecord(listWeighingRecordModels);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 增加工单信息
        /// </summary>
        /// <param name="workOrderCompletionModel">工单完成记录实体</param>
        /// <returns>保存结果</returns>
        public bool AddWorkOrderCompletion(WorkOrderCompletionModel workOrderCompletionModel)
        {
            // Starts false so the returned value reflects only what the save call reported.
            bool bRes = false;
            try
            {
                // The completion is saved first. The MES upload below runs only after this call
                // has returned.
                bRes = d_WeighingRecord.AddWorkOrderCompletion(workOrderCompletionModel);
                // Runs whenever the MES flag is set, even when bRes is false. If the upload
                // throws, the completion save has already run and the exception reaches the caller
                // instead of bRes. For example, with MESExist true and a save that returns true, a
                // failing upload still gives the caller an exception rather than true.
                if (Common.Mtd.MESExist) d_WeighingRecord.UploadWeighingRecord(workOrderCompletionModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Reached only when neither call threw. The upload's outcome does not change this
            // value.
            return bRes;
        }

        /// <summary>
        /// 增加复称记录
        /// </summary>
        /// <param name="listWeighingRecheckRecordModels">复称记录实体</param>
        /// <returns>保存结果</returns>
        public bool AddWeighingRecheckRecord(List<WeighingRecheckRecordModel> listWeighingRecheckRecordModels)
        {
            try
            {
                // The recheck list is forwarded unchanged, and the data layer's bool is returned
                // as-is.
                return d_WeighingRecord.AddWeighingRecheckRecord(listWeighingRecheckRecordModels);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加工艺采集数据
        /// </summary>
        /// <param name="listDataCollectionModels">工艺采集实体</param>
        /// <returns>保存结果</returns>
        public bool AddDataCollection(List<DataCollectionModel> listDataCollectionModels)
        {
            try
            {
                return d_WeighingRecord.AddDataCollection(listDataCollectionModels);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 修改工艺采集数据
        /// </summary>
        /// <param name="listDataCollectionModels"></param>
        /// <returns></returns>
        public bool UpdateDataCollection(List<DataCollectionModel> listDataCollectionModels)
        {
            try
            {
                // Update counterpart of AddDataCollection, taking the same model list.
                return d_WeighingRecord.UpdateDataCollection(listDataCollectionModels);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加胶料温度
        /// </summary>
        /// <param name="listDataCollectionModels"></param>
        /// <returns></returns>
        public bool AddRubberTemperature(List<DataCollectionModel> listDataCollectionModels)
        {
            try
            {
                // Rubber temperatures use the same DataCollectionModel list as process samples.
                // Which fields are stored is decided in D_WeighingRecord.
                return d_WeighingRecord.AddRubberTemperature(listDataCollectionModels);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 添加投料工时
        /// </summary>
        /// <param name="manHours"></param>
        /// <returns></returns>
        public bool AddManHours(ManHours manHours)
        {
            try
            {
                // AddManHours and UpdateManHours take the same ManHours object. This class does
                // not choose between them, so the caller decides whether a row is new.
                return d_WeighingRecord.AddManHours(manHours);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新投料工时
        /// </summary>
        /// <param name="manHours"></param>
        /// <returns></returns>
        public bool UpdateManHours(ManHours manHours)
        {
            try
            {
                return d_WeighingRecord.UpdateManHours(manHours);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新机台状态
        /// </summary>
        /// <param name="dataCollectionModel"></param>
        /// <returns></returns>
        public bool UpdateMachineState(DataCollectionModel dataCollectionModel)
        {
            try
            {
                // A single DataCollectionModel carries the state, unlike the list-taking
                // collection methods above.
                return d_WeighingRecord.UpdateMachineState(dataCollectionModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加校秤数据
        /// </summary>
        /// <param name="AutoCalibrateScaleModels"></param>
        public void AddAutoCheckScaleRecord(List<AutoCalibrateScaleModel> AutoCalibrateScaleModels)
        {
            try
            {
                // Returns nothing, so success shows only as the absence of an exception.
                d_WeighingRecord.AddAutoCheckScaleRecord(AutoCalibrateScaleModels);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 校秤记录查询
        /// </summary>
        /// <param name="CalibrateType"></param>
        /// <param name="FromTime"></param>
        /// <param name="ToTime"></param>
        /// <returns></returns>
        public DataTable GetAutoCheckScaleRecord(string CalibrateType, DateTime FromTime, DateTime ToTime)
        {
            try
            {
                // CalibrateType and both times go through unchanged. The bare throw here keeps the
                // original stack trace, unlike the other methods of this class.
                return d_WeighingRecord.GetAutoCheckScaleRecord(CalibrateType, FromTime, ToTime);
            }
            catch
            {
                throw;
            }
        }
    }
}
