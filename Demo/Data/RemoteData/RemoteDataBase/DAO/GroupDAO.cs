/*
 * Database shape of a group; Users lists its members through UserDAO.GroupID.
 */
using System.Collections.Generic;

namespace Demo.Data.RemoteData.RemoteDataBase.DAO
{
    public class GroupDAO
    {
        public int ID { get; set; }
        public string Name { get; set; }

        public IEnumerable<UserDAO>? Users { get; set; }
    }
}
