/*
 * Reads and writes the WorkGroups table of crews. DeleteGroups removes the row without checking
 * anything, so callers ask CanBeDeleteGroups first; likewise AddGroups does not check for
 * duplicates, which isGroupExisting can do beforehand.
 */
using System.Data;
using FormSystem.Model;

namespace FormSystem.DAL.AWS
{
    public class D_Groups : DalBase
    {
        public D_Groups()
        {
        }

        public D_Groups(string connectionString)
            : base(connectionString)
        {
        }

        public void AddGroups(GroupsModel gm)
        {
            // CreateTime comes from the database clock through NOW(), not from the model.
            Execute("INSERT INTO WorkGroups (GroupNo, GroupName, CreateTime) VALUES (@GroupNo, @GroupName, NOW())", P("@GroupNo", gm.GroupNo), P("@GroupName", gm.GroupName));
        }

        /// <summary>
        /// False once a shift or a man-hours record names the crew.
        /// </summary>
        public bool CanBeDeleteGroups(string GroupNo)
        {
            // The final LIMIT 1 applies to the whole UNION ALL, so at most one row comes back,
            // which is all Exists needs; ManHours stores the group number in its GroupID column.
            return !Exists("SELECT 1 FROM ShiftEntry WHERE GroupNo = @GroupNo UNION ALL SELECT 1 FROM ManHours WHERE GroupID = @GroupNo LIMIT 1", P("@GroupNo", GroupNo));
        }

        public void DeleteGroups(string GroupNo)
        {
            Execute("DELETE FROM WorkGroups WHERE GroupNo = @GroupNo", P("@GroupNo", GroupNo));
        }

        public DataTable GetGroups()
        {
            return Query("SELECT GroupNo, GroupName, CreateTime FROM WorkGroups ORDER BY GroupNo");
        }

        public bool isGroupExisting(string GroupNo)
        {
            return Exists("SELECT 1 FROM WorkGroups WHERE GroupNo = @GroupNo", P("@GroupNo", GroupNo));
        }
    }
}
