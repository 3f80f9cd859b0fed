/*
 * Gives the business layer access to tank, bucket and channel configuration: it lists tanks and
 * channels, checks bucket groups and numbers, adds and deletes buckets, and saves channel settings
 * from a grid. Each instance owns one D_TanksConfig, created in its constructor with or without a
 * connection string, and forwards every call to it. Most methods rethrow with a bare throw.
 * GetMachineChannels uses throw e instead, which starts the exception's stack trace again at that
 * method.
 */
using System;
using System.Data;
using FormSystem.DAL.AWS;
using FormSystem.Model.AWS;
using System.Windows.Forms;

namespace FormSystem.BLL.AWS
{
    public class B_TanksConfig
    {
        /// <summary>
        /// Assigned once by a constructor and shared by all calls.
        /// </summary>
        private D_TanksConfig d_TanksConfig;

        public B_TanksConfig()
        {
            d_TanksConfig = new D_TanksConfig();
        }
        public B_TanksConfig(string connectionString)
        {
            d_TanksConfig = new D_TanksConfig(connectionString);
        }

        public DataTable GetTanks()
        {
            try
            {
                return d_TanksConfig.GetTanks();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// All three identifiers are strings and are passed on in this order, so s_id and s_PartNo
        /// reach the data layer with the group name.
        /// </summary>
        public Boolean IsBucketGroupExist(string s_id, string sBucketGroup, string s_PartNo)
        {
            try
            {
                return d_TanksConfig.IsBucketGroupExist(s_id, sBucketGroup, s_PartNo);
            }
            catch
            {
                throw;
            }
        }

        public Boolean IsBucketNoExist(BucketsModel bm)
        {
            try
            {
                return d_TanksConfig.IsBucketNoExist(bm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// No existence check runs here; IsBucketNoExist is a separate call, and the caller makes
        /// it first if needed.
        /// </summary>
        public void AddBucketNo(BucketsModel bm)
        {
            try
            {
                d_TanksConfig.AddBucketNo(bm);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same sid string that DeleteBucketNo takes, so the check and the delete can use
        /// one value.
        /// </summary>
        public Boolean BucketNoCanBeDelete(string sid)
        {
            try
            {
                return d_TanksConfig.BucketNoCanBeDelete(sid);
            }
            catch
            {
                throw;
            }
        }

        public void DeleteBucketNo(string sid)
        {
            try
            {
                d_TanksConfig.DeleteBucketNo(sid);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询Channels信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetChannels()
        {
            try
            {
                return d_TanksConfig.GetChannels();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询机台通道信息
        /// </summary>
        /// <param name="MachineID"></param>
        /// <returns></returns>
        public DataSet GetMachineChannels(int MachineID)
        {
            try
            {
                // MachineID is an int, and the result is a DataSet rather than a single table.
                return d_TanksConfig.GetMachineChannels(MachineID);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 保存通道配置
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dgv"></param>
        public void SaveChannels(DataTable dt, DataGridView dgv)
        {
            try
            {
                // The form's DataGridView goes to the data layer along with the table, which ties
                // this save to Windows Forms.
                d_TanksConfig.SaveChannels(dt, dgv);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询料桶及通道配置
        /// </summary>
        /// <returns></returns>
        public DataTable GetTanksForChannels()
        {
            try
            {
                // Takes no arguments; this and the two queries below differ only in which
                // data-layer method they call.
                return d_TanksConfig.GetTanksForChannels();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询通道料桶信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetChannelsTanks()
        {
            try
            {
                return d_TanksConfig.GetChannelsTanks();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询料桶数量
        /// </summary>
        /// <returns></returns>
        public DataTable GetTanksAndQty()
        {
            try
            {
                return d_TanksConfig.GetTanksAndQty();
            }
            catch
            {
                throw;
            }
        }
    }
}
