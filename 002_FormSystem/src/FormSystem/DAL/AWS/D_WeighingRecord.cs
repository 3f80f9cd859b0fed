using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_WeighingRecord : DalBase
    {
        public D_WeighingRecord()
        {
        }

        public D_WeighingRecord(string connectionString)
            : base(connectionString)
        {
        }

        public void AddAutoCheckScaleRecord(List<AutoCalibrateScaleModel> AutoCalibrateScaleModels)
        {
            throw new NotImplementedException();
        }

        public bool AddDataCollection(List<DataCollectionModel> listDataCollectionModels)
        {
            throw new NotImplementedException();
        }

        public bool AddManHours(ManHours manHours)
        {
            throw new NotImplementedException();
        }

        public bool AddRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            throw new NotImplementedException();
        }

        public bool AddRubberBarcode(WeighingRecordModel weighingRecordModel)
        {
            throw new NotImplementedException();
        }

        public bool AddRubberRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            throw new NotImplementedException();
        }

        public bool AddRubberTemperature(List<DataCollectionModel> listDataCollectionModels)
        {
            throw new NotImplementedException();
        }

        public bool AddWeighingRecheckRecord(List<WeighingRecheckRecordModel> listWeighingRecheckRecordModels)
        {
            throw new NotImplementedException();
        }

        public bool AddWeighingRecord(List<WeighingRecordModel> listWeighingRecordModels)
        {
            throw new NotImplementedException();
        }

        public bool AddWorkOrderCompletion(WorkOrderCompletionModel workOrderCompletionModel)
        {
            throw new NotImplementedException();
        }

        public DataTable GetAutoCheckScaleRecord(string CalibrateType, DateTime FromTime, DateTime ToTime)
        {
            throw new NotImplementedException();
        }

        public bool UpdateDataCollection(List<DataCollectionModel> listDataCollectionModels)
        {
            throw new NotImplementedException();
        }

        public bool UpdateMachineState(DataCollectionModel dataCollectionModel)
        {
            throw new NotImplementedException();
        }

        public bool UpdateManHours(ManHours manHours)
        {
            throw new NotImplementedException();
        }

        public void UploadWeighingRecord(WorkOrderCompletionModel workOrderCompletionModel)
        {
            throw new NotImplementedException();
        }
    }
}
