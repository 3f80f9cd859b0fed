/*
 * Keeps the MultiTanks rows that link a material to the buckets serving it. GetMultiTanks marks
 * each of a material's buckets as chosen or not, GetMultiTanksList lists every link with names,
 * SaveMultiTankChoice replaces a material's whole set, and UpdateMultiTanks edits one link.
 */
using System.Collections.Generic;
using System.Data;
using MySqlConnector;

namespace FormSystem.DAL.AWS
{
    public class D_MultiTankChoice : DalBase
    {
        public D_MultiTankChoice()
        {
        }

        public D_MultiTankChoice(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// The buckets that hold the material, each with Chosen: whether it serves the material.
        /// </summary>
        public DataTable GetMultiTanks(string MaterialNo)
        {
            // Chosen is 1 or 0 per bucket. A MultiTanks row pointing at a bucket whose MaterialNo
            // differs is not listed.
            return Query("SELECT b.id, b.AreaNo, b.BucketNo, b.MaterialNo, b.Stock, " +
                "EXISTS(SELECT 1 FROM MultiTanks t WHERE t.MaterialNo = b.MaterialNo AND t.BucketID = b.id) AS Chosen " +
                "FROM Buckets b WHERE b.MaterialNo = @MaterialNo ORDER BY b.AreaNo, b.BucketNo", P("@MaterialNo", MaterialNo));
        }

        public DataTable GetMultiTanksList()
        {
            // The LEFT JOINs keep links whose bucket or part is gone; those rows show null AreaNo,
            // BucketNo or PartName.
            return Query("SELECT t.id, t.MaterialNo, p.PartName, t.BucketID, b.AreaNo, b.BucketNo, t.ChannelType FROM MultiTanks t " +
                "LEFT JOIN Buckets b ON b.id = t.BucketID LEFT JOIN Parts p ON p.PartNo = t.MaterialNo ORDER BY t.MaterialNo, b.BucketNo");
        }

        /// <summary>
        /// The buckets (ids) in lt become the material's chosen buckets, in place of the former.
        /// </summary>
        public void SaveMultiTankChoice(string MaterialNo, List<string> lt)
        {
            InTransaction(execute =>
            {
                // Deleting first makes this a replacement: an empty lt clears the set, and an id
                // repeated in lt is inserted twice.
                execute("DELETE FROM MultiTanks WHERE MaterialNo = @MaterialNo", new[] { P("@MaterialNo", MaterialNo) });
                foreach (string bucketID in lt)
                    execute("INSERT INTO MultiTanks (MaterialNo, BucketID) VALUES (@MaterialNo, @BucketID)", new[] { P("@MaterialNo", MaterialNo), P("@BucketID", bucketID) });
            });
        }

        public void UpdateMultiTanks(int id, int ChannelType, string MaterialNo)
        {
            // Changing MaterialNo moves the row to another material, so saving the old material no
            // longer deletes it.
            Execute("UPDATE MultiTanks SET ChannelType = @ChannelType, MaterialNo = @MaterialNo WHERE id = @id",
                P("@ChannelType", ChannelType), P("@MaterialNo", MaterialNo), P("@id", id));
        }
    }
}
