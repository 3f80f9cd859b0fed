/*
 * Writes the weighing station's records to MySQL: live scale readings, finished weighings with
 * their stock deductions, batch completions, process data, machine states, man-hours and scale
 * calibrations. Two helpers turn a model into named parameters once, and several statements share
 * each array. Writes of a list go through InTransaction, whose execute callback runs each
 * statement, while single rows use Execute. AddWeighingRecord and AddWorkOrderCompletion also run
 * statements from D_BucketStockAdjust and D_WorkOrder, so bucket stock and order counters change
 * with the records. UploadWeighingRecord reads a finished batch here and copies it to the MES
 * database through a second instance on that connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FormSystem.Model;
using FormSystem.Model.AWS;
using MySqlConnector;

namespace FormSystem.DAL.AWS
{
    public class D_WeighingRecord : DalBase
    {
        /// <summary>
        /// The name of the MES database's connection string in the config file.
        /// </summary>
        public const string MesConnectionName = "MES";

        /// <summary>
        /// One table holds three kinds of live rows, told apart by RecordType ("Scale", "Rubber" or
        /// "RubberBarcode"); CreateTime comes from the server clock, not the model.
        /// </summary>
        private const string RealTimeSql = "INSERT INTO RealTimeWeighingRecord (RecordType, WorkOrderNo, ScaleNo, ChannelNo, Batch, StepNo, WeighingValue, " +
            "BucketNo, AreaNo, MaterialNo, Barcode, MeasurementIndex, IsLastMeter, CreateTime) VALUES (@RecordType, @WorkOrderNo, @ScaleNo, @ChannelNo, @Batch, " +
            "@StepNo, @WeighingValue, @BucketNo, @AreaNo, @MaterialNo, @Barcode, @MeasurementIndex, @IsLastMeter, NOW())";

        /// <summary>
        /// Unlike the real-time insert, CreateTime comes from the model, so the caller decides the
        /// row's time.
        /// </summary>
        private const string DataCollectionSql = "INSERT INTO DataCollection (WorkOrderNo, LineID, Batch, ProcessType, MachineType, AttributeID, AttributeName, " +
            "AttributeValue, DischargeTemp, CreateTime) VALUES (@WorkOrderNo, @LineID, @Batch, @ProcessType, @MachineType, @AttributeID, @AttributeName, " +
            "@AttributeValue, @DischargeTemp, @CreateTime)";

        public D_WeighingRecord()
        {
        }

        /// <summary>
        /// UploadWeighingRecord uses this constructor to reach the MES database with the same
        /// class.
        /// </summary>
        public D_WeighingRecord(string connectionString)
            : base(connectionString)
        {
        }

        private static MySqlParameter[] WeighingValues(string recordType, WeighingRecordModel m)
        {
            return new[] { P("@RecordType", recordType), P("@WorkOrderNo", m.WorkOrderNo), P("@ScaleNo", m.ScaleNo), P("@ChannelNo", m.ChannelNo), P("@Batch", m.Batch),
                P("@StepNo", m.StepNo), P("@WeighingValue", m.WeighingValue), P("@BucketNo", m.BucketNo), P("@BucketGroupNo", m.BucketGroupNo), P("@AreaNo", m.AreaNo),
                P("@MaterialNo", m.MaterialNo), P("@Barcode", m.Barcode), P("@MeasurementIndex", m.MeasurementIndex), P("@IsLastMeter", m.isLastMeter),
                P("@StartTime", m.StartTime), P("@HighSpeedTime", m.HighSpeedTime), P("@LowSpeedTime", m.LowSpeedTime), P("@OperatorID", m.OperatorID) };
        }

        /// <summary>
        /// Shared by the DataCollection insert and update, the RubberTemperature insert and the
        /// MachineState upsert, each of which reads only some of these names.
        /// </summary>
        private static MySqlParameter[] CollectionValues(DataCollectionModel m)
        {
            return new[] { P("@WorkOrderNo", m.WorkOrderNo), P("@LineID", m.LineID), P("@Batch", m.Batch), P("@ProcessType", m.ProcessType), P("@MachineType", m.MachineType),
                P("@AttributeID", m.AttributeID), P("@AttributeName", m.AttributeName), P("@AttributeValue", m.AttributeValue), P("@DischargeTemp", m.DischargeTemp),
                P("@CreateTime", m.CreateTime) };
        }

        /// <summary>
        /// What a bucket scale reads while it weighs.
        /// </summary>
        public bool AddRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            // True when the insert reports at least one affected row.
            return Execute(RealTimeSql, WeighingValues("Scale", weighingRecordModel)) > 0;
        }

        /// <summary>
        /// What the rubber scale reads while it weighs.
        /// </summary>
        public bool AddRubberRealTimeWeighingRecord(WeighingRecordModel weighingRecordModel)
        {
            return Execute(RealTimeSql, WeighingValues("Rubber", weighingRecordModel)) > 0;
        }

        /// <summary>
        /// The barcode of the material put on the rubber scale.
        /// </summary>
        public bool AddRubberBarcode(WeighingRecordModel weighingRecordModel)
        {
            return Execute(RealTimeSql, WeighingValues("RubberBarcode", weighingRecordModel)) > 0;
        }

        /// <summary>
        /// Records the weighings, all or none; each weighed material leaves the stock of its bucket
        /// (area and bucket number), except what the rubber scale weighed (BucketNo 0).
        /// </summary>
        public bool AddWeighingRecord(List<WeighingRecordModel> listWeighingRecordModels)
        {
            // Bucket IDs are looked up before the transaction opens, one per model, so that
            // buckets[i] lines up with listWeighingRecordModels[i].
            D_BucketStockAdjust stock = new D_BucketStockAdjust(ConnectionString);
            // Rubber-scale weighings (BucketNo 0) get a placeholder 0 and are never looked up; the
            // others are found by area and bucket number, the bucket number passed as text.
            List<int> buckets = listWeighingRecordModels.ConvertAll(m => m.BucketNo == 0 ? 0
                : stock.BucketID("AreaNo = @AreaNo AND BucketNo = @BucketNo", P("@AreaNo", m.AreaNo), P("@BucketNo", m.BucketNo.ToString())));
            InTransaction(execute =>
            {
                for (int i = 0; i < listWeighingRecordModels.Count; i++)
                {
                    WeighingRecordModel m = listWeighingRecordModels[i];
                    // WeighingValues(null, m) supplies no record type because this insert has no
                    // RecordType column.
                    execute("INSERT INTO WeighingRecord (WorkOrderNo, ScaleNo, ChannelNo, Batch, StepNo, WeighingValue, BucketNo, BucketGroupNo, AreaNo, MaterialNo, " +
                        "Barcode, StartTime, HighSpeedTime, LowSpeedTime, OperatorID, CreateTime) VALUES (@WorkOrderNo, @ScaleNo, @ChannelNo, @Batch, @StepNo, " +
                        "@WeighingValue, @BucketNo, @BucketGroupNo, @AreaNo, @MaterialNo, @Barcode, @StartTime, @HighSpeedTime, @LowSpeedTime, @OperatorID, NOW())",
                        WeighingValues(null, m));
                    // The weighed amount leaves the bucket as a negative move: 12.5 weighed from
                    // area A, bucket 3 moves -12.5 on that bucket's ID, tagged "Weighing" with the
                    // operator.
                    if (m.BucketNo != 0)
                        D_BucketStockAdjust.MoveStock(execute, buckets[i], -m.WeighingValue, "Weighing", m.OperatorID);
                }
            });
            // The result is true whenever InTransaction returns; it does not report how many rows
            // were written.
            return true;
        }

        /// <summary>
        /// Records the finished batch; the order's finished batches and weight grow.
        /// </summary>
        public bool AddWorkOrderCompletion(WorkOrderCompletionModel workOrderCompletionModel)
        {
            WorkOrderCompletionModel m = workOrderCompletionModel;
            InTransaction(execute =>
            {
                // An unset CreateTime (DateTime.MinValue) is replaced by the local time now.
                execute("INSERT INTO WorkOrderCompletion (WorkOrderNo, Batch, BatchWeight, CreateTime) VALUES (@WorkOrderNo, @Batch, @BatchWeight, @CreateTime)",
                    new[] { P("@WorkOrderNo", m.WorkOrderNo), P("@Batch", m.Batch), P("@BatchWeight", m.BatchWeight),
                        P("@CreateTime", m.CreateTime == DateTime.MinValue ? DateTime.Now : m.CreateTime) });
                // In the same transaction, the order's FinishBatchNum grows by one and
                // FinishWeight by BatchWeight (null counts as 0), and OrderState becomes
                // ProBatchUpt, so the completion row and the counters move together.
                execute(D_WorkOrder.FinishBatchSql, D_WorkOrder.FinishBatchParameters(m.WorkOrderNo, m.BatchWeight));
            });
            return true;
        }

        /// <summary>
        /// Sends the finished batch and its weighings to the MES.
        /// </summary>
        public void UploadWeighingRecord(WorkOrderCompletionModel workOrderCompletionModel)
        {
            // Reads this batch's weighings from the local database before the MES transaction
            // starts, in the order they were written.
            DataTable weighings = Query("SELECT MaterialNo, WeighingValue FROM WeighingRecord WHERE WorkOrderNo = @WorkOrderNo AND Batch = @Batch ORDER BY id",
                P("@WorkOrderNo", workOrderCompletionModel.WorkOrderNo), P("@Batch", workOrderCompletionModel.Batch));
            // A second instance on the MES connection string runs the writes, so the batch report
            // and its weighing rows go in within one MES transaction; the local read is not part
            // of it.
            new D_WeighingRecord(ConnectionStringOf(MesConnectionName)).InTransaction(execute =>
            {
                // The batch report row is written first; with no weighings found, it is the only
                // row sent.
                execute("INSERT INTO MES_BatchReport (WorkOrderNo, Batch, BatchWeight, ReportTime) VALUES (@WorkOrderNo, @Batch, @BatchWeight, NOW())",
                    new[] { P("@WorkOrderNo", workOrderCompletionModel.WorkOrderNo), P("@Batch", workOrderCompletionModel.Batch), P("@BatchWeight", workOrderCompletionModel.BatchWeight) });
                // One MES row per local weighing, carrying its material and weighed value under
                // the batch's order number and batch.
                foreach (DataRow dr in weighings.Rows)
                    execute("INSERT INTO MES_WeighingRecord (WorkOrderNo, Batch, MaterialNo, WeighingValue, ReportTime) VALUES (@WorkOrderNo, @Batch, @MaterialNo, @WeighingValue, NOW())",
                        new[] { P("@WorkOrderNo", workOrderCompletionModel.WorkOrderNo), P("@Batch", workOrderCompletionModel.Batch), P("@MaterialNo", dr["MaterialNo"]),
                            P("@WeighingValue", dr["WeighingValue"]) });
            });
        }

        public bool AddWeighingRecheckRecord(List<WeighingRecheckRecordModel> listWeighingRecheckRecordModels)
        {
            InTransaction(execute =>
            {
                foreach (WeighingRecheckRecordModel m in listWeighingRecheckRecordModels)
                    execute("INSERT INTO WeighingRecheckRecord (WorkOrderNo, ScaleNo, StepNo, Batch, SettingValue, WeighingValue, RecheckingValue, IsValid, RecheckingTime) " +
                        "VALUES (@WorkOrderNo, @ScaleNo, @StepNo, @Batch, @SettingValue, @WeighingValue, @RecheckingValue, @IsValid, @RecheckingTime)",
                        new[] { P("@WorkOrderNo", m.WorkOrderNo), P("@ScaleNo", m.ScaleNo), P("@StepNo", m.StepNo), P("@Batch", m.Batch), P("@SettingValue", m.SettingValue),
                            P("@WeighingValue", m.WeighingValue), P("@RecheckingValue", m.RecheckingValue), P("@IsValid", m.IsValid), P("@RecheckingTime", m.RecheckingTime) });
            });
            return true;
        }

        public bool AddDataCollection(List<DataCollectionModel> listDataCollectionModels)
        {
            InTransaction(execute =>
            {
                foreach (DataCollectionModel m in listDataCollectionModels)
                    execute(DataCollectionSql, CollectionValues(m));
            });
            return true;
        }

        /// <summary>
        /// Stores the new value (and discharge temperature) of the rows AddDataCollection wrote
        /// for the same order, batch, machine type and attribute.
        /// </summary>
        public bool UpdateDataCollection(List<DataCollectionModel> listDataCollectionModels)
        {
            int updated = 0;
            InTransaction(execute =>
            {
                // Rows are matched on order, batch, machine type and attribute, so every matching
                // row takes the new value; LineID, AttributeName and CreateTime in the parameters
                // are not used here.
                foreach (DataCollectionModel m in listDataCollectionModels)
                    updated += execute("UPDATE DataCollection SET AttributeValue = @AttributeValue, DischargeTemp = @DischargeTemp WHERE WorkOrderNo = @WorkOrderNo " +
                        "AND Batch = @Batch AND MachineType = @MachineType AND AttributeID = @AttributeID", CollectionValues(m));
            });
            // False when no row matched in any item, such as when AddDataCollection never wrote
            // that key or the list is empty.
            return updated > 0;
        }

        public bool AddRubberTemperature(List<DataCollectionModel> listDataCollectionModels)
        {
            InTransaction(execute =>
            {
                foreach (DataCollectionModel m in listDataCollectionModels)
                    execute("INSERT INTO RubberTemperature (LineID, MachineType, AttributeID, AttributeName, AttributeValue, CreateTime) " +
                        "VALUES (@LineID, @MachineType, @AttributeID, @AttributeName, @AttributeValue, @CreateTime)", CollectionValues(m));
            });
            return true;
        }

        /// <summary>
        /// The machine's (line and machine type) state now.
        /// </summary>
        public bool UpdateMachineState(DataCollectionModel dataCollectionModel)
        {
            // When the insert hits an existing key, that row is updated in place, so the table
            // keeps the latest state rather than a history.
            return Execute("INSERT INTO MachineState (LineID, MachineType, AttributeID, AttributeValue, WorkOrderNo, UpdateTime) " +
                "VALUES (@LineID, @MachineType, @AttributeID, @AttributeValue, @WorkOrderNo, NOW()) ON DUPLICATE KEY UPDATE AttributeID = @AttributeID, " +
                "AttributeValue = @AttributeValue, WorkOrderNo = @WorkOrderNo, UpdateTime = NOW()", CollectionValues(dataCollectionModel)) > 0;
        }

        public bool AddManHours(ManHours manHours)
        {
            // A null BeginTime falls back to the local time now.
            return Execute("INSERT INTO ManHours (Corp, MachineID, WorkOrderNo, Batch, GroupID, BeginTime) VALUES (@Corp, @MachineID, @WorkOrderNo, @Batch, @GroupID, @BeginTime)",
                P("@Corp", manHours.Corp), P("@MachineID", manHours.MachineID), P("@WorkOrderNo", manHours.WorkOrderNo), P("@Batch", manHours.Batch),
                P("@GroupID", manHours.GroupID), P("@BeginTime", manHours.BeginTime ?? DateTime.Now)) > 0;
        }

        /// <summary>
        /// Closes the open entry of the machine, order and batch: its end time, and its minutes
        /// rounded with AddSeconds (30: to the nearest minute).
        /// </summary>
        public bool UpdateManHours(ManHours manHours)
        {
            // Null-safe equality (<=>) lets a null MachineID, WorkOrderNo or Batch match rows
            // holding null, and every open row that matches is closed. Minutes example: begin
            // 10:00:00 and end 10:14:45 give 885 seconds; with AddSeconds 30, (885 + 30) / 60 =
            // 15.25, floored to 15; with 0, 14.75 floors to 14.
            return Execute("UPDATE ManHours SET EndTime = @EndTime, Minutes = FLOOR((TIMESTAMPDIFF(SECOND, BeginTime, @EndTime) + @AddSeconds) / 60) " +
                "WHERE MachineID <=> @MachineID AND WorkOrderNo <=> @WorkOrderNo AND Batch <=> @Batch AND EndTime IS NULL",
                P("@EndTime", manHours.EndTime ?? DateTime.Now), P("@AddSeconds", manHours.AddSeconds), P("@MachineID", manHours.MachineID),
                P("@WorkOrderNo", manHours.WorkOrderNo), P("@Batch", manHours.Batch)) > 0;
        }

        public void AddAutoCheckScaleRecord(List<AutoCalibrateScaleModel> AutoCalibrateScaleModels)
        {
            InTransaction(execute =>
            {
                // CalibrateState is stored as its integer value.
                foreach (AutoCalibrateScaleModel m in AutoCalibrateScaleModels)
                    execute("INSERT INTO AutoCalibrateScale (ScaleNo, CalibrateType, StandardWeight, ActualWeight, CalibrateState, CalibrateTime) " +
                        "VALUES (@ScaleNo, @CalibrateType, @StandardWeight, @ActualWeight, @CalibrateState, @CalibrateTime)",
                        new[] { P("@ScaleNo", m.ScaleNo), P("@CalibrateType", m.CalibrateType), P("@StandardWeight", m.StandardWeight), P("@ActualWeight", m.ActualWeight),
                            P("@CalibrateState", (int)m.CalibrateState), P("@CalibrateTime", m.CalibrateTime) });
            });
        }

        /// <summary>
        /// The calibrations of the type (every type when empty) between the times.
        /// </summary>
        public DataTable GetAutoCheckScaleRecord(string CalibrateType, DateTime FromTime, DateTime ToTime)
        {
            // BETWEEN includes both FromTime and ToTime; a null CalibrateType is passed as empty,
            // which turns the type filter off.
            return Query("SELECT id, ScaleNo, CalibrateType, StandardWeight, ActualWeight, CalibrateState, CalibrateTime FROM AutoCalibrateScale " +
                "WHERE (@CalibrateType = '' OR CalibrateType = @CalibrateType) AND CalibrateTime BETWEEN @FromTime AND @ToTime ORDER BY CalibrateTime, id",
                P("@CalibrateType", CalibrateType ?? ""), P("@FromTime", FromTime), P("@ToTime", ToTime));
        }
    }
}
