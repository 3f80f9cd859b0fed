/*
 * Business-layer wrapper for the main form's data: menus, work order lists, production parameters,
 * bucket lookups, alarms and saving a DataTable to a named table. Each is forwarded to D_MainForm
 * with results returned unchanged and exceptions rethrown by a bare throw. The class also owns a
 * static RefreshWorkOrder event, shared by every instance, that RefreshWorkOrderList raises so
 * subscribers can reload their work order lists.
 */
using System.Collections.Generic;
using System.Data;
using FormSystem.DAL.AWS;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.BLL.AWS
{
    public class B_MainForm
    {
        /// <summary>
        /// The only data helper; every instance method goes through it.
        /// </summary>
        private D_MainForm d_MainForm;

        public B_MainForm()
        {
            d_MainForm = new D_MainForm();
        }

        /// <summary>
        /// Passes the connection string on, so all queries of this object use that database.
        /// </summary>
        public B_MainForm(string connectionString)
        {
            d_MainForm = new D_MainForm(connectionString);
        }


        /// <summary>
        /// 查询工作菜单（最终版）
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
        /// 刷新遗留和待配（最终版）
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
        /// Overload that hands FinishRows and AllRows to the data layer; the parameterless version
        /// passes neither.
        /// </summary>
        public DataTable GetWorkOrderList(int FinishRows, int AllRows)
        {
            try
            {
                return d_MainForm.GetWorkOrderList(FinishRows, AllRows);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 查询工单列表(最终版)
        /// </summary>
        /// <returns></returns>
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
        /// 查询生产工艺参数（最终版）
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
        /// 更新生产工艺参数值（最终版）
        /// </summary>
        /// <returns></returns>
        public void UpdateWorkingParameter(List<FormulaEntryModel> lt)
        {
            try
            {
                // The list is forwarded whole, and an empty list is not filtered out here.
                d_MainForm.UpdateWorkingParameter(lt);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 查询下一个要生产的工单（最终版）
        /// </summary>
        /// <returns></returns>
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

        /// <summary>
        /// 更新日计划查单子（最终版）
        /// </summary>
        public void UpdateSortIDForChaDan(string wo1, string wo2, int sid2)
        {
            try
            {
                // Both work order numbers and sid2 go through as given; nothing here checks that
                // they differ.
                d_MainForm.UpdateSortIDForChaDan(wo1, wo2, sid2);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 更新工单目标炼胶数量（最终版）
        /// </summary>
        public void UpdateTargetBatchNum(string WorkOrderNo, string BatchNum)
        {
            try
            {
                // BatchNum stays a string at this layer; any parsing happens in D_MainForm.
                d_MainForm.UpdateTargetBatchNum(WorkOrderNo, BatchNum);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Handlers take and return nothing, so each one must fetch fresh data itself when raised.
        /// </summary>
        public delegate void ParamEventArgs();//定义一个无参数无返回值的委托
        /// <summary>
        /// Static, so one handler list is shared by all instances and raising it needs no instance;
        /// handlers stay referenced until removed with -=.
        /// </summary>
        public static event ParamEventArgs RefreshWorkOrder;
        public static void RefreshWorkOrderList()
        {
            // With no subscriber this does nothing; otherwise every handler runs synchronously on
            // the calling thread, one after another.
            if (RefreshWorkOrder != null)
                RefreshWorkOrder();
        }

        /// <summary>
        /// 查询待炼料罐（最终版）
        /// </summary>
        /// <param name="ChannelType"></param>
        /// <param name="ChannelNo"></param>
        /// <returns></returns>
        public DataTable GetBucketNoForManualMode(int ChannelType, int ChannelNo)
        {
            try
            {
                // Both channel numbers are passed as integers with no range check here.
                return d_MainForm.GetBucketNoForManualMode(ChannelType, ChannelNo);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 增加报警信息（最终版）
        /// </summary>
        /// <param name="am"></param>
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

        /// <summary>
        /// 将DataTable的数据保存到DB中。
        /// </summary>
        /// <param name="TableName">DB中的表名</param>
        /// <param name="dt">需要保存的DataTable</param>
        public void SaveDataTableToDB(string TableName, DataTable dt)
        {
            try
            {
                // The table name and DataTable go straight to D_MainForm; no column matching
                // happens at this layer.
                d_MainForm.SaveDataTableToDB(TableName, dt);
            }
            catch
            {
                throw;
            }
        }
    }
}
