using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL
{
    public class D_WordBank_XML : DalBase
    {
        public D_WordBank_XML()
        {
        }

        public D_WordBank_XML(string connectionString)
            : base(connectionString)
        {
        }

        public DataTable GetAlarmLog(DateTime DateFrom, DateTime DateTo, string AlarmGroup)
        {
            throw new NotImplementedException();
        }

        public DataTable GetConfigItems(string IOGroup)
        {
            throw new NotImplementedException();
        }

        public string GetLanguageTextByWordCode(string pWordCode)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMultiLanguageWords(string FormName)
        {
            throw new NotImplementedException();
        }

        public DataTable GetProcessConfig()
        {
            throw new NotImplementedException();
        }

        public DataTable GetProcessWordCode(string id)
        {
            throw new NotImplementedException();
        }

        public string GetWordCodeByLanguageText(string LanguageText)
        {
            throw new NotImplementedException();
        }

        public List<Model.XML.WordCodeModel> GetWordCodeDetail()
        {
            throw new NotImplementedException();
        }

        public List<Model.XML.WordCodeGroupModel> GetWordCodeGroupDetail()
        {
            throw new NotImplementedException();
        }

        public DataTable GetWordsXml(string WordClassCode, int TypeCode, string str)
        {
            throw new NotImplementedException();
        }

        public bool IfUseXmlWordBank()
        {
            throw new NotImplementedException();
        }
    }
}
