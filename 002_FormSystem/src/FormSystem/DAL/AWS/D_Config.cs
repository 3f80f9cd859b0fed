using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_Config : DalBase
    {
        public D_Config()
        {
        }

        public D_Config(string connectionString)
            : base(connectionString)
        {
        }

        public void ClearDatabase(List<string> ltTables)
        {
            throw new NotImplementedException();
        }

        public void ClearRemoteDatabase(List<string> ltTables)
        {
            throw new NotImplementedException();
        }

        public DataTable GetBucketParameter()
        {
            throw new NotImplementedException();
        }

        public DataTable GetDefaultParameter()
        {
            throw new NotImplementedException();
        }

        public DataTable GetLevels()
        {
            throw new NotImplementedException();
        }

        public DataTable GetMenuLevels(bool IsAdvanced)
        {
            throw new NotImplementedException();
        }

        public DataTable GetRoles()
        {
            throw new NotImplementedException();
        }

        public void ReadXmlTodgv(string IOGroup, string path, DataGridView dgv)
        {
            throw new NotImplementedException();
        }

        public void SaveDataTableToXml(DataTable dt, string xmlFilePath)
        {
            throw new NotImplementedException();
        }

        public void SaveDefaultParameter(DataTable dt, DataGridView dgv)
        {
            throw new NotImplementedException();
        }

        public void SaveMenuLevels(DataTable dt, DataGridView dgv)
        {
            throw new NotImplementedException();
        }

        public void UpdatePassword(string LevelID, string Password)
        {
            throw new NotImplementedException();
        }

        public void UpdateXml(string IOGroup, string path, DataGridView dgv)
        {
            throw new NotImplementedException();
        }

        public bool UserLogin(string LevelID, string strPassword)
        {
            throw new NotImplementedException();
        }

        public void WriteDtToXml(string IOGroup, string path, DataTable pDt, string Description)
        {
            throw new NotImplementedException();
        }
    }
}
