using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FormSystem.Model;
using FormSystem.Model.AWS;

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
            throw new NotImplementedException();
        }

        public bool CanBeDeleteGroups(string GroupNo)
        {
            throw new NotImplementedException();
        }

        public void DeleteGroups(string GroupNo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetGroups()
        {
            throw new NotImplementedException();
        }

        public bool isGroupExisting(string GroupNo)
        {
            throw new NotImplementedException();
        }
    }
}
