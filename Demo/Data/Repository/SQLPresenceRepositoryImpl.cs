/*
 * Stores attendance records as PresenceDAO rows and reads them back as PresenceLocalEntity values
 * with the user GUID, date, lesson number and attendance flag. Each bulk delete loads the matching
 * rows, removes them and saves in one call, then reports whether anything matched.
 * GeneratePresence inserts new rows linked to their user, and IsAttedance sets existing rows to
 * absent. Every method saves through the shared context itself, so callers need no separate commit
 * step.
 */
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Data.RemoteData.RemoteDataBase.DAO;
using Demo.Domain.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Demo.Data.Repository
{
    public class SQLPresenceRepositoryImpl : IPresenceRepository
    {
        private readonly RemoteDatabaseContext _remoteDatabaseContext;
        public List<PresenceLocalEntity> GetAllPresence;

        public SQLPresenceRepositoryImpl(RemoteDatabaseContext remoteDatabaseContext)
        {
            _remoteDatabaseContext = remoteDatabaseContext;
            // This snapshot is taken once, when the repository is built. Only GetAllPresences
            // queries again, so only it sees rows added or deleted since then.
            GetAllPresence = (from x in _remoteDatabaseContext.PresenceDaos
                              select new PresenceLocalEntity
                              {
                                  UserGuid = x.UserGuid,
                                  Date = x.Date,
                                  LessonNumber = x.LessonNumber,
                                  IsAttedance = x.IsAttedance,
                              }).ToList();
        }
        public List<PresenceLocalEntity> GetAllPresences()
        {
            return (from x in _remoteDatabaseContext.PresenceDaos
                              select new PresenceLocalEntity
                              {
                                  UserGuid = x.UserGuid,
                                  Date = x.Date,
                                  LessonNumber = x.LessonNumber,
                                  IsAttedance = x.IsAttedance,
                              }).ToList();
        }

        public bool DeletePresence()
        {
            // Every row is loaded into memory before removal. When there are no rows, SaveChanges
            // still runs and the method returns false.
            var items = _remoteDatabaseContext.PresenceDaos.ToList();
            _remoteDatabaseContext.PresenceDaos.RemoveRange(items);
            _remoteDatabaseContext.SaveChanges();

            if (items.Count == 0)
            { return false; }

            else return true;
        }

        public bool DeletePresenceByGroup(int groupID)
        {
            // The filter goes through the userDAO navigation, which EF Core translates into a join
            // on the user's GroupID.
            var items = _remoteDatabaseContext.PresenceDaos.Where(x => x.userDAO.GroupID == groupID).ToList();
            _remoteDatabaseContext.PresenceDaos.RemoveRange(items);
            _remoteDatabaseContext.SaveChanges();

            if (items.Count == 0)
            { return false; }

            else return true;
        }

        public bool DeletePresenceByRange(DateOnly start, DateOnly end)
        {
            // Both bounds are inclusive, so a start equal to the end deletes that single day. A
            // start later than the end matches nothing and returns false.
            var items = _remoteDatabaseContext.PresenceDaos.Where(x => x.Date >= start && x.Date <= end).ToList();
            _remoteDatabaseContext.PresenceDaos.RemoveRange(items);
            _remoteDatabaseContext.SaveChanges();

            if (items.Count == 0)
            { return false; }

            else return true;
        }

        public bool DeletePresenceByUser(Guid userGuid)
        {
            var items = _remoteDatabaseContext.PresenceDaos.Where(x => x.userDAO.Guid == userGuid).ToList();
            _remoteDatabaseContext.PresenceDaos.RemoveRange(items);
            _remoteDatabaseContext.SaveChanges();

            if (items.Count == 0)
            { return false; }

            else return true;
        }

        public List<PresenceLocalEntity> GeneratePresence(List<PresenceLocalEntity> presenceLocalEntities)
        {
            // Each entity runs its own user query. When no user has that GUID, userDAO stays null
            // while UserGuid is still set.
            var daoListe = presenceLocalEntities.Select(x =>
            {
                var presenceItem = new PresenceDAO();
                presenceItem.UserGuid = x.UserGuid;
                presenceItem.IsAttedance = x.IsAttedance;
                presenceItem.LessonNumber = x.LessonNumber;
                presenceItem.Date = x.Date;
                presenceItem.userDAO = _remoteDatabaseContext.Users.FirstOrDefault(u => u.Guid == x.UserGuid);

                return presenceItem;
            }).ToList();

            _remoteDatabaseContext.PresenceDaos.AddRange(daoListe);
            _remoteDatabaseContext.SaveChanges();

            // The input list is returned as it was given, not rebuilt from the saved rows.
            return presenceLocalEntities;
        }

        /// <summary>
        /// Marks lessons firstLesson to lastLesson inclusive on the date as missed for that user;
        /// existing rows only, none are created. False when no row matched.
        /// </summary>
        public bool IsAttedance(int firstLesson, int lastLesson, DateOnly date, Guid UserGuid)
        {
            // With firstLesson 2 and lastLesson 4, lessons 2, 3 and 4 for that user on that date
            // are loaded. A firstLesson above lastLesson loads nothing.
            var items = _remoteDatabaseContext.PresenceDaos.Where(x => x.LessonNumber >= firstLesson && x.LessonNumber <= lastLesson && x.Date == date && x.UserGuid == UserGuid).ToList();

            foreach(var item in items)
            {
                item.IsAttedance = false;
            }
            _remoteDatabaseContext.SaveChanges();
            // Rows already marked absent still count, so true means that some rows matched, not
            // that any value changed.
            return items.Count != 0;
        }
    }
}
