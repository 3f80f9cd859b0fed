using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

namespace FormSystem.DAL.AWS
{
    public class D_Shifts : DalBase
    {
        public D_Shifts()
        {
        }

        public D_Shifts(string connectionString)
            : base(connectionString)
        {
        }

        public void AddShiftEntry(ShiftsEntryModel sem)
        {
            throw new NotImplementedException();
        }

        public void AddShifts(ShiftsModel sm)
        {
            throw new NotImplementedException();
        }

        public bool CanBeDeleteShifts(string ShiftNo)
        {
            throw new NotImplementedException();
        }

        public void DeleteShiftEntry(string ShiftEntryID)
        {
            throw new NotImplementedException();
        }

        public void DeleteShifts(string ShiftGuid)
        {
            throw new NotImplementedException();
        }

        public DataTable GetShiftEntry(string ShiftGuid)
        {
            throw new NotImplementedException();
        }

        public DataTable GetShiftEntryByDate()
        {
            throw new NotImplementedException();
        }

        public string GetShiftNameByCurTime()
        {
            throw new NotImplementedException();
        }

        public DataTable GetShifts()
        {
            throw new NotImplementedException();
        }

        public bool isShiftExisting(string ShiftNo)
        {
            throw new NotImplementedException();
        }

        public bool isShiftNameExisting(string ShiftGuid, string ShiftName)
        {
            throw new NotImplementedException();
        }

        public void SaveShiftEntry(List<ShiftsEntryModel> ShiftEntryList)
        {
            throw new NotImplementedException();
        }

        public void SetShiftDefault(string ShiftGuid, bool isDefault)
        {
            throw new NotImplementedException();
        }

        public void SetShiftEffect(string ShiftGuid, bool isEffect)
        {
            throw new NotImplementedException();
        }
    }
}
