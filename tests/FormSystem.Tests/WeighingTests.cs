/*
 * Integration tests that pass weighing, batch completion, data collection, man-hour and
 * calibration records through the weighing and packing business classes. They then check the
 * stored rows with direct parameterised SQL. Work orders, parts and buckets come from helpers in
 * the material and formula tests. Most rows are keyed by a unique work order number, so counts see
 * only this test's data. The MES tables are in the separate formsystem_mes schema. The static
 * Mtd.MESExist flag decides whether completion writes there, and the test sets it back to false in
 * a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using FormSystem.BLL.AWS;
using FormSystem.Model;
using FormSystem.Model.AWS;
using MySqlConnector;
using Xunit;

namespace FormSystem.Tests
{
    [Collection("db")]
    public class WeighingTests
    {
        private readonly B_WeighingRecord weighing = new B_WeighingRecord(Db.ConnectionString);

        private static long Count(string sql, string value)
        {
            return Convert.ToInt64(Db.Scalar(sql, new MySqlParameter("@v", value)));
        }

        [Fact]
        public void Weighings_AreRecordedAndTakeTheMaterialFromItsBucket()
        {
            string part = MaterialTests.NewPart();
            // A random six-digit bucket number avoids clashing with existing buckets. Its id is
            // then looked up from the tank list by that number.
            string bucketNo = new Random().Next(100000, 1000000).ToString();
            new B_TanksConfig(Db.ConnectionString).AddBucketNo(new BucketsModel { AreaNo = 1, BucketNo = bucketNo, MaterialNo = part });
            int bucket = Convert.ToInt32(new B_TanksConfig(Db.ConnectionString).GetTanks().Select("BucketNo = '" + bucketNo + "'")[0]["id"]);
            // The bucket starts this test with 10 in stock, the base for the 7.5 checked later.
            new B_BucketStockAdjust(Db.ConnectionString).SaveBucketStockAdjustment(new List<BucketStockAdjustmentModel> { new BucketStockAdjustmentModel { BucketID = bucket, AdjustWeight = 10 } });
            string wo = Db.Unique("WO");
            // fromBucket names an area and a bucket, so recording it draws on that bucket. The
            // rubber record names no bucket.
            WeighingRecordModel fromBucket = new WeighingRecordModel { WorkOrderNo = wo, Batch = 1, StepNo = 1, AreaNo = 1, BucketNo = int.Parse(bucketNo), MaterialNo = part, WeighingValue = 2.5m };
            WeighingRecordModel rubber = new WeighingRecordModel { WorkOrderNo = wo, Batch = 1, StepNo = 2, MaterialNo = "R1", WeighingValue = 20, Barcode = "BC1" };

            // Each of the three calls writes one real-time row, including the barcode call, so the
            // work order has 1 + 1 + 1 = 3.
            Assert.True(weighing.AddRealTimeWeighingRecord(fromBucket));
            Assert.True(weighing.AddRubberRealTimeWeighingRecord(rubber));
            Assert.True(weighing.AddRubberBarcode(rubber));
            Assert.Equal(3, Count("SELECT COUNT(*) FROM RealTimeWeighingRecord WHERE WorkOrderNo = @v", wo));

            // Both records become final weighing rows. Only fromBucket takes from stock: 10 - 2.5
            // = 7.5.
            Assert.True(weighing.AddWeighingRecord(new List<WeighingRecordModel> { fromBucket, rubber }));
            Assert.Equal(2, Count("SELECT COUNT(*) FROM WeighingRecord WHERE WorkOrderNo = @v", wo));
            Assert.Equal(7.5m, MaterialTests.Stock(bucket));

            // Bucket -5 names no bucket, so the whole call throws. The counts and stock stay at 2
            // and 7.5, so even fromBucket in that list is neither written nor deducted again.
            WeighingRecordModel unknownBucket = new WeighingRecordModel { WorkOrderNo = wo, Batch = 2, AreaNo = 1, BucketNo = -5, WeighingValue = 1 };
            Assert.ThrowsAny<Exception>(() => weighing.AddWeighingRecord(new List<WeighingRecordModel> { fromBucket, unknownBucket }));
            Assert.Equal(2, Count("SELECT COUNT(*) FROM WeighingRecord WHERE WorkOrderNo = @v", wo));
            Assert.Equal(7.5m, MaterialTests.Stock(bucket));

            Assert.True(weighing.AddWeighingRecheckRecord(new List<WeighingRecheckRecordModel>
            {
                new WeighingRecheckRecordModel { WorkOrderNo = wo, Batch = 1, ScaleNo = 1, SettingValue = 2.5m, WeighingValue = 2.5m, RecheckingValue = 2.49m }
            }));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM WeighingRecheckRecord WHERE WorkOrderNo = @v", wo));
        }

        [Fact]
        public void WorkOrderCompletion_CountsTheBatchAndReachesTheMesOnlyWhenItExists()
        {
            string wo = FormulaTests.NewWorkOrder(FormulaTests.NewFormula().GUID);
            // This batch-2 record exists beforehand so that completing batch 2 with the MES on has
            // a weighing row to copy, checked as one MES row below.
            weighing.AddWeighingRecord(new List<WeighingRecordModel> { new WeighingRecordModel { WorkOrderNo = wo, Batch = 2, MaterialNo = "R1", WeighingValue = 20 } });

            // The flag is off here, so the completion is stored locally but no batch report
            // reaches the MES schema.
            Assert.True(weighing.AddWorkOrderCompletion(new WorkOrderCompletionModel { WorkOrderNo = wo, Batch = 1, BatchWeight = 100 }));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM formsystem_mes.MES_BatchReport WHERE WorkOrderNo = @v", wo));

            // MESExist is static and seen by every test, so it is reset in finally even if the
            // assertion fails.
            Mtd.MESExist = true;
            try
            {
                Assert.True(weighing.AddWorkOrderCompletion(new WorkOrderCompletionModel { WorkOrderNo = wo, Batch = 2, BatchWeight = 101 }));
            }
            finally
            {
                Mtd.MESExist = false;
            }
            // BatchWeight is stored with three decimals, so 101 reads back as 101.000.
            Assert.Equal("101.000", Db.Scalar("SELECT BatchWeight FROM formsystem_mes.MES_BatchReport WHERE WorkOrderNo = @v", new MySqlParameter("@v", wo)).ToString());
            Assert.Equal(1, Count("SELECT COUNT(*) FROM formsystem_mes.MES_WeighingRecord WHERE WorkOrderNo = @v AND Batch = 2", wo));

            // Two completions give FinishBatchNum 2 and FinishWeight 100 + 101 = 201, with one
            // completion row each.
            DataRow order = new B_WorkOrder(Db.ConnectionString).GetUpdateWorkOrder(wo).Tables[0].Rows[0];
            Assert.Equal(2, Convert.ToInt32(order["FinishBatchNum"]));
            Assert.Equal(201m, (decimal)order["FinishWeight"]);
            Assert.Equal(2, Count("SELECT COUNT(*) FROM WorkOrderCompletion WHERE WorkOrderNo = @v", wo));
        }

        [Fact]
        public void DataCollection_IsAddedUpdatedAndKeepsTheMachineState()
        {
            string wo = Db.Unique("WO");
            DataCollectionModel speed = new DataCollectionModel { WorkOrderNo = wo, Batch = 1, MachineType = 1, LineID = 9, AttributeID = "Speed", AttributeValue = "40" };
            DataCollectionModel temp = new DataCollectionModel { WorkOrderNo = wo, Batch = 1, MachineType = 1, LineID = 9, AttributeID = "Temp", AttributeValue = "120" };
            Assert.True(weighing.AddDataCollection(new List<DataCollectionModel> { speed, temp }));

            speed.AttributeValue = "45";
            // Only the Speed row takes the new value while Temp keeps 120. An update for batch 7,
            // which has no row, returns false.
            Assert.True(weighing.UpdateDataCollection(new List<DataCollectionModel> { speed }));
            Assert.Equal("45", Db.Scalar("SELECT AttributeValue FROM DataCollection WHERE WorkOrderNo = @v AND AttributeID = 'Speed'", new MySqlParameter("@v", wo)));
            Assert.Equal("120", Db.Scalar("SELECT AttributeValue FROM DataCollection WHERE WorkOrderNo = @v AND AttributeID = 'Temp'", new MySqlParameter("@v", wo)));
            Assert.False(weighing.UpdateDataCollection(new List<DataCollectionModel> { new DataCollectionModel { WorkOrderNo = wo, Batch = 7, AttributeID = "Speed" } }));

            string attribute = Db.Unique("T");
            // A unique attribute id keeps the count to the single row written here.
            Assert.True(weighing.AddRubberTemperature(new List<DataCollectionModel> { new DataCollectionModel { AttributeID = attribute, AttributeValue = "25" } }));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM RubberTemperature WHERE AttributeID = @v", attribute));

            // A random line keeps earlier rows out. After two updates for the same line, the state
            // reads back as Stopped, the later value.
            int line = new Random().Next(1000, 1000000);
            weighing.UpdateMachineState(new DataCollectionModel { LineID = line, MachineType = 1, AttributeID = "State", AttributeValue = "Running" });
            weighing.UpdateMachineState(new DataCollectionModel { LineID = line, MachineType = 1, AttributeID = "State", AttributeValue = "Stopped" });
            Assert.Equal("Stopped", Db.Scalar("SELECT AttributeValue FROM MachineState WHERE LineID = @v", new MySqlParameter("@v", line)));
        }

        [Fact]
        public void ManHours_AreOpenedAndClosedWithRoundedMinutes()
        {
            string wo = Db.Unique("WO");
            DateTime begin = new DateTime(2026, 6, 1, 8, 0, 0);
            // Opening the record stores the begin time. Closing it is matched on machine, work
            // order and batch.
            Assert.True(weighing.AddManHours(new ManHours { MachineID = 1, WorkOrderNo = wo, Batch = 1, GroupID = "A", BeginTime = begin }));

            // Nine minutes forty seconds is stored as 10 minutes. A second update without an
            // EndTime returns false.
            Assert.True(weighing.UpdateManHours(new ManHours { MachineID = 1, WorkOrderNo = wo, Batch = 1, EndTime = begin.AddMinutes(9).AddSeconds(40) }));
            Assert.Equal(10, Convert.ToInt32(Db.Scalar("SELECT Minutes FROM ManHours WHERE WorkOrderNo = @v", new MySqlParameter("@v", wo))));
            Assert.False(weighing.UpdateManHours(new ManHours { MachineID = 1, WorkOrderNo = wo, Batch = 1 }));
        }

        [Fact]
        public void ScaleCalibration_IsRecordedAndFoundByTypeAndTime()
        {
            string type = Db.Unique("C");
            DateTime t = new DateTime(2026, 7, 1, 10, 0, 0);
            // Scale 2 falls three days later, outside the window, and scale 3 has another type. So
            // the query from t-1h to t+1d returns only scale 1, with its state.
            weighing.AddAutoCheckScaleRecord(new List<AutoCalibrateScaleModel>
            {
                new AutoCalibrateScaleModel { ScaleNo = 1, CalibrateType = type, StandardWeight = 20, ActualWeight = 20.01m, CalibrateState = CalibrateStateEnum.CalibrateComplete, CalibrateTime = t },
                new AutoCalibrateScaleModel { ScaleNo = 2, CalibrateType = type, StandardWeight = 20, ActualWeight = 19.9m, CalibrateTime = t.AddDays(3) },
                new AutoCalibrateScaleModel { ScaleNo = 3, CalibrateType = "Other", StandardWeight = 5, ActualWeight = 5, CalibrateTime = t }
            });

            DataRow row = weighing.GetAutoCheckScaleRecord(type, t.AddHours(-1), t.AddDays(1)).Rows.Cast<DataRow>().Single();
            Assert.Equal(1, Convert.ToInt32(row["ScaleNo"]));
            Assert.Equal((int)CalibrateStateEnum.CalibrateComplete, Convert.ToInt32(row["CalibrateState"]));
        }

        [Fact]
        public void PackingScale_PacksCompletedOrdersAndReportsToTheMes()
        {
            B_PackingScale packing = new B_PackingScale();
            string wo = FormulaTests.NewWorkOrder(FormulaTests.NewFormula().GUID);
            // An order that has not ended is neither completed nor offered in the first packing
            // list.
            Assert.False(packing.IsWorkOrderCompleted(wo));
            Assert.Empty(packing.GetPackingWorkOrder1(wo).Rows);

            B_WorkOrder orders = new B_WorkOrder(Db.ConnectionString);
            // The order is started before it is ended. After that it counts as completed and
            // appears in the first list.
            orders.UpdateWorkOrderState(new WorkOrderModel { WorkOrderNo = wo, OrderState = (int)ProductionState.ProStart });
            orders.EndWorkOrder(wo);
            Assert.True(packing.IsWorkOrderCompleted(wo));
            Assert.Single(packing.GetPackingWorkOrder1(wo).Rows);

            // Adding a 25 packing task moves the order from the first list to the second. It also
            // appears in the third list and on the mixer schedule.
            DataRow task = packing.AddPackingList(wo, 25).Rows.Cast<DataRow>().Single();
            Assert.Equal(25m, (decimal)task["PackingWeight"]);
            Assert.Empty(packing.GetPackingWorkOrder1(wo).Rows);
            Assert.Single(packing.GetPackingWorkOrder2(wo).Rows);
            Assert.Single(packing.GetPackingWorkOrder3().Select("WorkOrderNo = '" + wo + "'"));
            Assert.Single(packing.GetMixerWorkOrderSchedule().Select("WorkOrderNo = '" + wo + "'"));

            // The first upload writes the MES packing row and takes the order off the third list.
            // The second upload adds no further row, so the count stays 1.
            packing.UploadPackingList();
            packing.UploadPackingList();
            Assert.Equal(1, Count("SELECT COUNT(*) FROM formsystem_mes.MES_PackingList WHERE WorkOrderNo = @v", wo));
            Assert.Empty(packing.GetPackingWorkOrder3().Select("WorkOrderNo = '" + wo + "'"));

            // Two updates for the same work order leave Achieve as 5, the later value.
            packing.UpdateWorkingStateForMES(wo, "PRD", "4", "5", "4");
            packing.UpdateWorkingStateForMES(wo, "PRD", "5", "5", "5");
            Assert.Equal("5", Db.Scalar("SELECT Achieve FROM formsystem_mes.MES_WorkingState WHERE WorkOrderNo = @v", new MySqlParameter("@v", wo)));
            string material = Db.Unique("M");
            // Weight info is keyed by a unique material number, so the lookup finds only this row.
            packing.UpdateWorkOrderInfoForMES(material, "12.5", "3", "1");
            Assert.Equal("12.5", Db.Scalar("SELECT Weight FROM formsystem_mes.MES_WeightInfo WHERE MaterialNo = @v", new MySqlParameter("@v", material)));
        }
    }
}
