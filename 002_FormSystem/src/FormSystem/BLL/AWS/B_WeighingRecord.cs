/*
 * Records weighing results and related production data: real-time weights, rubber barcodes,
 * weighing and recheck lists, data collection, temperatures, man-hours, machine state and
 * automatic scale calibration. It also has one query for calibration records. Each instance owns
 * one D_WeighingRecord, created in its constructor with or without a connection string, and each
 * method forwards to the same-named method on it. AddWorkOrderCompletion is the only method with
 * logic of its own: after the insert it may also upload the weighing record, depending on a global
 * flag. Most methods catch Exception e and throw e, which starts the stack trace again here;
 * GetAutoCheckScaleRecord uses a bare throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FormSystem.Model.AWS;
using FormSystem.DAL.AWS;

namespace FormSystem.BLL.AWS
{
    public class B_WeighingRecord
    {
        /// <summary>
        /// Shared by every call on this instance and assigned only in the constructors.
        /// </summary>
        private D_WeighingRecord d_WeighingRecord;

        public B_WeighingRecord()
        {
            d_WeighingRecord = new D_WeighingRecord();
        }

        public B_WeighingRecord(string connectionString)
        {
            d_WeighingRecord = new D_WeighingRecord(connectionString);
        }

        /// <summary>
        /// 添加实时重量
        /// </summary>
        /// <param name="weighingRecordModel"></param>
        /// <returns></returns>
        public bool AddRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                // Returns the data layer's bool unchanged; a false result is not turned into an
                // exception here.
                return d_WeighingRecord.AddRealTimeWeighingRecord(weighingRecordModel);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加混炼机知材料重量
        /// </summary>
        /// <param name="weighingRecordModel"></param>
        /// <returns></returns>
        public bool AddRubberRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                return d_WeighingRecord.AddRubberRealTimeWeighingRecord(weighingRecordModel);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加混炼机知材料料桶码
        /// </summary>
        /// <param name="weighingRecordModel"></param>
        /// <returns></returns>
        public bool AddRubberBarcode(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                // Uses the same model type as the weight methods above; only the data-layer method
                // differs.
                return d_WeighingRecord.AddRubberBarcode(weighingRecordModel);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加称量记录表
        /// </summary>
        /// <param name="listWeighingRecordModels"></param>
        /// <returns></returns>
        public bool AddWeighingRecord(List<WeighingRecordModel> listWeighingRecordModels)
        {
            try
            {
                // Passes the whole list in one call, so an empty list reaches the data layer
                // unchanged.
                return d_WeighingRecord.AddWeighingRecord(listWeighingRecordModels);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加工单本体数据统计表
        /// </summary>
        /// <param name="workOrderCompletionModel"></param>
        /// <returns></returns>
        public bool AddWorkOrderCompletion(WorkOrderCompletionModel workOrderCompletionModel)
        {
            // Stays false unless the insert returns true, and it is the only value returned,
            // whatever happens to the upload.
            bool bRes = false;
            try
            {

                // The insert runs first; the upload below uses the same model and starts only
                // after the insert returns, whether it returned true or false.
                bRes = d_WeighingRecord.AddWorkOrderCompletion(workOrderCompletionModel);
                // The upload runs only when Common.Mtd.MESExist is true, and its result is
                // ignored. An exception from it still propagates, so the caller gets no bRes even
                // though the insert has already run.
                if (Common.Mtd.MESExist)
                    d_WeighingRecord.UploadWeighingRecord(workOrderCompletionModel);
            }
            catch (Exception e)
            {
                throw e;
            }
            // Reached only when neither call threw.
            return bRes;
        }

        /// <summary>
        /// 批量复称
        /// </summary>
        /// <param name="listWeighingRecheckRecordModels"></param>
        /// <returns></returns>
        public bool AddWeighingRecheckRecord(List<WeighingRecheckRecordModel> listWeighingRecheckRecordModels)
        {
            try
            {
                return d_WeighingRecord.AddWeighingRecheckRecord(listWeighingRecheckRecordModels);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加数据采集表
        /// </summary>
        /// <param name="listDataCollectionModels"></param>
        /// <returns></returns>
        public bool AddDataCollection(List<DataCollectionModel> listDataCollectionModels)
        {
            try
            {
                return d_WeighingRecord.AddDataCollection(listDataCollectionModels);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 更新计量数据
        /// </summary>
        /// <param name="listDataCollectionModels"></param>
        /// <returns></returns>
        public bool UpdateDataCollection(List<DataCollectionModel> listDataCollectionModels)
        {
            try
            {
                // Takes the same list type as AddDataCollection and passes it whole to the update.
                return d_WeighingRecord.UpdateDataCollection(listDataCollectionModels);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加厂房温度
        /// </summary>
        /// <param name="listDataCollectionModels"></param>
        /// <returns></returns>
        public bool AddRubberTemperature(List<DataCollectionModel> listDataCollectionModels)
        {
            try
            {
                // Temperatures arrive as DataCollectionModel items and go down the same path as
                // data collection.
                return d_WeighingRecord.AddRubberTemperature(listDataCollectionModels);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加工时统计表
        /// </summary>
        /// <param name="manHours"></param>
        /// <returns></returns>
        public bool AddManHours(ManHours manHours)
        {
            try
            {
                return d_WeighingRecord.AddManHours(manHours);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 更新工时统计表
        /// </summary>
        /// <param name="manHours"></param>
        /// <returns></returns>
        public bool UpdateManHours(ManHours manHours)
        {
            try
            {
                // Takes the same ManHours model as AddManHours and returns the data layer's bool
                // unchanged.
                return d_WeighingRecord.UpdateManHours(manHours);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public bool UpdateMachineState(DataCollectionModel dataCollectionModel)
        {
            try
            {
                // Carries the machine state in a single DataCollectionModel rather than a list.
                return d_WeighingRecord.UpdateMachineState(dataCollectionModel);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 添加自动校秤数据
        /// </summary>
        /// <param name="AutoCalibrateScaleModels"></param>
        public void AddAutoCheckScaleRecord(List<FormSystem.Model.AutoCalibrateScaleModel> AutoCalibrateScaleModels)
        {
            try
            {
                // Returns void, so only an exception signals failure to the caller.
                d_WeighingRecord.AddAutoCheckScaleRecord(AutoCalibrateScaleModels);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 查询自动校秤记录
        /// </summary>
        /// <returns></returns>
        public DataTable GetAutoCheckScaleRecord(string CalibrateType,DateTime FromTime, DateTime ToTime)
        {
            try
            {
                // CalibrateType and the required time range are passed on in this order.
                return d_WeighingRecord.GetAutoCheckScaleRecord(CalibrateType,FromTime, ToTime);
            }
            catch
            {
                throw;
            }
        }
    }
}
