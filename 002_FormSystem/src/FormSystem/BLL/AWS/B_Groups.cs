/*
 * Business-layer wrapper for groups: each public method forwards to the matching D_Groups method
 * and returns its result unchanged, rethrowing any exception with a bare throw. Checks are
 * separate calls: AddGroups does not run isGroupExisting and DeleteGroups does not run
 * CanBeDeleteGroups, so callers make those calls first when they need them.
 */
using System.Data;
using FormSystem.DAL.AWS;
using FormSystem.Model;

namespace FormSystem.BLL.AWS
{
    public class B_Groups
    {
        private D_Groups d_Groups;

        public B_Groups()
        {
            d_Groups = new D_Groups();
        }

        /// <summary>
        /// The string goes to D_Groups unchanged; the parameterless constructor leaves D_Groups on
        /// its own default.
        /// </summary>
        public B_Groups(string connectionString)
        {
            d_Groups = new D_Groups(connectionString);
        }

        #region 查询

        /// <summary>
        /// 查询班组列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetGroups()
        {
            // A bare throw keeps the data layer's stack trace; every method in this class follows
            // the same pattern.
            try
            {
                return d_Groups.GetGroups();
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region 新增
        /// <summary>
        /// 判断班组是否存在
        /// </summary>
        /// <param name="GroupNo"></param>
        /// <returns></returns>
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
        /// <summary>
        /// 增加班组
        /// </summary>
        /// <param name="gm"></param>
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

        #endregion

        #region 删除

        /// <summary>
        /// 班组是否被使用过
        /// </summary>
        /// <param name="GroupNo"></param>
        /// <returns></returns>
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

        /// <summary>
        /// 删除班组
        /// </summary>
        /// <param name="GroupNo"></param>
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
