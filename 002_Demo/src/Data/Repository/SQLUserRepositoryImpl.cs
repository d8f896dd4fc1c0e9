/*
 * Implements user storage with a fresh RemoteDatabaseContext in each method, projecting rows to
 * UserLocalEntity inside the query for reads. Creation resolves the group by name. Each removal
 * method first checks with Any and returns false when nothing matches, then loads and removes
 * every matching row in one SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Data.RemoteData.RemoteDataBase.DAO;
using Demo.Domain.Models;

namespace Demo.Data.Repository
{
    public class SQLUserRepositoryImpl : IUserRepository
	{
		#region Properties

		public List<UserLocalEntity> GetAllUsers { get; set; }


		#endregion

		#region Methods


		public List<UserLocalEntity> GetAllUser()
		{
			using var db = new RemoteDatabaseContext();
			var users = db.Users
				.Select(s => new UserLocalEntity
				{
					FIO = s.FIO,
					Guid = s.Guid,
					GroupID = s.GroupID
				})
				.ToList();

			return users;
		}

		public UserLocalEntity GetUserByGuid(Guid guid)
		{
			using var db = new RemoteDatabaseContext();
			var user = db.Users
				.Where(w => w.Guid == guid)
				.Select(s => new UserLocalEntity
				{
					FIO = s.FIO,
					Guid = s.Guid,
					GroupID = s.GroupID
				})
				.FirstOrDefault();

			// Null when no user has that Guid.
			return user;

		}

		public List<UserLocalEntity> GetUsersByGroupID(int groupID)
		{
			using var db = new RemoteDatabaseContext();
			var users = db.Users
				.Where(w => w.GroupID == groupID)
				.Select(s => new UserLocalEntity
				{
					FIO = s.FIO,
					Guid = s.Guid,
					GroupID = s.GroupID,
				})
				.ToList();

			return users;
		}

		public UserLocalEntity CreateUser(string FIO, string GroupName)
		{
			using var db = new RemoteDatabaseContext();
			var userdao = new UserDAO
			{
				FIO = FIO,
				GroupID = db.Groups.Where(b => b.Name == GroupName).Select(s => s.ID).FirstOrDefault()
			};
			db.Users.Add(userdao);
			db.SaveChanges();
			// No Guid was assigned, so the value returned is whatever Entity Framework Core
			// generated for the Guid key on Add.
			return new UserLocalEntity
			{
				FIO = userdao.FIO,
				Guid = userdao.Guid,
				GroupID = userdao.GroupID,
			};

		}

		public bool RemoveUserByGuid(Guid guid)
		{
			using var db = new RemoteDatabaseContext();
			var hasUser = db.Users.Any(a => a.Guid == guid);
			if(!hasUser)
				return false;

			// Guid is the key, so this list holds at most one user.
			var deleteduser = db.Users.Where(w => w.Guid == guid).ToList();

			db.Users.RemoveRange(deleteduser);

			db.SaveChanges();
			return true;

		}

		public bool RemoveUserByFIOnGroup(string FIO, int groupID) 
		{
			using var db = new RemoteDatabaseContext();
			// FIO must match exactly within the group, and every user there with that FIO is
			// removed, not just the first.
			var hasUser = db.Users.Any(a => a.FIO == FIO && a.GroupID == groupID);
			if (!hasUser)
				return false;

			var deleteduser = db.Users.Where(w => w.FIO == FIO && w.GroupID == groupID).ToList();

			db.Users.RemoveRange(deleteduser);

			db.SaveChanges();
			return true;

		}

		public bool RemoveUsersByGroupID(int groupID)
		{
			using var db = new RemoteDatabaseContext();

			var hasUsers = db.Users.Any(a => a.GroupID == groupID);
			if (!hasUsers)
				return false;

			var deleteduser = db.Users.Where(w => w.GroupID == groupID).ToList();

			db.Users.RemoveRange(deleteduser);

			db.SaveChanges();
			return true;
		}

		public UserLocalEntity UpdateUser(UserLocalEntity updatedUser)
		{
			using var db = new RemoteDatabaseContext();
			var userdao = db.Users.FirstOrDefault(f => f.Guid == updatedUser.Guid);

			// An unknown Guid returns the input unchanged without writing, so a miss gives the
			// caller no signal.
			if (userdao == null)
			{
				return updatedUser;
			}

			userdao.FIO = updatedUser.FIO;
			userdao.GroupID=updatedUser.GroupID;

			db.SaveChanges();
			return updatedUser;
		}

		#endregion
	}
}
