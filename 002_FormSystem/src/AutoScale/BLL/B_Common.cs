/*
 * Exports DataGridView contents to a new Excel workbook or to a DataTable, and passes
 * local-database maintenance calls to a D_Common instance. UpdateLocalBasicInformation runs a
 * fixed sequence against D_Common. It first checks whether the material and bucket base data
 * differ from the host, then pulls the update, then marks it as done, logging each outcome. The
 * grid helpers use only the grid and Excel, never d_Common.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Common;
using AutoScale.DAL;
using System.Collections;

namespace AutoScale.BLL
{
    public class B_Common
    {
        AutoScale.DAL.D_Common d_Common;
        public B_Common()
        {
            d_Common = new AutoScale.DAL.D_Common();
        }
        public B_Common(System.Collections.Generic.Dictionary<string, string> dicConfig)
        {
            // D_Common is created only when both keys are present. Otherwise d_Common stays null.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_Common = new AutoScale.DAL.D_Common(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }
        /// <summary>
        /// 防止多构造函数 内部调用多构造
        /// </summary>
        /// <param name="connstring">数据库连接字符串</param>
        /// <param name="DBIP">数据库IP地址</param>
        public B_Common(string connstring, string DBIP)
        {
            // Unlike the dictionary constructor, this one always creates D_Common from the two
            // strings it receives, without checking them.
            d_Common = new AutoScale.DAL.D_Common(connstring, DBIP);
        }
        /// <summary>
        /// Returns false only for an empty grid. On any other path it returns true after filling a
        /// new Excel workbook. The workbook is never saved here. A shown one is left to the user;
        /// a hidden one, which the user can neither see nor close, is closed with its Excel.
        /// </summary>
        public bool DataGridviewShowToExcel(DataGridView dgv, bool isShowExcle)
        {
            //导出到Excel 
            if (dgv.Rows.Count == 0)
                return false;
            ///建立Excel对象   
            Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
            // The cells written below go to the active sheet of this newly added workbook.
            excel.Application.Workbooks.Add(true);
            //excel.Visible是设置启动EXCEL是否可视,False为不可视,True为可视   
            excel.Visible = isShowExcle;
            for (int i = 0; i < dgv.ColumnCount; i++)
            {
                //将DataGridView1的列标题导入到EXCEL表格第一行第i+1列 
                excel.Cells[1, i + 1] = dgv.Columns[i].HeaderText;
            }
            // Every row but the grid's blank new-row placeholder is exported. Data row i goes to
            // Excel row i+2, below the header. For example, grid row 0 goes to Excel row 2.
            for (int i = 0; i < dgv.RowCount; i++)
            {
                if (dgv.Rows[i].IsNewRow)
                    continue;
                for (int j = 0; j < dgv.ColumnCount; j++)
                {
                    // Text-typed cells get a leading apostrophe so Excel stores them as text; for
                    // example, "007" stays "007" instead of becoming the number 7. Other cells are
                    // written in their string form, and Excel may convert them.
                    if (dgv[j, i].ValueType == typeof(string))
                    {
                        excel.Cells[i + 2, j + 1] = "'" + Convert.ToString(dgv[j, i].Value);
                    }
                    else
                    {
                        excel.Cells[i + 2, j + 1] = Convert.ToString(dgv[j, i].Value);
                    }
                }
            }
            if (!isShowExcle)
            {
                excel.DisplayAlerts = false;
                excel.Quit();
            }
            return true;
        }
        /// <summary>
        /// 把DataGridView的数据转换成DataTable
        /// </summary>
        /// <param name="dgv"></param>
        /// <returns></returns>
        public DataTable GetDgvToTable(DataGridView dgv)
        {
            // Each column takes the grid column's Name, not its HeaderText. Every value is stored
            // as a string.
            DataTable dt = new DataTable();
            // 列强制转换
            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                DataColumn dc = new DataColumn(dgv.Columns[count].Name);
                dt.Columns.Add(dc);
            }
            // 循环行
            for (int count = 0; count < dgv.Rows.Count; count++)
            {
                DataRow dr = dt.NewRow();
                for (int countsub = 0; countsub < dgv.Columns.Count; countsub++)
                {
                    // Null cells are left unassigned, so they read back as DBNull.Value in the
                    // DataTable.
                    if (dgv.Rows[count].Cells[countsub].Value != null)
                        dr[countsub] = dgv.Rows[count].Cells[countsub].Value.ToString();
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        #region 更新本机基础数据（数据库数据转换到xml文件）
        /// <summary>
        /// 本机数据与主机是否发生了变化，期间标记是否发生了更新成功
        /// </summary>
        /// <returns></returns>
        public bool UpdateBasicDataChange()
        {
            try
            {
                return d_Common.UpdateBasicDataChange();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 更新本机基础信息
        /// 1.先判断，数据库是否存在需更新的物料，料桶等数据
        /// 2.本机物料料桶缓存表与主机是否一致，不一致则拉主机数据更新本机数据
        /// </summary>
        /// <returns></returns>
        public bool UpdateLocalBasicInformation()
        {
            // ret starts as false. The method therefore returns false when no update is needed,
            // false when the pull fails, and otherwise the result of the marking call.
            bool ret = false;
            try
            {
                ArrayList al = new ArrayList();
                // Every outcome below is written to the log under the name "BasicInformation" with
                // LogType.ALL_WORK.
                string slogName = "BasicInformation";
                /*先判断，数据库是否存在需更新的物料，料桶等数据*/
                if (d_Common.IsBasicDataChange())
                {
                    al.Clear();
                    al.Add("本机与主机物料料桶基本信息不一致，准备更新");
                    Log.GetIns().WriteReadmeLog(al, Log.LogType.ALL_WORK, slogName);

                    ret = d_Common.UpdateLocalBasicInformation();
                    if (ret)
                    {
                        // ret is overwritten by the marking step. A successful pull followed by a
                        // failed mark returns false, but the success entry below is written in
                        // both cases.
                        ret = d_Common.UpdateLocalBasicDataChange();
                        al.Clear();
                        al.Add("本机与主机物料料桶基本信息不一致，更新成功");
                        Log.GetIns().WriteReadmeLog(al, Log.LogType.ALL_WORK, slogName);
                    }
                    else
                    {
                        al.Clear();
                        al.Add("本机与主机物料料桶基本信息不一致，更新失败");
                        Log.GetIns().WriteReadmeLog(al, Log.LogType.ALL_WORK, slogName);
                    }
                }
                else
                {
                    al.Clear();
                    al.Add("本机与主机物料料桶基本信息一致，无需更新");
                    Log.GetIns().WriteReadmeLog(al, Log.LogType.ALL_WORK, slogName);
                }
            }
            catch
            {
                throw;
            }
            return ret;
        }
        /// <summary>
        /// 创建生产数据库
        /// </summary>
        /// <returns></returns>
        public bool CreateProcessDataBase(string DbName)
        {
            try
            {
                // The database name is passed on as given, and the boolean result comes from
                // D_Common unchanged.
                return d_Common.CreateProcessDataBase(DbName);
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// 判断当前数据库登录账户是否为sa账户
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserNotSa()
        {

            try
            {
                return d_Common.GetUserNotSa();
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion
    }
}
