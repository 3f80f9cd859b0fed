/*
 * Business-layer wrapper for groups. Each method forwards to a D_Groups instance and rethrows any
 * exception unchanged, adding no rules of its own. The existence and deletability checks are
 * separate calls; AddGroups and DeleteGroups do not call them.
 */
using System.Data;
using System.Collections.Generic;
using AutoScale.DAL.AWS;
using AutoScale.Model;
using AutoScale.Model.AWS;

namespace AutoScale.BLL.AWS
{
    public class B_Groups
    {

        D_Groups d_Groups;

        public B_Groups()
        {
            d_Groups = new D_Groups();
        }

        /// <summary>
        /// Without both "connstring" and "DBIP" the field stays null, and every method on this
        /// instance throws NullReferenceException.
        /// </summary>
        public B_Groups(Dictionary<string, string> dicConfig)
        {
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_Groups = new D_Groups(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }

        #region 组别
        public DataTable GetGroups()
        {
            try
            {
                return d_Groups.GetGroups();
            }
            catch
            {
                throw;
            }
        }

        public bool isGroupExisting(string GroupNo)
        {
            try
            {
                return d_Groups.isGroupExisting(GroupNo);
            }
            catch
            {
                throw;
            }
        }

        public void AddGroups(GroupsModel gm)
        {
            try
            {
                d_Groups.AddGroups(gm);
            }
            catch
            {
                throw;
            }
        }

        public bool CanBeDeleteGroups(string GroupNo)
        {
            try
            {
                return d_Groups.CanBeDeleteGroups(GroupNo);
            }
            catch
            {
                throw;
            }
        }

        public void DeleteGroups(string GroupNo)
        {
            try
            {
                d_Groups.DeleteGroups(GroupNo);
            }
            catch
            {
                throw;
            }
        }
        #endregion


    }
}
