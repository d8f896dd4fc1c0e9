/*
 * Database row for a user, keyed by Guid, belonging to the group GroupID.
 */
using System;

namespace Demo.Data.RemoteData.RemoteDataBase.DAO
{
    public class UserDAO
    {
        public string FIO { get; set; }
        public Guid Guid { get; set; }
        public int GroupID { get; set; }
        public GroupDAO? Group { get; set; }
    }
}
