using System.Data;
using System.Windows.Forms;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_TanksConfig : DalBase
    {
        private const string ChannelsSql =
            "SELECT c.id, c.MachineID, m.MachineName, c.ChannelType, c.ChannelNo, c.BucketID, b.AreaNo, b.BucketNo, b.MaterialNo " +
            "FROM Channels c LEFT JOIN Machines m ON m.MachineID = c.MachineID LEFT JOIN Buckets b ON b.id = c.BucketID";

        public D_TanksConfig()
        {
        }

        public D_TanksConfig(string connectionString)
            : base(connectionString)
        {
        }

        public void AddBucketNo(BucketsModel bm)
        {
            Execute("INSERT INTO Buckets (AreaNo, BucketGroup, BucketNo, PlcBucketNo, ChannelNum, MaterialNo, EditTime, MaterialEditTime) " +
                "VALUES (@AreaNo, @BucketGroup, @BucketNo, @PlcBucketNo, @ChannelNum, @MaterialNo, @EditTime, @MaterialEditTime)",
                P("@AreaNo", bm.AreaNo), P("@BucketGroup", bm.BucketGroup), P("@BucketNo", bm.BucketNo), P("@PlcBucketNo", bm.PlcBucketNo),
                P("@ChannelNum", bm.ChannelNum), P("@MaterialNo", bm.MaterialNo), P("@EditTime", bm.EditTime), P("@MaterialEditTime", bm.MaterialEditTime));
        }

        /// <summary>
        /// True only when the bucket holds no stock.
        /// </summary>
        public bool BucketNoCanBeDelete(string sid)
        {
            return !Exists("SELECT 1 FROM Buckets WHERE id = @id AND Stock <> 0", P("@id", sid));
        }

        public void DeleteBucketNo(string sid)
        {
            Execute("DELETE FROM Buckets WHERE id = @id", P("@id", sid));
        }

        public DataTable GetChannels()
        {
            return Query(ChannelsSql + " ORDER BY c.MachineID, c.ChannelType, c.ChannelNo");
        }

        /// <summary>
        /// The bucket and material of each channel.
        /// </summary>
        public DataTable GetChannelsTanks()
        {
            return Query("SELECT c.id, c.MachineID, c.ChannelType, c.ChannelNo, c.BucketID, b.BucketNo, b.MaterialNo, p.PartName, b.Stock " +
                "FROM Channels c JOIN Buckets b ON b.id = c.BucketID LEFT JOIN Parts p ON p.PartNo = b.MaterialNo ORDER BY c.MachineID, c.ChannelType, c.ChannelNo");
        }

        /// <summary>
        /// The machine (table "Machine") and its channels (table "Channels").
        /// </summary>
        public DataSet GetMachineChannels(int MachineID)
        {
            DataSet ds = QuerySet("SELECT MachineID, MachineCode, MachineName FROM Machines WHERE MachineID = @MachineID; " +
                ChannelsSql + " WHERE c.MachineID = @MachineID ORDER BY c.ChannelType, c.ChannelNo", P("@MachineID", MachineID));
            ds.Tables[0].TableName = "Machine";
            ds.Tables[1].TableName = "Channels";
            return ds;
        }

        /// <summary>
        /// The bucket view: each bucket with its material's name and its stock.
        /// </summary>
        public DataTable GetTanks()
        {
            return new D_MaterialAndTanks(ConnectionString).GetBuckets();
        }

        /// <summary>
        /// The stock of each material across its buckets (GetMaterialQty's "Materials" table).
        /// </summary>
        public DataTable GetTanksAndQty()
        {
            return new D_MaterialAndTanks(ConnectionString).GetMaterialQty(new BucketsModel()).Tables["Materials"];
        }

        /// <summary>
        /// The buckets a channel may take from: those with a material.
        /// </summary>
        public DataTable GetTanksForChannels()
        {
            return Query("SELECT b.id, b.AreaNo, b.BucketNo, b.MaterialNo, p.PartName FROM Buckets b LEFT JOIN Parts p ON p.PartNo = b.MaterialNo " +
                "WHERE b.MaterialNo IS NOT NULL ORDER BY b.AreaNo, b.BucketNo");
        }

        /// <summary>
        /// True when another bucket (not s_id) of the group holds another material than s_PartNo.
        /// </summary>
        public bool IsBucketGroupExist(string s_id, string sBucketGroup, string s_PartNo)
        {
            return Exists("SELECT 1 FROM Buckets WHERE id <> @id AND BucketGroup = @BucketGroup AND IFNULL(MaterialNo, '') <> IFNULL(@PartNo, '')",
                P("@id", string.IsNullOrEmpty(s_id) ? "0" : s_id), P("@BucketGroup", sBucketGroup), P("@PartNo", s_PartNo));
        }

        /// <summary>
        /// True when the area already has that bucket number.
        /// </summary>
        public bool IsBucketNoExist(BucketsModel bm)
        {
            return Exists("SELECT 1 FROM Buckets WHERE AreaNo = @AreaNo AND BucketNo = @BucketNo", P("@AreaNo", bm.AreaNo), P("@BucketNo", bm.BucketNo));
        }

        public void SaveChannels(DataTable dt, DataGridView dgv)
        {
            SaveTable(dt, dgv, "SELECT id, MachineID, ChannelType, ChannelNo, BucketID FROM Channels");
        }
    }
}
