using System;
using System.Collections.Generic;
using System.Data;
using FormSystem.Model;
using MySqlConnector;

namespace FormSystem.DAL.AWS
{
    public class D_Shifts : DalBase
    {
        private const string EntryColumns = "id, ShiftGuid, EntryName, GroupNo, StartTime, EndTime, SN";

        public D_Shifts()
        {
        }

        public D_Shifts(string connectionString)
            : base(connectionString)
        {
        }

        private static MySqlParameter[] EntryValues(ShiftsEntryModel sem)
        {
            return new[] { P("@id", sem.id), P("@ShiftGuid", sem.ShiftGuid), P("@EntryName", sem.EntryName), P("@GroupNo", sem.GroupNo),
                P("@StartTime", sem.StartTime), P("@EndTime", sem.EndTime), P("@SN", sem.SN) };
        }

        private const string InsertEntrySql = "INSERT INTO ShiftEntry (ShiftGuid, EntryName, GroupNo, StartTime, EndTime, SN) " +
            "VALUES (@ShiftGuid, @EntryName, @GroupNo, @StartTime, @EndTime, @SN)";

        public void AddShiftEntry(ShiftsEntryModel sem)
        {
            Execute(InsertEntrySql, EntryValues(sem));
        }

        /// <summary>
        /// Adds the scheme under a new GUID (set in sm) unless it has one.
        /// </summary>
        public void AddShifts(ShiftsModel sm)
        {
            if (string.IsNullOrEmpty(sm.ShiftGuid))
                sm.ShiftGuid = Guid.NewGuid().ToString();
            Execute("INSERT INTO Shifts (ShiftGuid, ShiftNo, ShiftName, IsDefault, IsEffect, CreateTime) VALUES (@ShiftGuid, @ShiftNo, @ShiftName, @IsDefault, @IsEffect, NOW())",
                P("@ShiftGuid", sm.ShiftGuid), P("@ShiftNo", sm.ShiftNo), P("@ShiftName", sm.ShiftName), P("@IsDefault", sm.IsDefault), P("@IsEffect", sm.IsEffect));
        }

        /// <summary>
        /// Not while the scheme is in effect.
        /// </summary>
        public bool CanBeDeleteShifts(string ShiftNo)
        {
            return !Exists("SELECT 1 FROM Shifts WHERE ShiftNo = @ShiftNo AND IsEffect = 1", P("@ShiftNo", ShiftNo));
        }

        public void DeleteShiftEntry(string ShiftEntryID)
        {
            Execute("DELETE FROM ShiftEntry WHERE id = @id", P("@id", ShiftEntryID));
        }

        /// <summary>
        /// Deletes the scheme with its shifts.
        /// </summary>
        public void DeleteShifts(string ShiftGuid)
        {
            InTransaction(execute =>
            {
                execute("DELETE FROM ShiftEntry WHERE ShiftGuid = @ShiftGuid", new[] { P("@ShiftGuid", ShiftGuid) });
                execute("DELETE FROM Shifts WHERE ShiftGuid = @ShiftGuid", new[] { P("@ShiftGuid", ShiftGuid) });
            });
        }

        public DataTable GetShiftEntry(string ShiftGuid)
        {
            return Query("SELECT " + EntryColumns + " FROM ShiftEntry WHERE ShiftGuid = @ShiftGuid ORDER BY SN, StartTime, id", P("@ShiftGuid", ShiftGuid));
        }

        /// <summary>
        /// Today's shifts of the schemes in effect, each with its start and end on the calendar (a
        /// shift past midnight ends tomorrow).
        /// </summary>
        public DataTable GetShiftEntryByDate()
        {
            return Query("SELECT s.ShiftNo, s.ShiftName, e.id, e.EntryName, e.GroupNo, g.GroupName, TIMESTAMP(CURDATE(), e.StartTime) AS StartDateTime, " +
                "TIMESTAMP(CURDATE() + INTERVAL (e.EndTime <= e.StartTime) DAY, e.EndTime) AS EndDateTime FROM ShiftEntry e JOIN Shifts s ON s.ShiftGuid = e.ShiftGuid " +
                "LEFT JOIN WorkGroups g ON g.GroupNo = e.GroupNo WHERE s.IsEffect = 1 ORDER BY StartDateTime, e.SN");
        }

        /// <summary>
        /// The name of the shift in effect whose span holds the current time (a span past
        /// midnight included); empty when none does.
        /// </summary>
        public string GetShiftNameByCurTime()
        {
            object name = Scalar("SELECT e.EntryName FROM ShiftEntry e JOIN Shifts s ON s.ShiftGuid = e.ShiftGuid WHERE s.IsEffect = 1 AND (" +
                "(e.StartTime < e.EndTime AND CURTIME() >= e.StartTime AND CURTIME() < e.EndTime) OR " +
                "(e.StartTime >= e.EndTime AND (CURTIME() >= e.StartTime OR CURTIME() < e.EndTime))) ORDER BY s.IsDefault DESC, e.SN, e.id LIMIT 1");
            return name == null ? "" : name.ToString();
        }

        public DataTable GetShifts()
        {
            return Query("SELECT ShiftGuid, ShiftNo, ShiftName, IsDefault, IsEffect, CreateTime FROM Shifts ORDER BY ShiftNo");
        }

        public bool isShiftExisting(string ShiftNo)
        {
            return Exists("SELECT 1 FROM Shifts WHERE ShiftNo = @ShiftNo", P("@ShiftNo", ShiftNo));
        }

        /// <summary>
        /// True when another scheme than ShiftGuid has the name.
        /// </summary>
        public bool isShiftNameExisting(string ShiftGuid, string ShiftName)
        {
            return Exists("SELECT 1 FROM Shifts WHERE ShiftName = @ShiftName AND ShiftGuid <> @ShiftGuid", P("@ShiftName", ShiftName), P("@ShiftGuid", ShiftGuid ?? ""));
        }

        /// <summary>
        /// Stores each shift: a new one (id 0) is added, the others updated.
        /// </summary>
        public void SaveShiftEntry(List<ShiftsEntryModel> ShiftEntryList)
        {
            InTransaction(execute =>
            {
                foreach (ShiftsEntryModel sem in ShiftEntryList)
                    execute(sem.id == 0 ? InsertEntrySql : "UPDATE ShiftEntry SET EntryName = @EntryName, GroupNo = @GroupNo, StartTime = @StartTime, " +
                        "EndTime = @EndTime, SN = @SN WHERE id = @id", EntryValues(sem));
            });
        }

        /// <summary>
        /// Sets whether the scheme is the default; one default at a time.
        /// </summary>
        public void SetShiftDefault(string ShiftGuid, bool isDefault)
        {
            Execute("UPDATE Shifts SET IsDefault = CASE WHEN ShiftGuid = @ShiftGuid THEN @IsDefault ELSE 0 END WHERE ShiftGuid = @ShiftGuid OR @IsDefault",
                P("@ShiftGuid", ShiftGuid), P("@IsDefault", isDefault));
        }

        public void SetShiftEffect(string ShiftGuid, bool isEffect)
        {
            Execute("UPDATE Shifts SET IsEffect = @IsEffect WHERE ShiftGuid = @ShiftGuid", P("@IsEffect", isEffect), P("@ShiftGuid", ShiftGuid));
        }
    }
}
