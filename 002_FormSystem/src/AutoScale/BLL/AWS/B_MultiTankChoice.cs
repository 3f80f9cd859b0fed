/*
 * Forwards material-to-tank choice requests to one D_MultiTankChoice kept for the instance's
 * lifetime. These cover the tanks offered for one material, saving a material's chosen list,
 * listing all entries and updating one entry by id. The constructor used decides which connection
 * that object gets.
 */
using System.Data;
using AutoScale.DAL.AWS;
using System.Collections.Generic;

namespace AutoScale.BLL.AWS
{
    public class B_MultiTankChoice
    {
        private D_MultiTankChoice d_MultiTankChoice;

        public B_MultiTankChoice()
        {
            d_MultiTankChoice = new D_MultiTankChoice();
        }

        /// <summary>
        /// 构造函数，从配置文件里读取连接信息
        /// </summary>
        /// <param name="dicConfig">配置信息键值对</param>
        public B_MultiTankChoice(Dictionary<string, string> dicConfig)
        {
            // With either key missing, the field stays null and each method below throws
            // NullReferenceException.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_MultiTankChoice = new D_MultiTankChoice(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }
        public DataTable GetMultiTanks(string MaterialNo)
        {
            try
            {
                // The bare throw keeps the original exception and stack trace, as in every method
                // of this class.
                return d_MultiTankChoice.GetMultiTanks(MaterialNo);
            }
            catch
            {
                throw;
            }
        }

        public void SaveMultiTankChoice(string MaterialNo, List<string> lt)
        {
            try
            {
                // The list reference goes to the data layer as given. An empty list is passed on
                // unchanged, and what it means is decided there.
                d_MultiTankChoice.SaveMultiTankChoice(MaterialNo, lt);
            }
            catch
            {
                throw;
            }
        }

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
        public void UpdateMultiTanks(int id, int ChannelType, string MaterialNo)
        {
            try
            {
                // id selects the entry. ChannelType and MaterialNo are forwarded without checks.
                d_MultiTankChoice.UpdateMultiTanks(id, ChannelType, MaterialNo);
            }
            catch
            {
                throw;
            }
        }
    }
}
