using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlConnector;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_Process : DalBase
    {
        private const string EntryColumns = "ProcNo, ActionID, MixingTime, MixingTemp, RotateSpeed, Pressure, PlatformID, ClosingConditionID, TurningTimes, RisingTime, FallingTime";

        private const string EntryValues = "@ProcNo, @ActionID, @MixingTime, @MixingTemp, @RotateSpeed, @Pressure, @PlatformID, @ClosingConditionID, @TurningTimes, @RisingTime, @FallingTime";

        private static MySqlParameter[] EntryParameters(ProcessEntryModel pem)
        {
            return new[] { P("@ProcNo", pem.ProcNo), P("@ActionID", pem.ActionID), P("@MixingTime", pem.MixingTime), P("@MixingTemp", pem.MixingTemp),
                P("@RotateSpeed", pem.RotateSpeed), P("@Pressure", pem.Pressure), P("@PlatformID", pem.PlatformID), P("@ClosingConditionID", pem.ClosingConditionID),
                P("@TurningTimes", pem.TurningTimes), P("@RisingTime", pem.RisingTime), P("@FallingTime", pem.FallingTime) };
        }

        public D_Process()
        {
        }

        public D_Process(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// Adds the process with its steps (ltProcessEntry).
        /// </summary>
        public void AddProcess(ProcessModel pm)
        {
            InTransaction(execute =>
            {
                execute("INSERT INTO Process (ProcCode, ProcNum, IsValid, EditTime) VALUES (@ProcCode, @ProcNum, @IsValid, @EditTime)",
                    new[] { P("@ProcCode", pm.ProcCode), P("@ProcNum", pm.ProcNum), P("@IsValid", pm.IsValid), P("@EditTime", pm.EditTime) });
                foreach (ProcessEntryModel pem in pm.ltProcessEntry ?? new List<ProcessEntryModel>())
                    execute("INSERT INTO ProcessEntry (ProcID, " + EntryColumns + ") SELECT id, " + EntryValues + " FROM Process WHERE ProcCode = @ProcCode",
                        EntryParameters(pem).Concat(new[] { P("@ProcCode", pm.ProcCode) }).ToArray());
            });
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
            return Query("SELECT id, ProcCode, ProcNum, IsValid, FeedType, EditTime FROM Process ORDER BY ProcCode");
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
