/*
 * Exports a DataGridView to a new Excel workbook through Office interop, and converts a grid into
 * a DataTable of string columns. It also brings local basic material and bucket data in line with
 * the host through D_Common, logging each outcome. The constructors choose D_Common's connection:
 * the default, a given string, or a template filled with DBIP and 15. The two grid helpers use no
 * database and never touch d_Common.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Common;
using FormSystem.DAL;

namespace FormSystem.BLL 
{
    public class B_Common
    {
        private D_Common d_Common;

        public B_Common()
        {
            d_Common = new D_Common();
        }

        public B_Common(string connectionString)
        {
            d_Common = new D_Common(connectionString);
        }

        public B_Common(string connstring, string DBIP)
        {
            // String.Format puts DBIP into placeholder {0} and 15 into {1}. A template that uses a
            // placeholder index above {1} makes Format throw a FormatException.
            d_Common = new D_Common(string.Format(connstring, DBIP, 15));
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
            // A fresh workbook is added, and excel.Cells then addresses its active sheet.
            excel.Application.Workbooks.Add(true);
            //excel.Visible是设置启动EXCEL是否可视,False为不可视,True为可视   
            excel.Visible = isShowExcle;
            // Headers fill Excel row 1, with grid column i going to Excel column i+1, because
            // Excel cells are 1-based.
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
                    // String cells get a leading apostrophe so that Excel stores them as text. A
                    // code such as "007" then stays "007" instead of becoming the number 7.
                    if (dgv[j, i].ValueType == typeof(string))
                    {
                        excel.Cells[i + 2, j + 1] = "'" + Convert.ToString(dgv[j, i].Value);
                    }
                    else
                    {
                        // Other cells are written as their string form, which Excel may turn into
                        // numbers or dates. A null value is written as an empty string, because
                        // Convert.ToString(null) returns one.
                        excel.Cells[i + 2, j + 1] = Convert.ToString(dgv[j, i].Value);
                    }
                }
            }
            if (!isShowExcle)
            {
                // Turning alerts off lets Quit close Excel without a save prompt, which a hidden
                // instance could not show to anyone.
                excel.DisplayAlerts = false;
                excel.Quit();
            }
            return true;
        }

        /// <summary>  
        /// DataGridView转换成Datable,dgv为DataGridView控件名称  
        /// </summary>  
        /// <param name="dgv"></param>  
        /// <returns></returns>  
        public DataTable GetDgvToTable(DataGridView dgv)
        {
            DataTable dt = new DataTable();

            // 列强制为string类型  
            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                // Columns take the grid column's Name, not its header text. A DataColumn defaults
                // to string, and two grid columns with the same Name make Columns.Add throw.
                DataColumn dc = new DataColumn(dgv.Columns[count].Name);
                dt.Columns.Add(dc);
            }
            // Unlike the Excel export, this loop also copies the grid's new-row placeholder when
            // the grid shows one, producing a row whose cells stay DBNull.
            for (int count = 0; count < dgv.Rows.Count; count++)
            {
                DataRow dr = dt.NewRow();
                for (int countsub = 0; countsub < dgv.Columns.Count; countsub++)
                {
                    // Null cells are skipped and stay DBNull. All other cells are stored through
                    // ToString, so 3.5 becomes "3.5".
                    if (dgv.Rows[count].Cells[countsub].Value != null)
                        dr[countsub] = dgv.Rows[count].Cells[countsub].Value.ToString();
                }
                dt.Rows.Add(dr);
            }

            return dt;
        }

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
        /// Returns true only when the basic data differed and both UpdateLocalBasicInformation and
        /// the following UpdateLocalBasicDataChange succeeded. It returns false when the data
        /// already matched or the local update failed. The success log line is written once the
        /// local update succeeds, whatever UpdateLocalBasicDataChange returns.
        /// </summary>
        public bool UpdateLocalBasicInformation()
        {
            bool result=false;
            try
            {
                ArrayList arrList = new ArrayList();
                Common.Log.LogType logType = Common.Log.LogType.PLCConnectionDetail;
                string logName = "BasicInformation";
                if (d_Common.IsBasicDataChange())
                {
                    arrList.Clear();
                    arrList.Add("本机与主机物料料桶基本信息不一致，准备更新");
                    Common.Log.GetIns().WriteReadmeLog(arrList, logType, logName);
                    result = d_Common.UpdateLocalBasicInformation();
                    if (result)
                    {
                        result = d_Common.UpdateLocalBasicDataChange();
                        arrList.Clear();
                        arrList.Add("本机与主机物料料桶基本信息不一致，更新成功");
                        Common.Log.GetIns().WriteReadmeLog(arrList, logType, logName);
                    }
                    else
                    {
                        arrList.Clear();
                        arrList.Add("本机与主机物料料桶基本信息不一致，更新失败");
                        Common.Log.GetIns().WriteReadmeLog(arrList, logType, logName);
                    }
                }
                else
                {
                    arrList.Clear();
                    arrList.Add("本机与主机物料料桶基本信息一致，无需更新");
                    Common.Log.GetIns().WriteReadmeLog(arrList, logType, logName);
                }
            }
            catch
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// 初始化创建数据库
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public bool CreateProcessDataBase(string DbName)
        {
            try
            {
                return d_Common.CreateProcessDataBase(DbName);
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// 判断用户权限是否具备创建数据库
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
    }
}
