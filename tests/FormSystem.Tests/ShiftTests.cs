/*
 * Integration tests that drive the crew and shift business classes against the shared test
 * database and check what they store. Each test makes its own crews and shifts with unique numbers
 * and names, so rows already in the tables do not change the results. Shift entries are tied to a
 * shift through the ShiftGuid that adding the shift fills in. Calendar and current-time lookups
 * then read those entries back. The current-time test first switches every shift off, so only the
 * shifts it makes can match.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FormSystem.BLL.AWS;
using FormSystem.Model;
using FormSystem.Model.AWS;
using Xunit;

namespace FormSystem.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, which matters here because they
    /// all read and change the same tables.
    /// </summary>
    [Collection("db")]
    public class ShiftTests
    {
        private readonly B_Groups groups = new B_Groups(Db.ConnectionString);
        private readonly B_Shifts shifts = new B_Shifts(Db.ConnectionString);

        /// <summary>
        /// The tests rely on AddShifts filling in ShiftGuid on the model it is given, as the first
        /// assertion of the second test checks.
        /// </summary>
        private ShiftsModel NewShift(bool effect = false)
        {
            ShiftsModel sm = new ShiftsModel { ShiftNo = Db.Unique("S"), ShiftName = Db.Unique("Name"), IsEffect = effect };
            shifts.AddShifts(sm);
            return sm;
        }

        /// <summary>
        /// Rounds to whole minutes: 8 becomes 480 minutes and 1.25 becomes 75 minutes.
        /// </summary>
        private static TimeSpan Hours(double h)
        {
            return TimeSpan.FromMinutes(Math.Round(h * 60));
        }

        [Fact]
        public void Crews_AreAddedAndDeletedUntilAShiftOrARecordNamesThem()
        {
            string inShift = Db.Unique("C"), inRecord = Db.Unique("C"), free = Db.Unique("C");
            foreach (string no in new[] { inShift, inRecord, free })
                groups.AddGroups(new GroupsModel { GroupNo = no, GroupName = "Crew " + no });
            Assert.True(groups.isGroupExisting(free));
            // The IN filter counts only the three crews made here, so other crews in the table do
            // not matter.
            Assert.Equal(3, groups.GetGroups().Select("GroupNo IN ('" + inShift + "', '" + inRecord + "', '" + free + "')").Length);

            // One crew is named by a shift entry and another by a man-hours record. The third is
            // named nowhere, so only that one may be deleted.
            shifts.AddShiftEntry(new ShiftsEntryModel { ShiftGuid = NewShift().ShiftGuid, GroupNo = inShift, StartTime = Hours(8), EndTime = Hours(16) });
            new B_WeighingRecord(Db.ConnectionString).AddManHours(new ManHours { GroupID = inRecord, WorkOrderNo = Db.Unique("WO") });

            Assert.False(groups.CanBeDeleteGroups(inShift));
            Assert.False(groups.CanBeDeleteGroups(inRecord));
            Assert.True(groups.CanBeDeleteGroups(free));
            groups.DeleteGroups(free);
            Assert.False(groups.isGroupExisting(free));
        }

        [Fact]
        public void Shifts_AreAddedNamedMadeDefaultOrEffectiveAndDeleted()
        {
            ShiftsModel a = NewShift(), b = NewShift();
            Assert.False(string.IsNullOrEmpty(a.ShiftGuid));
            Assert.True(shifts.isShiftExisting(a.ShiftNo));
            // The GUID excludes that shift from the name check: a's own name is not a clash for a,
            // but the same name is a clash for b.
            Assert.False(shifts.isShiftNameExisting(a.ShiftGuid, a.ShiftName));
            Assert.True(shifts.isShiftNameExisting(b.ShiftGuid, a.ShiftName));

            // Setting b as default after a leaves exactly one default row in the whole table, and
            // it is b's.
            shifts.SetShiftDefault(a.ShiftGuid, true);
            shifts.SetShiftDefault(b.ShiftGuid, true);
            DataTable all = shifts.GetShifts();
            Assert.Single(all.Select("IsDefault = 1"));
            Assert.Equal(1, Convert.ToInt32(all.Select("ShiftGuid = '" + b.ShiftGuid + "'")[0]["IsDefault"]));

            // An effective shift cannot be deleted. Switching it off makes deletion allowed again.
            shifts.SetShiftEffect(a.ShiftGuid, true);
            Assert.False(shifts.CanBeDeleteShifts(a.ShiftNo));
            shifts.SetShiftEffect(a.ShiftGuid, false);
            Assert.True(shifts.CanBeDeleteShifts(a.ShiftNo));

            // Deleting the shift also removes the entry added just before, so no entry rows are
            // left for its GUID.
            shifts.AddShiftEntry(new ShiftsEntryModel { ShiftGuid = a.ShiftGuid, EntryName = "Day", StartTime = Hours(8), EndTime = Hours(20) });
            shifts.DeleteShifts(a.ShiftGuid);
            Assert.False(shifts.isShiftExisting(a.ShiftNo));
            Assert.Empty(shifts.GetShiftEntry(a.ShiftGuid).Rows);
        }

        [Fact]
        public void ShiftEntries_AreAddedSavedDeletedAndLaidOnTheCalendar()
        {
            ShiftsModel sm = NewShift(true);
            // Night is added before Day, but they come back sorted by SN: Day (1), then Night (2).
            shifts.AddShiftEntry(new ShiftsEntryModel { ShiftGuid = sm.ShiftGuid, EntryName = "Night", StartTime = Hours(20), EndTime = Hours(8), SN = 2 });
            shifts.AddShiftEntry(new ShiftsEntryModel { ShiftGuid = sm.ShiftGuid, EntryName = "Day", StartTime = Hours(8), EndTime = Hours(20), SN = 1 });
            DataTable dt = shifts.GetShiftEntry(sm.ShiftGuid);
            Assert.Equal(new[] { "Day", "Night" }, dt.Rows.Cast<DataRow>().Select(r => r["EntryName"].ToString()));

            // Row 0 is Day because of that SN order.
            int day = Convert.ToInt32(dt.Rows[0]["id"]);
            // The entry with an id overwrites Day, and the one without an id is inserted. Night is
            // not in the list and stays, giving Early (1), Night (2), Late (3).
            shifts.SaveShiftEntry(new List<ShiftsEntryModel>
            {
                new ShiftsEntryModel { id = day, ShiftGuid = sm.ShiftGuid, EntryName = "Early", StartTime = Hours(6), EndTime = Hours(14), SN = 1 },
                new ShiftsEntryModel { ShiftGuid = sm.ShiftGuid, EntryName = "Late", StartTime = Hours(14), EndTime = Hours(20), SN = 3 }
            });
            Assert.Equal(new[] { "Early", "Night", "Late" }, shifts.GetShiftEntry(sm.ShiftGuid).Rows.Cast<DataRow>().Select(r => r["EntryName"].ToString()));

            // Night runs from 20:00 to 08:00, so its calendar end falls on the next day and end
            // minus start is 12 hours, not minus 12.
            DataRow night = shifts.GetShiftEntryByDate().Select("ShiftNo = '" + sm.ShiftNo + "' AND EntryName = 'Night'")[0];
            Assert.Equal(TimeSpan.FromHours(12), (DateTime)night["EndDateTime"] - (DateTime)night["StartDateTime"]);

            // The id is passed as a string. Early is deleted, leaving Night and Late.
            shifts.DeleteShiftEntry(day.ToString());
            Assert.Equal(2, shifts.GetShiftEntry(sm.ShiftGuid).Rows.Count);
            shifts.SetShiftEffect(sm.ShiftGuid, false);
        }

        [Fact]
        public void GetShiftNameByCurTime_FindsTheEffectiveShiftHoldingNow()
        {
            // With every shift switched off, the lookup returns an empty string rather than null.
            foreach (DataRow r in shifts.GetShifts().Rows)
                shifts.SetShiftEffect(r["ShiftGuid"].ToString(), false);
            Assert.Equal("", shifts.GetShiftNameByCurTime());

            // Times are based on the database clock, so entries line up with whatever time the
            // lookup uses on the server. at(h) wraps into 0 to 1439 minutes: now 23:30 with h=1
            // gives 1470 % 1440 = 30, which is 00:30; now 00:30 with h=-1 gives -30, then +1440
            // gives 1410, which is 23:30.
            TimeSpan now = (TimeSpan)Db.Scalar("SELECT CURTIME()");
            Func<double, TimeSpan> at = h => TimeSpan.FromMinutes(((int)(now.TotalMinutes + h * 60) % 1440 + 1440) % 1440);
            ShiftsModel sm = NewShift(true);
            // Other starts an hour from now. Only Now, running from one hour before to one hour
            // after, holds the current time.
            shifts.AddShiftEntry(new ShiftsEntryModel { ShiftGuid = sm.ShiftGuid, EntryName = "Other", StartTime = at(1), EndTime = at(3) });
            shifts.AddShiftEntry(new ShiftsEntryModel { ShiftGuid = sm.ShiftGuid, EntryName = "Now", StartTime = at(-1), EndTime = at(1) });
            Assert.Equal("Now", shifts.GetShiftNameByCurTime());

            ShiftsModel overnight = NewShift(true);
            // sm is switched off so that Now no longer matches. Around runs from now+2h round to
            // now+1h, crossing midnight, so it covers every time except that one hour, including
            // now.
            shifts.SetShiftEffect(sm.ShiftGuid, false);
            shifts.AddShiftEntry(new ShiftsEntryModel { ShiftGuid = overnight.ShiftGuid, EntryName = "Around", StartTime = at(2), EndTime = at(1) });
            Assert.Equal("Around", shifts.GetShiftNameByCurTime());
            shifts.SetShiftEffect(overnight.ShiftGuid, false);
        }
    }
}
