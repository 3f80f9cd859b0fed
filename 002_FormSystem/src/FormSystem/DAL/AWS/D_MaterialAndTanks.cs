/*
 * Reads and writes materials (Parts), buckets and machines, and sums stock. Parts are written by
 * AddParts and SaveParts, and CanBeDelete checks whether any recipe step still uses a part.
 * Buckets get their material from UpdateTanksMaterial. The stock views join Buckets to Parts with
 * LEFT JOIN, so a bucket with no material or an unknown material still shows, with a null
 * PartName. GetMaterialQty and GetMaterialStock each send two statements in one command and name
 * the two result tables so callers can find them by name.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;
using MySqlConnector;

namespace FormSystem.DAL.AWS
{
    public class D_MaterialAndTanks : DalBase
    {
        public D_MaterialAndTanks()
        {
        }

        public D_MaterialAndTanks(string connectionString)
            : base(connectionString)
        {
        }

        public void AddParts(PartsModel pm)
        {
            // EditTime is set by the database; nothing here checks for an existing PartNo, which
            // isPartNoExisting can do first.
            Execute("INSERT INTO Parts (PartNo, PartName, PartClass, EditTime) VALUES (@PartNo, @PartName, @PartClass, NOW())",
                P("@PartNo", pm.PartNo), P("@PartName", pm.PartName), P("@PartClass", pm.PartClass));
        }

        /// <summary>
        /// True only when no recipe step uses the material.
        /// </summary>
        public bool CanBeDelete(string PartNo)
        {
            return !Exists("SELECT 1 FROM FormulaEntry WHERE MaterialNo = @PartNo LIMIT 1", P("@PartNo", PartNo));
        }

        /// <summary>
        /// Each bucket with the material bound to it; BucketNo and MaterialNo are strings.
        /// </summary>
        public DataTable GetBuckets()
        {
            // BucketNo is ordered as the string it is, so "10" sorts before "2".
            return Query("SELECT b.id, b.AreaNo, b.BucketGroup, b.BucketNo, b.PlcBucketNo, b.ChannelNum, b.MaterialNo, p.PartName, b.Stock " +
                "FROM Buckets b LEFT JOIN Parts p ON p.PartNo = b.MaterialNo ORDER BY b.AreaNo, b.BucketNo");
        }

        public DataTable GetMachines()
        {
            return Query("SELECT MachineID, MachineCode, MachineName FROM Machines ORDER BY MachineID");
        }

        /// <summary>
        /// The buckets' stock (table "Buckets") and its total per material (table "Materials"),
        /// for the model's area (0: every area) and material (empty: every material).
        /// </summary>
        public DataSet GetMaterialQty(BucketsModel bucketModel)
        {
            // The filter is shared by both statements, and 0 or '' switches each condition off:
            // AreaNo 2 with MaterialNo "" gives every material in area 2.
            const string filter = " WHERE (@AreaNo = 0 OR b.AreaNo = @AreaNo) AND (@MaterialNo = '' OR b.MaterialNo = @MaterialNo)";
            // A null MaterialNo becomes "" so that it means every material; left as NULL, both
            // comparisons would be NULL and no rows would match. The second statement skips
            // buckets with no material, and MAX only picks the single name that all rows of a
            // group share.
            DataSet ds = QuerySet("SELECT b.id, b.AreaNo, b.BucketNo, b.MaterialNo, p.PartName, b.Stock FROM Buckets b " +
                "LEFT JOIN Parts p ON p.PartNo = b.MaterialNo" + filter + " ORDER BY b.AreaNo, b.BucketNo; " +
                "SELECT b.MaterialNo, MAX(p.PartName) AS PartName, COUNT(*) AS BucketCount, SUM(b.Stock) AS Stock FROM Buckets b " +
                "LEFT JOIN Parts p ON p.PartNo = b.MaterialNo" + filter + " AND b.MaterialNo IS NOT NULL GROUP BY b.MaterialNo ORDER BY b.MaterialNo",
                P("@AreaNo", bucketModel.AreaNo), P("@MaterialNo", bucketModel.MaterialNo ?? ""));
            // Result tables arrive in statement order, so index 0 is the bucket list and index 1
            // the per-material totals.
            ds.Tables[0].TableName = "Buckets";
            ds.Tables[1].TableName = "Materials";
            return ds;
        }

        /// <summary>
        /// The materials of those part classes.
        /// </summary>
        public DataTable GetMaterials(List<string> listPartClass)
        {
            // InList fills ps with one parameter per class while the SQL string is built, and C#
            // evaluates that argument before ps.ToArray(), so the array holds every parameter.
            List<MySqlParameter> ps = new List<MySqlParameter>();
            return Query("SELECT id, PartNo, PartName, PartClass, EditTime FROM Parts WHERE PartClass IN (" +
                InList("PartClass", listPartClass, ps) + ") ORDER BY PartNo", ps.ToArray());
        }

        /// <summary>
        /// The material in/out summary (table "Summary": per material, what came in, what went out
        /// and the buckets' stock now) and the moves it sums (table "Moves").
        /// </summary>
        public DataSet GetMaterialStock()
        {
            // Positive StockLog weights count as in and negative ones as out, with the sign
            // dropped: moves of +50, -20 and -5 give InWeight 50 and OutWeight 25. Only materials
            // with at least one move are listed, and Stock is 0 when no bucket holds the material.
            DataSet ds = QuerySet("SELECT s.MaterialNo, p.PartName, s.InWeight, s.OutWeight, " +
                "(SELECT IFNULL(SUM(b.Stock), 0) FROM Buckets b WHERE b.MaterialNo = s.MaterialNo) AS Stock FROM " +
                "(SELECT MaterialNo, SUM(CASE WHEN Weight > 0 THEN Weight ELSE 0 END) AS InWeight, " +
                "SUM(CASE WHEN Weight < 0 THEN -Weight ELSE 0 END) AS OutWeight FROM StockLog GROUP BY MaterialNo) s " +
                "LEFT JOIN Parts p ON p.PartNo = s.MaterialNo ORDER BY s.MaterialNo; " +
                "SELECT id, BucketID, MaterialNo, Weight, StockAfter, Source, Operator, CreateTime FROM StockLog ORDER BY id");
            ds.Tables[0].TableName = "Summary";
            ds.Tables[1].TableName = "Moves";
            return ds;
        }

        public bool isPartNoExisting(PartsModel pm)
        {
            return Exists("SELECT 1 FROM Parts WHERE PartNo = @PartNo", P("@PartNo", pm.PartNo));
        }

        public void SaveParts(DataTable dt, DataGridView dgv)
        {
            SaveTable(dt, dgv, "SELECT id, PartNo, PartName, PartClass, EditTime FROM Parts");
        }

        public void UpdateBucketGroup(string sID, string sBucketGroup)
        {
            Execute("UPDATE Buckets SET BucketGroup = @BucketGroup, EditTime = NOW() WHERE id = @id", P("@BucketGroup", sBucketGroup), P("@id", sID));
        }

        public void UpdateTanksMaterial(string TankID, string MaterialNo)
        {
            // Rebinding a material stamps MaterialEditTime instead of EditTime, so it is timed
            // apart from other bucket edits such as UpdateBucketGroup.
            Execute("UPDATE Buckets SET MaterialNo = @MaterialNo, MaterialEditTime = NOW() WHERE id = @id", P("@MaterialNo", MaterialNo), P("@id", TankID));
        }
    }
}
