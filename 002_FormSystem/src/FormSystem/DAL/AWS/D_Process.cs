using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_Process : DalBase
    {
        public D_Process()
        {
        }

        public D_Process(string connectionString)
            : base(connectionString)
        {
        }

        public void AddProcess(ProcessModel pm)
        {
            throw new NotImplementedException();
        }

        public bool AddProcessDataCollection(List<ProcessDataCollectionModel> ListprocessDataCollectionModels, bool isuserMysql)
        {
            throw new NotImplementedException();
        }

        public void AddProcessEntryNo(ProcessEntryModel pem)
        {
            throw new NotImplementedException();
        }

        public bool AddProcessTypeRecord(List<ProcessTypeRecordModel> ListProcessTypeRecordModels, bool isuserMysql)
        {
            throw new NotImplementedException();
        }

        public void AddTRS_DataCollection(TRS_DataCollection TRS_D)
        {
            throw new NotImplementedException();
        }

        public void AddTRS_Parameter(TRS_Parameter TRS_Param)
        {
            throw new NotImplementedException();
        }

        public void AddTRS_StepData(TRS_StepData sd)
        {
            throw new NotImplementedException();
        }

        public bool CanDeleteProcess(ProcessModel pm)
        {
            throw new NotImplementedException();
        }

        public void DeletePossibleProcessRemains(string WorkOrderNo, int Batch)
        {
            throw new NotImplementedException();
        }

        public void DeleteProcess(ProcessModel pm)
        {
            throw new NotImplementedException();
        }

        public DataTable GetProcess()
        {
            throw new NotImplementedException();
        }

        public DataTable GetProcessConfig()
        {
            throw new NotImplementedException();
        }

        public DataTable GetProcessEntry(ProcessEntryModel pem)
        {
            throw new NotImplementedException();
        }

        public DataSet GetWorkOrderMixerProcess(string[] strWOrkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataSet GetWorkOrderMixerProcess(string[] strWOrkOrderNo, string LanguageCode)
        {
            throw new NotImplementedException();
        }

        public DataSet GetWorkOrderProcess(string[] strWOrkOrderNo, string LanguageCode)
        {
            throw new NotImplementedException();
        }

        public bool IsProcessCodeExisting(ProcessModel pm)
        {
            throw new NotImplementedException();
        }

        public void SaveProcessEntry(DataTable dt, DataGridView dgv)
        {
            throw new NotImplementedException();
        }
    }
}
