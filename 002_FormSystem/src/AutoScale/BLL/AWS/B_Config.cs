/*
 * Passes operator, password, permission-level, database-clearing, alarm-parameter and
 * menu-permission calls to one D_Config instance, and chooses the XML file that the
 * configuration-grid reads and writes use. The parameterless overloads add a default and then call
 * the fuller ones: the clearing methods supply a one-element list holding "Other", and
 * GetMenuLevels supplies false. The XML methods use the shared path Mtd.FilePathSystemparameters
 * unless they build their own path under the application's base directory. Exceptions from
 * D_Config are rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AutoScale.DAL.AWS;
using Common;

namespace AutoScale.BLL.AWS
{
    public class B_Config
    {
        D_Config d_Config;
        public B_Config()
        {
            d_Config = new D_Config();
        }
        public B_Config(System.Collections.Generic.Dictionary<string, string> dicConfig)
        {
            // D_Config is created only when both keys are present. Without them d_Config stays
            // null for every method below.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_Config = new D_Config(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }
        /// <summary>
        /// 获得操作员列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetRoles()
        {
            try
            {
                return d_Config.GetRoles();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 更改用户密码
        /// </summary>
        /// <param name="LevelID"></param>
        /// <param name="Password"></param>
        public void UpdatePassword(string LevelID, string Password)
        {
            try
            {
                // Both UpdatePassword and UserLogin identify the account by LevelID rather than by
                // a user name.
                d_Config.UpdatePassword(LevelID, Password);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 获取权限等级
        /// </summary>
        /// <returns></returns>
        public DataTable GetLevels()
        {
            try
            {
                return d_Config.GetLevels();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="LevelID"></param>
        /// <param name="strPassword"></param>
        /// <returns></returns>
        public bool UserLogin(string LevelID, string strPassword)
        {
            try
            {
                // The boolean comes straight from D_Config. A database error reaches the caller as
                // an exception, not as false.
                return d_Config.UserLogin(LevelID, strPassword);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 清空数据库除了配置表的数据
        /// </summary>
        public void ClearDatabase()
        {
            try
            {
                List<string> ltTables = new List<string>();
                // This one-element list is the only thing that separates the parameterless
                // overload from calling ClearDatabase(List<string>) directly.
                ltTables.Add("Other");
                ClearDatabase(ltTables);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 清空本机数据库除了配置表的数据
        /// </summary>
        /// <param name="ltTables">如果有“Other”则清空除ltTables中表名记录以外的其他数据，否则只清空ltTables中表名记录的数据</param>
        public void ClearDatabase(List<string> ltTables)
        {
            try
            {
                d_Config.ClearDatabase(ltTables);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 清空远程数据库
        /// </summary>
        public void ClearRemoteDatabase()
        {
            try
            {
                List<string> ltTables = new List<string>();
                // This uses the same default list as ClearDatabase. The local and remote methods
                // differ only in which D_Config method receives the list.
                ltTables.Add("Other");
                ClearRemoteDatabase(ltTables);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 清空基础数据料桶、料桶物料、安全参数、物料)
        /// </summary>
        /// <param name="ltTables"></param>
        public void ClearRemoteDatabase(List<string> ltTables)
        {
            try
            {
                d_Config.ClearRemoteDatabase(ltTables);
            }
            catch
            {
                throw;
            }
        }

        #region 报警参数设置
        /// <summary>
        /// 报警参数设置
        /// </summary>
        /// <returns></returns>
        public DataTable GetDefaultParameter()
        {
            try
            {
                return d_Config.GetDefaultParameter();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 报警参数设置
        /// </summary>
        /// <returns></returns>
        public DataTable GetBucketParameter()
        {
            try
            {
                return d_Config.GetBucketParameter();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 保存报警参数设置
        /// </summary>
        /// <param name="dt"></param>
        public void SaveDefaultParameter(DataTable dt, DataGridView dgv)
        {
            try
            {
                // Both the table and the grid go to D_Config. This layer does not merge, compare
                // or validate them.
                d_Config.SaveDefaultParameter(dt, dgv);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 保存报警参数设置到XML
        /// </summary>
        /// <param name="dt"></param>
        public void SaveDataTableToXml(DataTable dt,string xmlFilePath)
        {
            try
            {
                // xmlFilePath is used exactly as the caller gives it. Unlike the other XML methods
                // here, this one does not choose a file itself.
                d_Config.SaveDataTableToXml(dt, xmlFilePath); 
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 菜单权限设置
        /// <summary>
        /// 菜单权限设置
        /// </summary> 
        /// <returns></returns>
        public DataTable GetMenuLevels()
        {
            try
            {
                // The parameterless overload always asks for the non-advanced view. Callers who
                // need the advanced view must pass true.
                return GetMenuLevels(false);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 菜单权限设置
        /// </summary>
        /// <param name="IsAdvanced">是否启用高级模式</param>
        /// <returns></returns>
        public DataTable GetMenuLevels(bool IsAdvanced)
        {
            try
            {
                return d_Config.GetMenuLevels(IsAdvanced);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 保存菜单权限设置
        /// </summary>
        /// <param name="dt"></param>
        public void SaveMenuLevels(DataTable dt, DataGridView dgv)
        {
            try
            {
                d_Config.SaveMenuLevels(dt, dgv);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 操作xml
        public void SaveToXmL(string IOGroup, DataTable pDt, string Description)
        {
            try
            {
                // This writes to Mtd.FilePathSystemparameters, the same file that UpdateXml writes
                // and ReadXmlTodgv reads. pDt is stored under the given IOGroup with the
                // Description text.
                d_Config.WriteDtToXml(IOGroup, Mtd.FilePathSystemparameters, pDt, Description);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 将DGV（系统配置界面）保存到Xml
        /// </summary>
        /// <param name="IOGroup"></param>
        /// <param name="dgv"></param>
        public void UpdateXml(string IOGroup, DataGridView dgv)
        {
            try
            {
                // The file path comes from the shared static Mtd.FilePathSystemparameters, so
                // changing that value redirects both this method and ReadXmlTodgv.
                d_Config.UpdateXml(IOGroup, Mtd.FilePathSystemparameters, dgv);
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// 将DGV（系统配置界面）保存到Xml
        /// </summary>
        /// <param name="IOGroup"></param>
        /// <param name="dgv"></param>
        public void UpdateXmls(string IOGroup, DataGridView dgv)
        {
            try
            {
                // The path to ScrewConfig.xml under the application base directory is rebuilt on
                // every call. ReadXmlTodgvs reads the same file, so these two methods form a pair
                // separate from UpdateXml and ReadXmlTodgv.
                string FilePathSystemparameters = AppDomain.CurrentDomain.BaseDirectory + "XML\\ScrewConfig.xml";
                d_Config.UpdateXml(IOGroup, FilePathSystemparameters, dgv);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// 将Xml中数据转换显示为Dgv（系统配置界面）
        /// </summary>
        /// <param name="IOGroup"></param>
        /// <param name="dgv"></param>
        public void ReadXmlTodgv(string IOGroup, DataGridView dgv)
        {
            try
            {
                d_Config.ReadXmlTodgv(IOGroup, Mtd.FilePathSystemparameters, dgv);
            }
            catch (Exception)
            {

                throw;
            }
        }
         /// <summary>
        /// 将Xml中数据转换显示为Dgv（系统配置界面）
        /// </summary>
        /// <param name="IOGroup"></param>
        /// <param name="dgv"></param>
        public void ReadDefaultsXmlTodgv(string IOGroup, DataGridView dgv,int CommType=0)
        {
            try
            {
                string xmlFilePath = string.Empty;
                // CommType selects the file. Both 0 and 1 map to SystemConfig.xml, and 2 maps to
                // MitsubishiSystemConfig.xml. For example, the default value 0 reads
                // XML\SystemConfig.xml under the base directory.
                switch (CommType)
	            {
                    case 0:
                        xmlFilePath = AppDomain.CurrentDomain.BaseDirectory + "XML\\SystemConfig.xml";
                        break;
                    case 1:
                        xmlFilePath = AppDomain.CurrentDomain.BaseDirectory + "XML\\SystemConfig.xml";
                        break;
                    case 2:
                        xmlFilePath = AppDomain.CurrentDomain.BaseDirectory + "XML\\MitsubishiSystemConfig.xml";
                        break;
                }
                
                // A CommType other than 0, 1 or 2 matches no case, so xmlFilePath is still
                // string.Empty when it is passed on here.
                d_Config.ReadXmlTodgv(IOGroup, xmlFilePath, dgv);
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// 将Xml中数据转换显示为Dgv（系统配置界面）
        /// </summary>
        /// <param name="IOGroup"></param>
        /// <param name="dgv"></param>
        public void ReadXmlTodgvs(string IOGroup, DataGridView dgv)
        {
            try
            {
                // This is the same ScrewConfig.xml path that UpdateXmls writes.
                string FilePathSystemparameters = AppDomain.CurrentDomain.BaseDirectory + "XML\\ScrewConfig.xml";
                d_Config.ReadXmlTodgv(IOGroup, FilePathSystemparameters, dgv);
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion 操作xml
    }
}
