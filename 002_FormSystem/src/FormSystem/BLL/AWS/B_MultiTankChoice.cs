/*
 * Gives the business layer access to multi-tank choices: it looks up the tanks for a material,
 * lists them, saves a chosen set and updates one entry. Each instance owns one D_MultiTankChoice,
 * built in its constructor with or without a connection string. Each method forwards its arguments
 * to that object and rethrows any exception unchanged.
 */
using System.Collections.Generic;
using System.Data;
using FormSystem.DAL.AWS;
using FormSystem.Model;

namespace FormSystem.BLL.AWS
{
    public class B_MultiTankChoice
    {
        /// <summary>
        /// Created once per instance and shared by all four methods.
        /// </summary>
        private D_MultiTankChoice d_MultiTankChoice;

        public B_MultiTankChoice()
        {
            d_MultiTankChoice = new D_MultiTankChoice();
        }

        public B_MultiTankChoice(string connectionString)
        {
            d_MultiTankChoice = new D_MultiTankChoice(connectionString);
        }

        /// <summary>
        /// 查询多工位
        /// </summary>
        /// <returns></returns>
        public DataTable GetMultiTanks(string MaterialNo)
        {
            try
            {
                return d_MultiTankChoice.GetMultiTanks(MaterialNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 保存复桶选择
        /// </summary>
        /// <param name="MaterialNo"></param>
        /// <param name="lt"></param>
        public void SaveMultiTankChoice(string MaterialNo, List<string> lt)
        {
            try
            {
                // MaterialNo and the list are passed on as given, and an empty list is passed on
                // the same way.
                d_MultiTankChoice.SaveMultiTankChoice(MaterialNo, lt);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询多工位列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetMultiTanksList()
        {
            try
            {
                return d_MultiTankChoice.GetMultiTanksList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// id, ChannelType and MaterialNo reach the data layer unchanged and in this order.
        /// </summary>
        public void UpdateMultiTanks(int id, int ChannelType, string MaterialNo)
        {
            try
            {
                d_MultiTankChoice.UpdateMultiTanks(id, ChannelType, MaterialNo);
            }
            catch
            {
                throw;
            }
        }

    }
}
