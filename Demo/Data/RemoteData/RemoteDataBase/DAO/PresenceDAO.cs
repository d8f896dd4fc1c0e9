/*
 * Database row for one attendance mark, keyed by user, date and lesson number in
 * RemoteDatabaseContext.
 */
using System;

namespace Demo.Data.RemoteData.RemoteDataBase.DAO
{
    public class PresenceDAO
    {
        public Guid UserGuid { get; set; }
        public bool IsAttedance { get; set; }
        public DateOnly Date { get; set; }
        public int LessonNumber { get; set; }

        public UserDAO? userDAO { get; set; }
    }
}
