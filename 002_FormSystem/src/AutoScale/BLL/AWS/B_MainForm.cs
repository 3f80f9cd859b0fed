/*
 * Business-layer wrapper for the main form's data: work orders, working parameters, manual-mode
 * bucket lookup, alarms, and saving a whole DataTable by table name. Each call is forwarded to one
 * D_MainForm instance, with exceptions rethrown unchanged. The class also owns a static
 * RefreshWorkOrder event, which any code can raise through RefreshWorkOrderList to make every
 * subscriber reload the work-order list, independent of any instance or database connection.
 */
using System.Data;
using AutoScale.DAL.AWS;
using System.Collections.Generic;
using AutoScale.Model.AWS;
using AutoScale.Model;

namespace AutoScale.BLL.AWS
{
    public class B_MainForm
    {
        #region Var
            D_MainForm d_MainForm;
        #endregion

        public B_MainForm()
        {
            d_MainForm = new D_MainForm();
        }

        /// <summary>
        /// Needs both "connstring" and "DBIP"; otherwise d_MainForm stays null and every data
        /// method throws NullReferenceException, though the static event still works.
        /// </summary>
        public B_MainForm(Dictionary<string, string> dicConfig)
        {
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_MainForm = new D_MainForm(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }


        /// <summary>
        /// get MenuLevel
        /// </summary>
        /// <returns></returns>
        public DataTable GetMenuLevel()
        {
            try
            {
                return d_MainForm.GetMenuLevel();
            }
            catch
            {
                throw;

            }
        }

        /// <summary>
        ///get WorkOrderList 
        /// </summary>
        /// <returns></returns>
        public DataTable GetWorkOrderList()
        {
            try
            {
                return d_MainForm.GetWorkOrderList();

            }
            catch
            {
                throw;

            }
        }

        /// <summary>
        /// Overload that passes FinishRows and AllRows through to D_MainForm; how they shape the
        /// list is decided there.
        /// </summary>
        public DataTable GetWorkOrderList(int FinishRows,int AllRows)
        {
            try
            {
                return d_MainForm.GetWorkOrderList(FinishRows,AllRows);

            }
            catch
            {
                throw;

            }
        }

        public DataTable GetWorkOrderListNew()
        {
            try
            {
                return d_MainForm.GetWorkOrderListNew();

            }
            catch
            {
                throw;

            }
        }

        /// <summary>
        ///get WorkingParameter 
        /// </summary>
        /// <returns></returns>
        public DataTable GetWorkingParameter(string WorkOrderNo)
        {
            try
            {
                return d_MainForm.GetWorkingParameter(WorkOrderNo);

            }
            catch
            {
                throw;

            }
        }

        /// <summary>
        /// Sends the whole list in one call; nothing here checks its contents or treats an empty
        /// list specially.
        /// </summary>
        public void UpdateWorkingParameter(List<FormulaEntryModel> lt)
        {
            try
            {
                d_MainForm.UpdateWorkingParameter(lt);

            }
            catch
            {
                throw;

            }
        }


        public DataTable GetNextWorkOrder()
        {
            try
            {
                return d_MainForm.GetNextWorkOrder();

            }
            catch
            {
                throw;

            }
        }

        //插单后更改配方排序
        public void UpdateSortIDForChaDan(string wo1, string wo2,int sid2)
        {
            try
            {
                d_MainForm.UpdateSortIDForChaDan(wo1, wo2,sid2);

            }
            catch
            {
                throw;

            }
        }

        /// <summary>
        /// BatchNum is passed as text, with no parsing or range check.
        /// </summary>
        public void UpdateTargetBatchNum(string WorkOrderNo,string BatchNum)
        {
            try
            {
                d_MainForm.UpdateTargetBatchNum(WorkOrderNo, BatchNum);
            }
            catch
            {
                throw;

            }
        }







        #region 刷新工单
        public delegate void ParamEventArgs();//无参数
        /// <summary>
        /// Static, so one subscriber list is shared by the whole process; a subscribed object stays
        /// referenced until it removes its handler.
        /// </summary>
        public static event ParamEventArgs RefreshWorkOrder;
        /// <summary>
        ///刷新工单
        /// </summary>
        public static void RefreshWorkOrderList()
        {
            // Handlers run synchronously on the caller's thread, in subscription order; with no
            // subscribers nothing happens. An exception in a handler reaches the caller and stops
            // the remaining handlers.
            if (RefreshWorkOrder != null) RefreshWorkOrder();
        }
        #endregion






        #region 手动模式
        public DataTable GetBucketNoForManualMode(int ChannelType, int ChannelNo)
        {
            try
            {
                return d_MainForm.GetBucketNoForManualMode(ChannelType, ChannelNo);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 警报
        public void AddAlarmMsg(AlarmModel am)
        {
            try
            {
                d_MainForm.AddAlarmMsg(am);
            }
            catch
            {
                throw;

            }
        }

        #endregion

        #region 共用

        /// <summary>
        /// TableName and the table's rows are handed unchanged to D_MainForm, which performs the
        /// write.
        /// </summary>
        public void SaveDataTableToDB(string TableName, DataTable dt)
        {
            try
            {
                d_MainForm.SaveDataTableToDB(TableName, dt);
            }
            catch
            {
                throw;
            }
        }
        #endregion


    }
}
