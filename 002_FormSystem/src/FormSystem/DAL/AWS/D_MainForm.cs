using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_MainForm : DalBase
    {
        public D_MainForm()
        {
        }

        public D_MainForm(string connectionString)
            : base(connectionString)
        {
        }

        public void AddAlarmMsg(AlarmModel am)
        {
            throw new NotImplementedException();
        }

        public DataTable GetBucketNoForManualMode(int ChannelType, int ChannelNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMenuLevel()
        {
            return Query("SELECT MenuNo, MenuName, ParentMenuNo, SortID, IsAdvanced, LanguageWordCode FROM Menus ORDER BY SortID, MenuNo");
        }

        public DataTable GetNextWorkOrder()
        {
            throw new NotImplementedException();
        }

        public DataTable GetWorkingParameter(string WorkOrderNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWorkOrderList()
        {
            throw new NotImplementedException();
        }

        public DataTable GetWorkOrderList(int FinishRows, int AllRows)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWorkOrderListNew()
        {
            throw new NotImplementedException();
        }

        public void SaveDataTableToDB(string TableName, DataTable dt)
        {
            throw new NotImplementedException();
        }

        public void UpdateSortIDForChaDan(string wo1, string wo2, int sid2)
        {
            throw new NotImplementedException();
        }

        public void UpdateTargetBatchNum(string WorkOrderNo, string BatchNum)
        {
            throw new NotImplementedException();
        }

        public void UpdateWorkingParameter(List<FormulaEntryModel> lt)
        {
            throw new NotImplementedException();
        }
    }
}
