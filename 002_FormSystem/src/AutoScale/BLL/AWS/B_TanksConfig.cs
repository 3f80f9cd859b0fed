/*
 * Handles tank and mixer-channel configuration: listing tanks, checking whether a bucket group or
 * tank number exists, adding and deleting tanks, listing mixers and one mixer's channels, saving
 * the channel layout from a grid, and reading tank-to-channel data and tank quantities. Each
 * method forwards to the single D_TanksConfig held in the field, chosen by the constructor, and
 * returns its result unchanged. The existence and deletability checks are separate methods that
 * AddBucketNo and DeleteBucketNo do not call. Exceptions are rethrown with a bare throw, except in
 * GetMachineChannels, which uses throw ex.
 */
using AutoScale.DAL.AWS;
using AutoScale.Model;
using AutoScale.Model.AWS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;


namespace AutoScale.BLL.AWS
{
    public class B_TanksConfig
    {
        /// <summary>
        /// Shared by every call on this instance. It stays null if the config constructor lacks a
        /// key.
        /// </summary>
        private D_TanksConfig d_TanksConfig;

        public B_TanksConfig()
        {
            d_TanksConfig = new D_TanksConfig();
        }

        /// <summary>
        /// 构造函数，从配置文件里读取连接信息
        /// </summary>
        /// <param name="dicConfig">配置信息键值对</param>
        public B_TanksConfig(Dictionary<string, string> dicConfig)
        {
            // If either key is missing, nothing is assigned and every later call throws
            // NullReferenceException.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_TanksConfig = new D_TanksConfig(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }

        /// <summary>
        /// 获取料罐视图
        /// </summary>
        /// <returns>料罐视图</returns>
        public DataTable GetTanks()
        {
            try
            {
                // The bare throw leaves the exception and its stack trace untouched.
                return d_TanksConfig.GetTanks();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        ///判断桶群是否存在
        /// </summary>
        /// <param name="s_id">id</param>
        /// <param name="sBucketGroup">料桶群号</param>
        /// <param name="s_PartNo">物料号</param>
        public bool IsBucketGroupExist(string s_id, string sBucketGroup, string s_PartNo)
        {
            try
            {
                // All three values go through as strings. Which combination counts as a match is
                // decided in D_TanksConfig.
                return d_TanksConfig.IsBucketGroupExist(s_id, sBucketGroup, s_PartNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断料罐是否存在
        /// </summary>
        /// <param name="bm">料罐实体</param>
        public bool IsBucketNoExist(BucketsModel bm)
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
        /// 增加料罐
        /// </summary>
        /// <param name="bm">料罐实体</param>
        public void AddBucketNo(BucketsModel bm)
        {
            try
            {
                // IsBucketNoExist is not called here, so duplicate handling is left to
                // D_TanksConfig.
                d_TanksConfig.AddBucketNo(bm);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 检测料罐能否被删除
        /// </summary>
        /// <param name="sid">料罐号</param>
        /// <returns>料罐是否被删除</returns>
        public bool BucketNoCanBeDelete(string sid)
        {
            try
            {
                // Takes the same sid value as DeleteBucketNo, so the check and the delete can run
                // back to back on one identifier.
                return d_TanksConfig.BucketNoCanBeDelete(sid);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 删除料罐
        /// </summary>
        /// <param name="sid">料罐号</param>
        public void DeleteBucketNo(string sid)
        {
            try
            {
                // BucketNoCanBeDelete is not consulted here. The guard applies only if the caller
                // ran it first.
                d_TanksConfig.DeleteBucketNo(sid);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 获取所有的混炼机
        /// </summary>
        /// <returns>混炼机数据表</returns>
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
        /// 获取混炼机信息
        /// </summary>
        /// <param name="MachineID">混炼机编号</param>
        /// <returns>通道信息</returns>
        public DataSet GetMachineChannels(int MachineID)
        {
            try
            {
                // Returns a DataSet rather than a DataTable, so the caller reads whichever tables
                // D_TanksConfig puts in it.
                return d_TanksConfig.GetMachineChannels(MachineID);
            }
            catch (Exception ex)
            {
                // throw ex resets the stack trace to this line, unlike the bare throw in the other
                // methods of this class.
                throw ex;
            }
        }

        /// <summary>
        /// 保存混炼机布置
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="dgv">数据控件</param>
        public void SaveChannels(DataTable dt, DataGridView dgv)
        {
            try
            {
                // Passes both the table and the grid control to the data layer, so saving needs a
                // Windows Forms DataGridView from the caller.
                d_TanksConfig.SaveChannels(dt, dgv);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        ///通道选料罐
        /// </summary>
        /// <returns>料罐物料数据表</returns>
        public DataTable GetTanksForChannels()
        {
            try
            {
                return d_TanksConfig.GetTanksForChannels();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 获取混炼机配置数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetChannelsTanks()
        {
            try
            {
                // Like GetTanksForChannels, this takes no filter and returns the data layer's
                // table as-is.
                return d_TanksConfig.GetChannelsTanks();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取料罐物料数量
        /// </summary>
        /// <returns>料罐物料数量</returns>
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
