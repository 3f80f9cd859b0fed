/*
 * Tests the material, bucket, channel, multi-tank choice and bucket stock business classes against
 * the shared test database, reading back what each call wrote. The static helpers NewPart,
 * NewBucket, NewChannel and Stock create rows under fresh keys through the same business classes.
 * They are public, and ReportTests reuses them for its own setup. Each test makes its own
 * materials and buckets and filters results by those keys, so rows left by other tests in the same
 * database do not change its assertions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using FormSystem.BLL;
using FormSystem.BLL.AWS;
using FormSystem.DAL;
using FormSystem.Model;
using FormSystem.Model.AWS;
using Xunit;

namespace FormSystem.Tests
{
    /// <summary>
    /// Every test class here joins the same "db" collection, so xUnit never runs two of them side
    /// by side against the one database.
    /// </summary>
    [Collection("db")]
    public class MaterialTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own
        /// business objects over the shared connection string.
        /// </summary>
        private readonly B_MaterialAndTanks materials = new B_MaterialAndTanks(Db.ConnectionString);
        private readonly B_TanksConfig tanks = new B_TanksConfig(Db.ConnectionString);

        /// <summary>
        /// A new material of class "2" (or the class given).
        /// </summary>
        public static string NewPart(string partClass = "2")
        {
            // The tests rely on Db.Unique giving a key that is not yet in the database; the
            // isPartNoExisting check below depends on that.
            string partNo = Db.Unique("P");
            // The method is static and cannot reach the instance fields, so it builds its own
            // B_MaterialAndTanks.
            new B_MaterialAndTanks(Db.ConnectionString).AddParts(new PartsModel { PartNo = partNo, PartName = "Name " + partNo, PartClass = partClass });
            return partNo;
        }

        /// <summary>
        /// A new bucket of area 1 holding the material; its id.
        /// </summary>
        public static int NewBucket(string materialNo, out string bucketNo)
        {
            bucketNo = Db.Unique("B");
            B_TanksConfig t = new B_TanksConfig(Db.ConnectionString);
            // AddBucketNo does not return the new id, so the row is found again by its bucket
            // number.
            t.AddBucketNo(new BucketsModel { AreaNo = 1, BucketNo = bucketNo, MaterialNo = materialNo });
            // An out parameter cannot be used inside a lambda, so its value is copied into a local
            // first.
            string no = bucketNo;
            // Single throws if the bucket number matches no row or more than one row, which stops
            // the test early.
            return Convert.ToInt32(t.GetTanks().Rows.Cast<DataRow>().Single(r => r["BucketNo"].ToString() == no)["id"]);
        }

        /// <summary>
        /// This overload serves callers that only need the id.
        /// </summary>
        public static int NewBucket(string materialNo)
        {
            string bucketNo;
            return NewBucket(materialNo, out bucketNo);
        }

        /// <summary>
        /// A new channel of the machine and type fed from the bucket, added through the grid's
        /// table; its number.
        /// </summary>
        public static int NewChannel(int machineID, int channelType, int bucketID)
        {
            B_TanksConfig t = new B_TanksConfig(Db.ConnectionString);
            // The channel is added the way the grid adds it: a new row in the table from
            // GetChannels, passed back whole to SaveChannels.
            DataTable dt = t.GetChannels();
            // Next's upper bound is exclusive, so the number falls between 1000 and 999999;
            // callers find the channel again by this number.
            int channelNo = new Random().Next(1000, 1000000);
            DataRow channel = dt.NewRow();
            channel["MachineID"] = machineID;
            channel["ChannelType"] = channelType;
            channel["ChannelNo"] = channelNo;
            channel["BucketID"] = bucketID;
            dt.Rows.Add(channel);
            t.SaveChannels(dt, null);
            return channelNo;
        }

        public static decimal Stock(int bucketID)
        {
            // Indexing [0] throws when the id has no row, and the unboxing cast requires the Stock
            // column to hold a decimal.
            return (decimal)new B_BucketStockAdjust(Db.ConnectionString).GetBucketStock().Select("id = " + bucketID)[0]["Stock"];
        }

        [Fact]
        public void Materials_AreAddedFoundByClassSavedAndFreeToDelete()
        {
            string cls = Db.Unique("C");
            // Two parts go into a new class and one into the default class "2". A filter on the
            // new class must therefore return exactly a and b.
            string a = NewPart(cls), b = NewPart(cls), other = NewPart();

            DataTable dt = materials.GetMaterials(new List<string> { cls });
            // Comparing against the sorted keys also requires the rows to come back ordered by
            // PartNo.
            Assert.Equal(new[] { a, b }.OrderBy(x => x), dt.Rows.Cast<DataRow>().Select(r => r["PartNo"].ToString()));
            // An empty class list returns no rows, not every material.
            Assert.Empty(materials.GetMaterials(new List<string>()).Rows);
            Assert.True(materials.isPartNoExisting(new PartsModel { PartNo = a }));
            Assert.False(materials.isPartNoExisting(new PartsModel { PartNo = Db.Unique("P") }));

            // The name is changed in the fetched table itself, and SaveParts then writes that
            // table back.
            dt.Select("PartNo = '" + a + "'")[0]["PartName"] = "Renamed";
            materials.SaveParts(dt, null);
            Assert.Equal("Renamed", materials.GetMaterials(new List<string> { cls }).Select("PartNo = '" + a + "'")[0]["PartName"]);
            // The part has no bucket or other row pointing to it, so it may be deleted.
            Assert.True(materials.CanBeDelete(other));
        }

        [Fact]
        public void Buckets_AreAddedBoundGroupedAndDeleted()
        {
            string part = NewPart(), otherPart = NewPart();
            string bucketNo;
            // The bucket starts with no material; UpdateTanksMaterial assigns one below.
            int id = NewBucket(null, out bucketNo);
            int other = NewBucket(otherPart);

            Assert.True(tanks.IsBucketNoExist(new BucketsModel { AreaNo = 1, BucketNo = bucketNo }));
            // Bucket numbers are checked per area: the same number in area 2 does not count as
            // existing.
            Assert.False(tanks.IsBucketNoExist(new BucketsModel { AreaNo = 2, BucketNo = bucketNo }));

            materials.UpdateTanksMaterial(id.ToString(), part);
            string group = Db.Unique("G");
            materials.UpdateBucketGroup(id.ToString(), group);
            DataRow row = materials.GetBuckets().Select("id = " + id)[0];
            Assert.Equal(part, row["MaterialNo"]);
            Assert.Equal(bucketNo, row["BucketNo"]);
            Assert.Equal(group, row["BucketGroup"]);

            // Only bucket id holds the group, with material part. Together the three checks show
            // the rule: the result is true only when another bucket in the group holds a different
            // material.
            Assert.False(tanks.IsBucketGroupExist(id.ToString(), group, otherPart));
            Assert.True(tanks.IsBucketGroupExist(other.ToString(), group, otherPart));
            Assert.False(tanks.IsBucketGroupExist(other.ToString(), group, part));

            // This assumes the test database holds exactly two machines.
            Assert.Equal(2, materials.GetMachines().Rows.Count);
            // A bucket with no stock adjustments may be deleted. Compare the bucket with stock in
            // the stock adjustment test, which may not.
            Assert.True(tanks.BucketNoCanBeDelete(id.ToString()));
            tanks.DeleteBucketNo(id.ToString());
            Assert.Empty(tanks.GetTanks().Select("id = " + id));
        }

        [Fact]
        public void Channels_AreSavedFromTheGridAndShowTheirBuckets()
        {
            string part = NewPart();
            int bucket = NewBucket(part);
            // The channel goes to machine 2 with type 1, fed from the new bucket.
            int channelNo = NewChannel(2, 1, bucket);

            DataSet ds = tanks.GetMachineChannels(2);
            // GetMachineChannels returns a "Machine" table holding the machine's own row and a
            // "Channels" table holding its channels with their buckets' materials.
            Assert.Equal("GM2", ds.Tables["Machine"].Rows[0]["MachineCode"]);
            Assert.Equal(part, ds.Tables["Channels"].Select("ChannelNo = " + channelNo)[0]["MaterialNo"]);
            Assert.Empty(tanks.GetMachineChannels(1).Tables["Channels"].Select("ChannelNo = " + channelNo));
            Assert.Single(tanks.GetChannels().Select("ChannelNo = " + channelNo));
            Assert.Equal(part, tanks.GetChannelsTanks().Select("ChannelNo = " + channelNo)[0]["MaterialNo"]);
            Assert.Single(tanks.GetTanksForChannels().Select("id = " + bucket));

            // The first bucket gets 4 in stock, and a second bucket of the same part gets none.
            // GetTanksAndQty must then count 2 buckets for the part and sum 4 + 0 = 4.
            new B_BucketStockAdjust(Db.ConnectionString).SaveBucketStockAdjustment(new List<BucketStockAdjustmentModel> { new BucketStockAdjustmentModel { BucketID = bucket, AdjustWeight = 4 } });
            NewBucket(part);
            DataRow qty = tanks.GetTanksAndQty().Select("MaterialNo = '" + part + "'")[0];
            Assert.Equal(2L, Convert.ToInt64(qty["BucketCount"]));
            Assert.Equal(4m, (decimal)qty["Stock"]);
        }

        [Fact]
        public void MultiTankChoice_ReplacesTheChosenBuckets()
        {
            B_MultiTankChoice multi = new B_MultiTankChoice(Db.ConnectionString);
            string part = NewPart();
            int b1 = NewBucket(part), b2 = NewBucket(part);

            // The second save replaces the first: after it, b1 is no longer chosen and b2 is.
            multi.SaveMultiTankChoice(part, new List<string> { b1.ToString() });
            multi.SaveMultiTankChoice(part, new List<string> { b2.ToString() });

            DataTable dt = multi.GetMultiTanks(part);
            // GetMultiTanks lists every bucket of the material, each with a 0 or 1 Chosen flag.
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal(0L, Convert.ToInt64(dt.Select("id = " + b1)[0]["Chosen"]));
            Assert.Equal(1L, Convert.ToInt64(dt.Select("id = " + b2)[0]["Chosen"]));

            // Single also checks that the replaced choice left no second row for the part.
            DataRow chosen = multi.GetMultiTanksList().Select("MaterialNo = '" + part + "'").Single();
            multi.UpdateMultiTanks(Convert.ToInt32(chosen["id"]), 2, part);
            Assert.Equal(2, Convert.ToInt32(multi.GetMultiTanksList().Select("id = " + chosen["id"])[0]["ChannelType"]));
        }

        [Fact]
        public void StockAdjustment_IsAllOrNothingAndShowsInTheSummaries()
        {
            B_BucketStockAdjust adjust = new B_BucketStockAdjust(Db.ConnectionString);
            string part = NewPart();
            int bucket = NewBucket(part);

            // Both adjustments go in one save: 10 + (-3) = 7.
            adjust.SaveBucketStockAdjustment(new List<BucketStockAdjustmentModel>
            {
                new BucketStockAdjustmentModel { BucketID = bucket, AdjustWeight = 10, Operator = "op" },
                new BucketStockAdjustmentModel { BucketID = bucket, AdjustWeight = -3, Operator = "op" }
            });
            Assert.Equal(7m, Stock(bucket));
            // Once a bucket has stock adjustments, it can no longer be deleted.
            Assert.False(tanks.BucketNoCanBeDelete(bucket.ToString()));

            // The second entry points at bucket -1, and the whole save fails. The +5 for the real
            // bucket is not kept either, so the stock stays at 7.
            Assert.ThrowsAny<Exception>(() => adjust.SaveBucketStockAdjustment(new List<BucketStockAdjustmentModel>
            {
                new BucketStockAdjustmentModel { BucketID = bucket, AdjustWeight = 5 },
                new BucketStockAdjustmentModel { BucketID = -1, AdjustWeight = 1 }
            }));
            Assert.Equal(7m, Stock(bucket));

            // GetMaterialQty returns a "Buckets" table with the material's buckets and a
            // "Materials" table with its stock.
            DataSet qty = materials.GetMaterialQty(new BucketsModel { MaterialNo = part });
            Assert.Equal(bucket, Convert.ToInt32(qty.Tables["Buckets"].Rows.Cast<DataRow>().Single()["id"]));
            Assert.Equal(7m, (decimal)qty.Tables["Materials"].Rows[0]["Stock"]);

            // The summary counts the +10 as InWeight and the -3 as an OutWeight of 3, leaving
            // Stock = 10 - 3 = 7.
            DataRow summary = materials.GetMaterialStock().Tables["Summary"].Select("MaterialNo = '" + part + "'")[0];
            Assert.Equal(10m, (decimal)summary["InWeight"]);
            Assert.Equal(3m, (decimal)summary["OutWeight"]);
            Assert.Equal(7m, (decimal)summary["Stock"]);
        }

        [Fact]
        public void LocalBasicInformation_IsCopiedOnlyAfterAChange()
        {
            B_Common common = new B_Common(Db.ConnectionString);
            string part = NewPart();
            // Marks the basic data as changed, so the next UpdateLocalBasicInformation call has
            // something to copy.
            common.UpdateBasicDataChange();

            // The first call copies and returns true, and the local file then contains the new
            // part. The second call has no new change and returns false.
            Assert.True(common.UpdateLocalBasicInformation());
            Assert.Contains(part, File.ReadAllText(D_Common.LocalBasicInformationPath));
            Assert.False(common.UpdateLocalBasicInformation());
            // The skipped copy is expected to write the given text to BasicInformation.txt in
            // Common.Log.LogFolder.
            Assert.Contains("无需更新", File.ReadAllText(Path.Combine(Common.Log.LogFolder, "BasicInformation.txt")));
        }
    }
}
