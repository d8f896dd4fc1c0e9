/*
 * Implements presence storage with a new RemoteDatabaseContext per call. Most deletes load the
 * matching rows and remove them through SaveChanges, while the full wipe issues ExecuteDelete
 * directly. GeneratePresence converts domain entities to rows and inserts them in one save, and
 * IsAttedance sets a range of lessons to absent.
 */
using Demo.Domain.Models;
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Data.RemoteData.RemoteDataBase.DAO;
using Microsoft.EntityFrameworkCore;

namespace Demo.Data.Repository
{
    public class SQLPresenceRepositoryImpl : IPresenceRepository
	{
		#region Methods


		public List<PresenceLocalEntity> GetAllPresences()
		{
			using var db = new RemoteDatabaseContext();
			// ToList runs before Select, so every row is loaded and then mapped in memory rather
			// than projected in SQL.
			var presencies = db.PresenceDaos
				.ToList()
				.Select(s=> new PresenceLocalEntity
				{
					UserGuid = s.UserGuid,
					IsAttedance = s.IsAttedance,
					Date = s.Date,
					LessonNumber = s.LessonNumber
				})
				.ToList();

			return presencies;
		}

		public List<PresenceLocalEntity> GetAllPresence;

		public bool DeletePresence()
		{
		    using var db = new RemoteDatabaseContext();
			// ExecuteDelete sends one DELETE straight to the database without tracking, so no
			// SaveChanges is needed.
			db.PresenceDaos.ExecuteDelete();
			return true;
		}

		public bool DeletePresenceByGroup(int groupID)
		{
            using var db = new RemoteDatabaseContext();
			List<UserDAO> userdaos= db.Users.Where(w => w.GroupID == groupID).ToList();
			List<Guid> userGuids = userdaos.Select(s => s.Guid).ToList();
			List<PresenceDAO> presencedaos =db.PresenceDaos.Where(w=> userGuids.Contains(w.UserGuid)).ToList();
			db.PresenceDaos.RemoveRange(presencedaos);
			db.SaveChanges();
			return true;
		}

		public bool DeletePresenceByRange(DateOnly start, DateOnly end)
		{
			using var db = new RemoteDatabaseContext();
			// Both bounds are inclusive; when start equals end, only that single day is removed.
			List<PresenceDAO> deletedpresences = db.PresenceDaos.Where(w => w.Date <= end && w.Date >= start).ToList();
			db.PresenceDaos.RemoveRange(deletedpresences);
			db.SaveChanges();
			return true;
		}

		public bool DeletePresenceByUser(Guid userGuid)
		{
			using var db = new RemoteDatabaseContext();
			List<PresenceDAO> deletedpresences = db.PresenceDaos.Where(w => w.UserGuid == userGuid).ToList();
			db.PresenceDaos.RemoveRange(deletedpresences);
			db.SaveChanges();
			return true;
		}

		public List<PresenceLocalEntity> GeneratePresence(List<PresenceLocalEntity> presenceLocalEntities)
		{
			using var db = new RemoteDatabaseContext();
			List<PresenceDAO> presencedaos = new List<PresenceDAO>();
			foreach (var presence in presenceLocalEntities)
			{
				var presencedao = new PresenceDAO
				{
					Date = presence.Date,
					UserGuid = presence.UserGuid,
					LessonNumber = presence.LessonNumber,
					IsAttedance = presence.IsAttedance
				};
				presencedaos.Add(presencedao);
			}
			db.PresenceDaos.AddRange(presencedaos);
			
			db.SaveChanges();
			return presenceLocalEntities;
		}

		public void IsAttedance(int firstLesson ,int lastLesson, DateOnly date, Guid UserGuid)
        {
			
			using var db = new RemoteDatabaseContext();
			// Selects the user's rows on that date whose lesson number lies between the bounds
			// inclusive; firstLesson 2 and lastLesson 4 yields lessons 2, 3 and 4.
			var temp = db.PresenceDaos.Where(w => w.LessonNumber >= firstLesson && w.LessonNumber <= lastLesson && UserGuid == w.UserGuid && date == w.Date).ToList();
			if (temp != null)
			{
				foreach (var d in temp)
				{
					// Each lesson is set to absent by a direct SQL UPDATE; ExecuteUpdate bypasses
					// tracking, so SaveChanges has nothing left to write.
					db.PresenceDaos.Where(w => w.LessonNumber == d.LessonNumber && w.UserGuid == UserGuid && w.Date == date).ExecuteUpdate(s => s.SetProperty(u => u.IsAttedance, false));
					db.SaveChanges();
				}
				
			}
		}
			

        #endregion
    }
}
