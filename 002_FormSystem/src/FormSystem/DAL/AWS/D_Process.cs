/*
 * Data access for mixing processes and for the process data a mixer records per batch. A process
 * is a Process row with steps in ProcessEntry, ordered by ProcNo; the shared column and parameter
 * lists keep every step insert and select aligned. Adding or deleting a process, and storing batch
 * data, send several statements through one InTransaction callback. PerOrder turns per-order step
 * queries into one DataSet with action names from D_WordBank_XML. DeletePossibleProcessRemains
 * clears a batch's rows from BatchTables unless WorkOrderCompletion shows the batch done.
 */
using System;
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
        /// <summary>
        /// The inserts pair StepColumns with StepValues by position, so both must name the same ten
        /// fields in the same order.
        /// </summary>
        private const string StepColumns = "ActionID, MixingTime, MixingTemp, RotateSpeed, Pressure, PlatformID, ClosingConditionID, TurningTimes, RisingTime, FallingTime";

        private const string StepValues = "@ActionID, @MixingTime, @MixingTemp, @RotateSpeed, @Pressure, @PlatformID, @ClosingConditionID, @TurningTimes, @RisingTime, @FallingTime";

        /// <summary>
        /// ProcNo leads the step fields here. GetProcessEntry, SaveProcessEntry and every step
        /// insert share this list, so a new step field must be added to StepColumns, StepValues and
        /// EntryParameters together.
        /// </summary>
        private const string EntryColumns = "ProcNo, " + StepColumns;

        private const string EntryValues = "@ProcNo, " + StepValues;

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
                // The process row goes in first so the step inserts below can look up its id by
                // ProcCode.
                execute("INSERT INTO Process (ProcCode, ProcNum, IsValid, EditTime) VALUES (@ProcCode, @ProcNum, @IsValid, @EditTime)",
                    new[] { P("@ProcCode", pm.ProcCode), P("@ProcNum", pm.ProcNum), P("@IsValid", pm.IsValid), P("@EditTime", pm.EditTime) });
                // A null ltProcessEntry counts as no steps. Each step takes its ProcID from the
                // Process rows with this ProcCode and keeps its own pem.ProcNo. If two processes
                // shared the code, each step would be inserted once per match.
                foreach (ProcessEntryModel pem in pm.ltProcessEntry ?? new List<ProcessEntryModel>())
                    execute("INSERT INTO ProcessEntry (ProcID, " + EntryColumns + ") SELECT id, " + EntryValues + " FROM Process WHERE ProcCode = @ProcCode",
                        EntryParameters(pem).Concat(new[] { P("@ProcCode", pm.ProcCode) }).ToArray());
            });
        }

        /// <summary>
        /// The library's processes: one per code.
        /// </summary>
        public DataTable GetProcess()
        {
            return Query("SELECT id, ProcCode, ProcNum, IsValid, FeedType, EditTime FROM Process ORDER BY ProcCode");
        }

        public bool IsProcessCodeExisting(ProcessModel pm)
        {
            return Exists("SELECT 1 FROM Process WHERE ProcCode = @ProcCode", P("@ProcCode", pm.ProcCode));
        }

        /// <summary>
        /// Not while a recipe, and so a work order of it, mixes by the process (pm.id).
        /// </summary>
        public bool CanDeleteProcess(ProcessModel pm)
        {
            // Only Formula.ProcessID is checked; work orders are not queried, and LIMIT 1 stops at
            // the first referencing recipe.
            return !Exists("SELECT 1 FROM Formula WHERE ProcessID = @id LIMIT 1", P("@id", pm.id));
        }

        /// <summary>
        /// Deletes the process (pm.id) with its steps.
        /// </summary>
        public void DeleteProcess(ProcessModel pm)
        {
            InTransaction(execute =>
            {
                // Steps are removed before the process row so none is left pointing at a deleted
                // id. This method does not call CanDeleteProcess itself.
                execute("DELETE FROM ProcessEntry WHERE ProcID = @id", new[] { P("@id", pm.id) });
                execute("DELETE FROM Process WHERE id = @id", new[] { P("@id", pm.id) });
            });
        }

        /// <summary>
        /// The process configuration: the actions, conditions and platforms a step may name.
        /// </summary>
        public DataTable GetProcessConfig()
        {
            // Delegates to D_WordBank_XML using this instance's connection string.
            return new D_WordBank_XML(ConnectionString).GetProcessConfig();
        }

        /// <summary>
        /// The steps of one process (pem.ProcID), in order.
        /// </summary>
        public DataTable GetProcessEntry(ProcessEntryModel pem)
        {
            // Sorting by id after ProcNo keeps steps with equal ProcNo in insert order.
            return Query("SELECT id, ProcID, " + EntryColumns + " FROM ProcessEntry WHERE ProcID = @ProcID ORDER BY ProcNo, id", P("@ProcID", pem.ProcID));
        }

        /// <summary>
        /// A new step at the end of the process pem.ProcID.
        /// </summary>
        public void AddProcessEntryNo(ProcessEntryModel pem)
        {
            // The new ProcNo is worked out in the same statement. With steps numbered 1 to 4 it
            // becomes 5. With no steps, MAX gives null, IFNULL turns it into 0, and the step
            // becomes 1. The aggregate always yields one row to insert. pem.ProcNo is passed but
            // unused, because only StepValues appears here.
            Execute("INSERT INTO ProcessEntry (ProcID, " + EntryColumns + ") SELECT @ProcID, IFNULL(MAX(ProcNo), 0) + 1, " + StepValues +
                " FROM ProcessEntry WHERE ProcID = @ProcID", EntryParameters(pem).Concat(new[] { P("@ProcID", pem.ProcID) }).ToArray());
        }

        public void SaveProcessEntry(DataTable dt, DataGridView dgv)
        {
            // Gives DalBase's SaveTable the edited table, its grid and the ProcessEntry select
            // that describes the table's shape.
            SaveTable(dt, dgv, "SELECT id, ProcID, " + EntryColumns + " FROM ProcessEntry");
        }

        /// <summary>
        /// One table per order (named after it): the steps that sql gives for it, each with the
        /// name of its action in that language.
        /// </summary>
        private DataSet PerOrder(string sql, string[] workOrderNos, string languageCode)
        {
            // The id-to-name map is loaded once for the language and reused for every order.
            Dictionary<int, string> names = D_WordBank_XML.ProcessTexts(languageCode);
            DataSet ds = new DataSet();
            foreach (string workOrderNo in workOrderNos)
            {
                // One query per order number. An order with no steps still adds an empty table.
                DataTable dt = Query(sql, P("@WorkOrderNo", workOrderNo));
                // Tables are named by order number, so a number repeated in workOrderNos makes
                // ds.Tables.Add throw a DuplicateNameException.
                dt.TableName = workOrderNo;
                dt.Columns.Add("ActionName");
                foreach (DataRow dr in dt.Rows)
                {
                    string name;
                    // A null ActionID, or one absent from names, gets an empty name instead of
                    // failing. For example, ActionID 3 with no entry 3 gives "".
                    dr["ActionName"] = dr["ActionID"] != DBNull.Value && names.TryGetValue(Convert.ToInt32(dr["ActionID"]), out name) ? name : "";
                }
                ds.Tables.Add(dt);
            }
            return ds;
        }

        /// <summary>
        /// Per order: the steps of the library process its recipe mixes by.
        /// </summary>
        public DataSet GetWorkOrderProcess(string[] strWOrkOrderNo, string LanguageCode)
        {
            // Replace adds "e." to every column after the first, and the literal "e." before it
            // covers ProcNo. The result is e.ProcNo, e.ActionID, through e.FallingTime.
            return PerOrder("SELECT w.WorkOrderNo, e.id, e.ProcID, e." + EntryColumns.Replace(", ", ", e.") + " FROM WorkOrder w JOIN Formula f ON f.GUID = w.FormulaGUID " +
                "JOIN ProcessEntry e ON e.ProcID = f.ProcessID WHERE w.WorkOrderNo = @WorkOrderNo ORDER BY e.ProcNo, e.id", strWOrkOrderNo, LanguageCode);
        }

        /// <summary>
        /// Per order: its recipe's mixer steps, high-speed then low-speed, in the language in use.
        /// </summary>
        public DataSet GetWorkOrderMixerProcess(string[] strWOrkOrderNo)
        {
            // Uses D_WordBank_XML.LanguageInUse as the language.
            return GetWorkOrderMixerProcess(strWOrkOrderNo, D_WordBank_XML.LanguageInUse);
        }

        public DataSet GetWorkOrderMixerProcess(string[] strWOrkOrderNo, string LanguageCode)
        {
            // Reads the recipe's own FormulaProcess rows, not the library ProcessEntry steps. Rows
            // are sorted by HighLow, then by SN within each group.
            return PerOrder("SELECT w.WorkOrderNo, p.id, p.HighLow, p.SN, p.ActionID, p.MixingTime, p.MixingTemp, p.RotateSpeed, p.Pressure, p.PlatformID, " +
                "p.ClosingConditionID, p.TurningTimes, p.RisingTime, p.FallingTime FROM WorkOrder w JOIN FormulaProcess p ON p.FormulaGUID = w.FormulaGUID " +
                "WHERE w.WorkOrderNo = @WorkOrderNo ORDER BY p.HighLow, p.SN", strWOrkOrderNo, LanguageCode);
        }

        /// <summary>
        /// Stores the values; the database is MariaDB whichever isuserMysql says.
        /// </summary>
        public bool AddProcessDataCollection(List<ProcessDataCollectionModel> ListprocessDataCollectionModels, bool isuserMysql)
        {
            InTransaction(execute =>
            {
                // A CreateTime left at DateTime.MinValue is stored as the current time; any other
                // value is stored as given.
                foreach (ProcessDataCollectionModel m in ListprocessDataCollectionModels)
                    execute("INSERT INTO ProcessDataCollection (WorkOrderNo, LineID, Batch, ProcessType, MachineType, AttributeID, AttributeName, AttributeValue, CreateTime) " +
                        "VALUES (@WorkOrderNo, @LineID, @Batch, @ProcessType, @MachineType, @AttributeID, @AttributeName, @AttributeValue, @CreateTime)",
                        new[] { P("@WorkOrderNo", m.WorkOrderNo), P("@LineID", m.LineID), P("@Batch", m.Batch), P("@ProcessType", m.ProcessType), P("@MachineType", m.MachineType),
                            P("@AttributeID", m.AttributeID), P("@AttributeName", m.AttributeName), P("@AttributeValue", m.AttributeValue),
                            P("@CreateTime", m.CreateTime == DateTime.MinValue ? DateTime.Now : m.CreateTime) });
            });
            // Nothing in this method returns false, so the result is always true once
            // InTransaction returns.
            return true;
        }

        /// <summary>
        /// Stores the events; the database is MariaDB whichever isuserMysql says.
        /// </summary>
        public bool AddProcessTypeRecord(List<ProcessTypeRecordModel> ListProcessTypeRecordModels, bool isuserMysql)
        {
            InTransaction(execute =>
            {
                // Unlike AddProcessDataCollection, this stores CreateTime exactly as given,
                // DateTime.MinValue included.
                foreach (ProcessTypeRecordModel m in ListProcessTypeRecordModels)
                    execute("INSERT INTO ProcessTypeRecord (WorkOrderNo, Batch, ProcessType, ProcessSN, AttributeGroup, AttributeID, AttributeName, AttributeValue, " +
                        "AttributeTime, CreateTime) VALUES (@WorkOrderNo, @Batch, @ProcessType, @ProcessSN, @AttributeGroup, @AttributeID, @AttributeName, @AttributeValue, " +
                        "@AttributeTime, @CreateTime)",
                        new[] { P("@WorkOrderNo", m.WorkOrderNo), P("@Batch", m.Batch), P("@ProcessType", m.ProcessType), P("@ProcessSN", m.ProcessSN),
                            P("@AttributeGroup", m.AttributeGroup), P("@AttributeID", m.AttributeID), P("@AttributeName", m.AttributeName),
                            P("@AttributeValue", m.AttributeValue), P("@AttributeTime", m.AttributeTime), P("@CreateTime", m.CreateTime) });
            });
            return true;
        }

        /// <summary>
        /// Each of the three TRS writers runs a single Execute per call outside any transaction and
        /// stores CreateTime as given. Their tables are in BatchTables, so
        /// DeletePossibleProcessRemains clears them for an unfinished batch.
        /// </summary>
        public void AddTRS_Parameter(TRS_Parameter TRS_Param)
        {
            Execute("INSERT INTO TRS_Parameter (WorkOrderNo, Batch, ParamName, ParamValue, CreateTime) VALUES (@WorkOrderNo, @Batch, @ParamName, @ParamValue, @CreateTime)",
                P("@WorkOrderNo", TRS_Param.WorkOrderNo), P("@Batch", TRS_Param.Batch), P("@ParamName", TRS_Param.ParamName), P("@ParamValue", TRS_Param.ParamValue),
                P("@CreateTime", TRS_Param.CreateTime));
        }

        public void AddTRS_DataCollection(TRS_DataCollection TRS_D)
        {
            Execute("INSERT INTO TRS_DataCollection (WorkOrderNo, Batch, AttributeID, AttributeValue, CreateTime) VALUES (@WorkOrderNo, @Batch, @AttributeID, @AttributeValue, @CreateTime)",
                P("@WorkOrderNo", TRS_D.WorkOrderNo), P("@Batch", TRS_D.Batch), P("@AttributeID", TRS_D.AttributeID), P("@AttributeValue", TRS_D.AttributeValue),
                P("@CreateTime", TRS_D.CreateTime));
        }

        public void AddTRS_StepData(TRS_StepData sd)
        {
            Execute("INSERT INTO TRS_StepData (WorkOrderNo, Batch, StepNo, StepTime, Temperature, Power, Energy, RotateSpeed, Pressure, CreateTime) " +
                "VALUES (@WorkOrderNo, @Batch, @StepNo, @StepTime, @Temperature, @Power, @Energy, @RotateSpeed, @Pressure, @CreateTime)",
                P("@WorkOrderNo", sd.WorkOrderNo), P("@Batch", sd.Batch), P("@StepNo", sd.StepNo), P("@StepTime", sd.StepTime), P("@Temperature", sd.Temperature),
                P("@Power", sd.Power), P("@Energy", sd.Energy), P("@RotateSpeed", sd.RotateSpeed), P("@Pressure", sd.Pressure), P("@CreateTime", sd.CreateTime));
        }

        /// <summary>
        /// The tables where the mixer's process data of a batch is stored.
        /// </summary>
        private static readonly string[] BatchTables = { "ProcessDataCollection", "ProcessTypeRecord", "TRS_Parameter", "TRS_DataCollection", "TRS_StepData" };

        /// <summary>
        /// Removes the batch's stored process data when the batch was not completed (no
        /// WorkOrderCompletion row); keeps it when it was.
        /// </summary>
        public void DeletePossibleProcessRemains(string WorkOrderNo, int Batch)
        {
            InTransaction(execute =>
            {
                // Every DELETE repeats the NOT EXISTS test, so all five tables are cleared or kept
                // on the same completion check. For example, order A batch 3 with no completion
                // row loses its rows in every table, while batch 2 with a completion row keeps
                // them.
                foreach (string table in BatchTables)
                    execute("DELETE FROM " + table + " WHERE WorkOrderNo = @WorkOrderNo AND Batch = @Batch " +
                        "AND NOT EXISTS (SELECT 1 FROM WorkOrderCompletion c WHERE c.WorkOrderNo = @WorkOrderNo AND c.Batch = @Batch)",
                        new[] { P("@WorkOrderNo", WorkOrderNo), P("@Batch", Batch) });
            });
        }
    }
}
