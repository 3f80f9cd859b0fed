/*
 * Checks barcode handling against a live database: adding, filtering, deleting and importing
 * barcodes, manual stock, rubber-scale checks, scan validation and bucket counts per area. Each
 * test makes its own parts, buckets and barcodes with unique names through the Db and
 * MaterialTests helpers. Putting a barcode into a bucket is what marks it used, and several tests
 * depend on that.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FormSystem.BLL.AWS;
using FormSystem.DAL;
using FormSystem.Model;
using FormSystem.Model.AWS;
using Xunit;

namespace FormSystem.Tests
{
    /// <summary>
    /// Tests in the xUnit collection "db" run one at a time, never in parallel with each other.
    /// </summary>
    [Collection("db")]
    public class BarcodeTests
    {
        private readonly B_MaterialBarcode barcodes = new B_MaterialBarcode(Db.ConnectionString);
        private readonly FormSystem.BLL.B_MainForm main = new FormSystem.BLL.B_MainForm();

        /// <summary>
        /// Adds a barcode and returns its unique code. With no expiration given it expires 30 days
        /// ahead, and shelfLife sets BarcodeShelfLife.
        /// </summary>
        private string NewBarcode(string materialNo, decimal weight = 10, DateTime? expiration = null, bool shelfLife = false)
        {
            string barcode = Db.Unique("BC");
            barcodes.AddBarcode(new MaterialBarcodeModel { Barcode = barcode, MaterialNo = materialNo, UnitBarcodeWeight = weight,
                ExpirationDate = expiration ?? DateTime.Today.AddDays(30), BarcodeShelfLife = shelfLife });
            return barcode;
        }

        /// <summary>
        /// Builds an import sheet whose columns are all text; small-material sheets also carry the
        /// order and issue numbers.
        /// </summary>
        private static DataTable ImportTable(bool smallMaterial)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "Barcode", "MaterialNo", "UnitBarcodeWeight", "ExpirationDate" })
                dt.Columns.Add(c);
            if (smallMaterial)
            {
                dt.Columns.Add("WorkOrderNo");
                dt.Columns.Add("MaterialIssueNo");
            }
            return dt;
        }

        [Fact]
        public void Barcodes_AreAddedFilteredAndDeletedUntilUsed()
        {
            string part = MaterialTests.NewPart();
            string a = NewBarcode(part), b = NewBarcode(part), other = NewBarcode(MaterialTests.NewPart());
            // A bucket of the part lets barcode a be put into it below.
            MaterialTests.NewBucket(part);

            Assert.True(barcodes.IsBarcodeExsiting(new MaterialBarcodeModel { Barcode = a }));
            Assert.Equal(2, barcodes.GetMaterialBarcodes(new MaterialBarcodeModel { MaterialNo = part }).Rows.Count);
            // A date range that none of the new barcodes fall in gives no rows.
            Assert.Empty(barcodes.GetMaterialBarcodes(new MaterialBarcodeModel { MaterialNo = part, QueryByDate = true,
                DateFrom = "2020-01-01", DateTo = "2020-12-31" }).Rows);
            Assert.Contains(part, barcodes.GetParts().Rows.Cast<DataRow>().Select(r => r["PartNo"].ToString()));

            // Putting a into a bucket marks it used, so only b is still unused and only a is
            // refused deletion.
            main.AddBarcodeToBucket(new MaterialBarcodeModel { Barcode = a });
            DataTable unused = barcodes.GetMaterialBarcodes(new MaterialBarcodeModel { MaterialNo = part, OnlyShowNoUsed = true });
            Assert.Equal(b, unused.Rows.Cast<DataRow>().Single()["Barcode"]);

            Assert.False(barcodes.BarcodeCanBeDelete(new MaterialBarcodeModel { Barcode = a }));
            Assert.True(barcodes.BarcodeCanBeDelete(new MaterialBarcodeModel { Barcode = b }));
            barcodes.DeleteBarcode(new MaterialBarcodeModel { Barcode = b });
            Assert.False(barcodes.IsBarcodeExsiting(new MaterialBarcodeModel { Barcode = b }));
            // Deleting b leaves the barcodes of other materials in place.
            Assert.True(barcodes.IsBarcodeExsiting(new MaterialBarcodeModel { Barcode = other }));
        }

        [Fact]
        public void Import_TakesOnlyNewBarcodesOfKnownMaterialsAndUnexpiredWhenAsked()
        {
            string part = MaterialTests.NewPart();
            string known = NewBarcode(part);
            string fresh = Db.Unique("BC"), expired = Db.Unique("BC"), lastDay = Db.Unique("BC");
            DataTable dt = ImportTable(false);
            dt.Rows.Add(fresh, part, "12.5", DateTime.Today.AddDays(10));
            dt.Rows.Add(known, part, "1", DateTime.Today.AddDays(10));
            dt.Rows.Add(Db.Unique("BC"), "NoSuchMaterial", "1", DateTime.Today.AddDays(10));
            dt.Rows.Add(expired, part, "1", DateTime.Today.AddDays(-1));
            // Five rows: new, already known, unknown material, expired yesterday, and expiring
            // today.
            dt.Rows.Add(lastDay, part, "1", DateTime.Today);

            // Expired as scanning sees it: an expiration time of today at 00:00 has passed.
            Assert.Equal(1, barcodes.ImportBarcode(dt, true));
            Assert.False(barcodes.IsBarcodeExsiting(new MaterialBarcodeModel { Barcode = expired }));
            Assert.False(barcodes.IsBarcodeExsiting(new MaterialBarcodeModel { Barcode = lastDay }));
            // Without the expiry check, fresh and known now exist and the unknown material is
            // still refused, which leaves expired and lastDay: 2.
            Assert.Equal(2, barcodes.ImportBarcode(dt, false));
            Assert.True(barcodes.IsBarcodeExsiting(new MaterialBarcodeModel { Barcode = expired }));

            DataTable small = ImportTable(true);
            string smallBarcode = Db.Unique("BC");
            small.Rows.Add(smallBarcode, part, "0.25", DateTime.Today.AddDays(1), "WO-S1", "MI-1");
            Assert.Equal(1, barcodes.ImportSmallMaterialBarcode(small, true));
            // The imported small-material barcode keeps its order number, and the text "0.25"
            // becomes a weight of 0.25.
            DataRow row = barcodes.GetMaterialBarcodes(new MaterialBarcodeModel { MaterialNo = part }).Select("Barcode = '" + smallBarcode + "'")[0];
            Assert.Equal("WO-S1", row["WorkOrderNo"]);
            Assert.Equal(0.25m, (decimal)row["UnitBarcodeWeight"]);
        }

        [Fact]
        public void AddMaterialStockByManual_GrowsThatBucketsStock()
        {
            string part = MaterialTests.NewPart();
            string bucketNo;
            int bucket = MaterialTests.NewBucket(part, out bucketNo);
            Assert.Equal(part, barcodes.GetTankAndMaterials("1").Select("id = " + bucket)[0]["MaterialNo"]);

            // Two manual additions sum in the bucket: 5.5 + 2 = 7.5.
            barcodes.AddMaterialStockByManual(1, part, bucketNo, 5.5m);
            barcodes.AddMaterialStockByManual(1, part, bucketNo, 2m);

            Assert.Equal(7.5m, MaterialTests.Stock(bucket));
            // A part not held by that bucket is refused with an exception.
            Assert.ThrowsAny<Exception>(() => barcodes.AddMaterialStockByManual(1, MaterialTests.NewPart(), bucketNo, 1));
        }

        [Fact]
        public void RubberScaleBarcode_IsCheckedAsTheModelAsksAndUpdated()
        {
            string part = MaterialTests.NewPart();
            string expired = NewBarcode(part, 10, DateTime.Today.AddDays(-2));
            Func<string, RubberCheckModel, bool> check = (code, c) => barcodes.CheckRubberScaleBarcode(new MaterialBarcodeModel { Barcode = code, rubberCheckModel = c });

            // With no checks asked, even an expired barcode passes. The expiration check refuses
            // it, and an unknown barcode fails either way.
            Assert.True(check(expired, new RubberCheckModel()));
            Assert.False(check(expired, new RubberCheckModel { ExpirationDate = true }));
            Assert.False(check(Db.Unique("BC"), new RubberCheckModel()));

            string rubber = NewBarcode(part, 20);
            RubberCheckModel all = new RubberCheckModel { ExpirationDate = true, Rescan = true, BuckleWeight = true };
            Assert.True(check(rubber, all));
            // After the barcode is marked used with weight 0, the rescan check alone and the
            // buckle-weight check alone each refuse it. Updating an unknown barcode returns false.
            Assert.True(barcodes.UpdateRubberScaleBarcode(new MaterialBarcodeModel { Barcode = rubber, BeUsed = true, UnitBarcodeWeight = 0, WorkOrderNo = "WO-R" }));
            Assert.False(check(rubber, new RubberCheckModel { Rescan = true }));
            Assert.False(check(rubber, new RubberCheckModel { BuckleWeight = true }));
            Assert.False(barcodes.UpdateRubberScaleBarcode(new MaterialBarcodeModel { Barcode = Db.Unique("BC") }));
        }

        [Fact]
        public void Scanning_GivesTheBarcodesRowsAndWhyItIsRefused()
        {
            int errorNo = -1;
            // An unknown barcode yields no rows and BarcodeUnknown.
            Assert.Empty(main.IsValidBarcode(Db.Unique("BC"), ref errorNo));
            Assert.Equal(D_MainForm.BarcodeUnknown, errorNo);

            string part = MaterialTests.NewPart();
            int b1 = MaterialTests.NewBucket(part), b2 = MaterialTests.NewBucket(part);
            string barcode = NewBarcode(part, 3);
            List<BarcodeScanningModel> rows = main.IsValidBarcode(barcode, ref errorNo);
            Assert.Equal(D_MainForm.BarcodeValid, errorNo);
            // Gives one row for each of the part's two buckets, b1 first; the first row carries
            // weight 3.
            Assert.Equal(new int?[] { b1, b2 }, rows.Select(r => r.BucketID));
            Assert.Equal(3m, rows[0].Weight);

            main.AddBarcodeToBucket(new MaterialBarcodeModel { Barcode = barcode });
            // The stock lands in the first bucket, b1.
            Assert.Equal(3m, MaterialTests.Stock(b1));
            main.IsValidBarcode(barcode, ref errorNo);
            Assert.Equal(D_MainForm.BarcodeUsed, errorNo);
            // A second add of the used barcode throws and leaves b1's stock at 3.
            Assert.ThrowsAny<Exception>(() => main.AddBarcodeToBucket(new MaterialBarcodeModel { Barcode = barcode }));
            Assert.Equal(3m, MaterialTests.Stock(b1));

            // A past expiration refuses the barcode only when its shelf-life flag is set.
            main.IsValidBarcode(NewBarcode(part, 1, DateTime.Today.AddDays(-1), true), ref errorNo);
            Assert.Equal(D_MainForm.BarcodeExpired, errorNo);
            main.IsValidBarcode(NewBarcode(part, 1, DateTime.Today.AddDays(-1), false), ref errorNo);
            Assert.Equal(D_MainForm.BarcodeValid, errorNo);
        }

        [Fact]
        public void GetAMMWSSize_GivesEachAreaWithItsBucketCount()
        {
            // A random area number makes the count cover only this test's buckets. Two buckets
            // give a count of 2, read through Convert.ToInt64 whatever integer type the column
            // has.
            int area = new Random().Next(1000, 100000);
            B_TanksConfig tanks = new B_TanksConfig(Db.ConnectionString);
            tanks.AddBucketNo(new BucketsModel { AreaNo = area, BucketNo = "1" });
            tanks.AddBucketNo(new BucketsModel { AreaNo = area, BucketNo = "2" });

            Assert.Equal(2L, Convert.ToInt64(main.getAMMWSSize().Select("AreaNo = " + area)[0]["BucketCount"]));
        }
    }
}
