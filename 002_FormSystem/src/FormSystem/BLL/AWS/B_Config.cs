/*
 * Wraps a D_Config for roles, levels, login, password changes, database clearing, menu
 * permissions, and default and bucket parameters. It also reads and writes grid-based settings in
 * XML files. Each instance owns one D_Config, made with the default or a given connection string,
 * and every method rethrows the data layer's exceptions unchanged. XML paths are chosen here: the
 * main settings file comes from Mtd.FilePathSystemparameters, the screw settings from
 * XML\ScrewConfig.xml under the application base directory, and the defaults from SystemConfig.xml
 * or MitsubishiSystemConfig.xml depending on communication type. The DataGridView object itself is
 * handed down to D_Config, not a table built from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using FormSystem.DAL.AWS;
using System.Windows.Forms;
using FormSystem.Model;

namespace FormSystem.BLL.AWS
{
    public class B_Config
    {
        private D_Config d_Config;

        public B_Config()
        {
            d_Config = new D_Config();
        }

        public B_Config(string connectionString)
        {
            d_Config = new D_Config(connectionString);
        }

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

        public void UpdatePassword(string LevelID, string Password)
        {
            try
            {
                d_Config.UpdatePassword(LevelID, Password);
            }
            catch
            {
                throw;
            }
        }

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
        /// Returns D_Config's verdict for the given level and password unchanged; nothing is
        /// checked or transformed at this layer.
        /// </summary>
        public bool UserLogin(string LevelID, string strPassword)
        {
            try
            {
                return d_Config.UserLogin(LevelID, strPassword);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// for CS使用
        /// </summary>
        public void ClearDatabase()
        {
            // The no-argument overload builds a one-entry list holding the name "Other" and sends
            // it through the list overload, so both paths end in the same D_Config call.
            try
            {
                List<string> ltTables = new List<string>();
                ltTables.Add("Other");
                ClearDatabase(ltTables);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// for BS使用
        /// </summary>
        /// <param name="ltTables"></param>
        public void ClearDatabase(List<string> ltTables)
        {
            try
            {
                 // The table names are passed on as given. Which tables exist, and how each named
                 // one is cleared, is decided by D_Config.
                 d_Config.ClearDatabase(ltTables);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// for CS使用
        /// </summary>
        public void ClearRemoteDatabase()
        {
            // Mirrors ClearDatabase(): a one-entry list holding "Other" goes through
            // ClearRemoteDatabase(List<string>), which calls D_Config.ClearRemoteDatabase instead
            // of the local clear.
            try
            {
                List<string> ltTables = new List<string>();
                ltTables.Add("Other");
                ClearRemoteDatabase(ltTables);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// for BS使用  清除远程数据库表数据 根据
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

        /// <summary>
        /// 获取默认参数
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
        /// 获取料桶参数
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
        /// Both the DataTable and the grid are handed over together, so D_Config can draw on
        /// either. Nothing is copied between them here.
        /// </summary>
        public void SaveDefaultParameter(DataTable dt,DataGridView dgv)
        {
            try
            {
                d_Config.SaveDefaultParameter(dt, dgv);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// The file path is forwarded as given, with no check here that its folder exists.
        /// </summary>
        public void SaveDataTableToXml(DataTable dt, string xmlFilePath)
        {
            try
            {
                d_Config.SaveDataTableToXml(dt, xmlFilePath);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 获取 菜单权限
        /// </summary>
        /// <returns></returns>
        public DataTable GetMenuLevels()
        {
            try
            {
                // The non-advanced menu list, as GetMenuLevels(false).
                return GetMenuLevels(false);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取 菜单权限
        /// </summary>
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
        /// 保存权限设置
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dgv"></param>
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

        /// <summary>
        /// 保存配置  写入xml
        /// </summary>
        /// <param name="IOGroup"></param>区域时间
        /// <param name="pDt"></param>
        /// <param name="Description"></param>
        public void SaveToXmL(string IOGroup, DataTable pDt, string Description)
        {
            try
            {
                // Writes pDt under the IOGroup key to the file at Mtd.FilePathSystemparameters,
                // passing Description along with it. The caller cannot choose the target file
                // through this method.
                d_Config.WriteDtToXml(IOGroup, Mtd.FilePathSystemparameters, pDt, Description);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 更新配置  写入 xml 文件   根据:"GroupCode"
        /// </summary>
        /// <param name="IOGroup"></param>
        /// <param name="dgv"></param>
        public void UpdateXml(string IOGroup, DataGridView dgv)
        {
            try
            {
                // UpdateXml and UpdateXmls differ only in their target file: this one uses
                // Mtd.FilePathSystemparameters, and UpdateXmls uses the fixed ScrewConfig.xml.
                d_Config.UpdateXml(IOGroup, Mtd.FilePathSystemparameters, dgv);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public void UpdateXmls(string IOGroup, DataGridView dgv)
        {
            try
            {
                // BaseDirectory normally ends with a separator, so this yields
                // <base>\XML\ScrewConfig.xml. The path is rebuilt from the base directory on every
                // call rather than taken from Mtd.
                string path = AppDomain.CurrentDomain.BaseDirectory + "XML\\ScrewConfig.xml";
                d_Config.UpdateXml(IOGroup, path, dgv);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// 读取XML配置数据
        /// </summary>
        /// <param name="IOGroup"></param>
        /// <param name="dgv"></param>
        public void ReadXmlTodgv(string IOGroup, DataGridView dgv)
        {
            try
            {
                // Reads the IOGroup entries from the current settings file into the grid.
                // ReadDefaultsXmlTodgv makes the same D_Config call against a defaults file
                // instead.
                d_Config.ReadXmlTodgv(IOGroup, Mtd.FilePathSystemparameters, dgv);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        ///  读取XML配置数据  恢复给default
        /// </summary>
        /// <param name="IOGroup"></param>
        /// <param name="dgv"></param>
        public void ReadDefaultsXmlTodgv(string IOGroup, DataGridView dgv,int CommType=0)
        {
            try
            {
                string path = string.Empty;
                // CommType 0 and 1 both choose SystemConfig.xml, and 2 chooses
                // MitsubishiSystemConfig.xml; for example, CommType 2 gives
                // <base>\XML\MitsubishiSystemConfig.xml. Any other value leaves path as
                // string.Empty, which is still passed to ReadXmlTodgv.
                switch (CommType)
                {
                    case 0:
                        path = AppDomain.CurrentDomain.BaseDirectory + "XML\\SystemConfig.xml";
                        break;
                    case 1:
                        path = AppDomain.CurrentDomain.BaseDirectory + "XML\\SystemConfig.xml";
                        break;
                    //三菱通讯版本使用其特有的配置文件
                    case 2:
                        path = AppDomain.CurrentDomain.BaseDirectory + "XML\\MitsubishiSystemConfig.xml";
                        break;
                    default:
                        break;
                }
              
               d_Config.ReadXmlTodgv(IOGroup, path, dgv);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// 读取XML配置数据
        /// </summary>
        /// <param name="IOGroup"></param>
        /// <param name="dgv"></param>
        public void ReadXmlTodgvs(string IOGroup, DataGridView dgv)
        {
            try
            {
                // Reads the same file that UpdateXmls writes, so settings saved there are read
                // back here.
                string path = AppDomain.CurrentDomain.BaseDirectory + "XML\\ScrewConfig.xml";
                d_Config.ReadXmlTodgv(IOGroup, path, dgv);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
