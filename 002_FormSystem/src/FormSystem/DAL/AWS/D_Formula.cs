using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_Formula : DalBase
    {
        public D_Formula()
        {
        }

        public D_Formula(string connectionString)
            : base(connectionString)
        {
        }

        public void AddFormula(FormulaModel fm)
        {
            throw new NotImplementedException();
        }

        public void AddFormulaByImport(FormulaModel fm)
        {
            throw new NotImplementedException();
        }

        public void AddFormulaEntry(FormulaEntryModel fem)
        {
            throw new NotImplementedException();
        }

        public void AddFormulaGroup(string GroupNo)
        {
            throw new NotImplementedException();
        }

        public void AddFormulaProcess(string strGUID, string ActionID, string sn)
        {
            throw new NotImplementedException();
        }

        public void AddLowMixerProcess(FormulaEntryModel fem)
        {
            throw new NotImplementedException();
        }

        public bool CanBeDeleteFormula(FormulaModel fm)
        {
            throw new NotImplementedException();
        }

        public bool CanDeleteFormulaGroup(string GroupNo)
        {
            throw new NotImplementedException();
        }

        public int CheckFormulaProcess(FormulaModel fm)
        {
            throw new NotImplementedException();
        }

        public void CopyFormula(FormulaModel fm)
        {
            throw new NotImplementedException();
        }

        public void DeleteFormula(FormulaModel fm)
        {
            throw new NotImplementedException();
        }

        public void DeleteFormulaGroup(string GroupNo)
        {
            throw new NotImplementedException();
        }

        public void DeleteFormulaProcess(string sid, string sn, string sGuid)
        {
            throw new NotImplementedException();
        }

        public void DelFormulaEntry(FormulaEntryModel fem)
        {
            throw new NotImplementedException();
        }

        public DataTable GetBlowdownRouting(string strGuid)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFormula(string formulaGroupNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFormula2(string formulaGroupNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFormulaConstantTemperatureParam(string FormulaGUID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFormulaConstantTempMixingParams(string FormulaNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFormulaEntryParam(FormulaEntryModel fepm)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFormulaGroup(bool HasNull)
        {
            throw new NotImplementedException();
        }

        public int GetPlatformConfigSN(int PlatformID)
        {
            throw new NotImplementedException();
        }

        public int GetProcessConfigSnByID(string ConfigID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetProcessEntry(string strGUID, string isHighLowProcess)
        {
            throw new NotImplementedException();
        }

        public DataTable GetProcessEntryByFormula(string strWorkOrder, string isHighLowProcess)
        {
            throw new NotImplementedException();
        }

        public DataTable GetScaleType(string pn)
        {
            throw new NotImplementedException();
        }

        public bool HaveMaterialFormulaEntry(FormulaEntryModel fem)
        {
            throw new NotImplementedException();
        }

        public bool IsExistFormulaEntry(FormulaEntryModel fem)
        {
            throw new NotImplementedException();
        }

        public bool isFormulaExisting(FormulaModel fm)
        {
            throw new NotImplementedException();
        }

        public bool isFormulaGroupExisting(string GroupNo)
        {
            throw new NotImplementedException();
        }

        public bool IsSerialStepNo(FormulaEntryModel fem)
        {
            throw new NotImplementedException();
        }

        public void SaveBlowdownRouting(DataTable dt, DataGridView dgv)
        {
            throw new NotImplementedException();
        }

        public void SaveFormulaEntry(DataTable dt, DataGridView dgv, string strGuid)
        {
            throw new NotImplementedException();
        }

        public void SaveFormulaProcess(DataTable dt, DataGridView dgv)
        {
            throw new NotImplementedException();
        }

        public void SortingFormulaProcess(int id1, int sn1, int id2, int sn2)
        {
            throw new NotImplementedException();
        }

        public void SwitchFeedType(string ProcessID, string ConfigCode)
        {
            throw new NotImplementedException();
        }

        public void UpdataFormulaGroup(FormulaModel fm)
        {
            throw new NotImplementedException();
        }

        public void UpdateFormulaByImport(FormulaModel fm)
        {
            throw new NotImplementedException();
        }

        public DataTable UpdateFormulaConstantTemperatureParam(ConstantTemperatureParamModel ctpModel)
        {
            throw new NotImplementedException();
        }

        public void UpdateHighLowMixerProcess(FormulaEntryModel fem)
        {
            throw new NotImplementedException();
        }

        public void VerifyFormula(FormulaModel fm)
        {
            throw new NotImplementedException();
        }
    }
}
