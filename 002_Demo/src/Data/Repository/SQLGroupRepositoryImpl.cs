/*
 * Implements group storage with a fresh RemoteDatabaseContext opened and disposed in every method,
 * so no tracked state survives between calls. Reads project to GroupLocalEntity inside the query,
 * so only ID and Name are fetched. Deleting a group removes its users' presence rows, then the
 * users, then the group, all in one SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Data.RemoteData.RemoteDataBase.DAO;
using Demo.Domain.Models;

namespace Demo.Data.Repository
{
	public class SQLGroupRepositoryImpl : IGroupRepository
	{
		#region Properties

		public List<GroupLocalEntity> GetAllGroups { get; set; }


		#endregion




		#region Methods


		public List<GroupLocalEntity> GetAllGroup()
		{
			using var db = new RemoteDatabaseContext();
			var groups = db.Groups
				.Select(s => new GroupLocalEntity
				{
					ID = s.ID,
					Name = s.Name,

				})
				.ToList();

			return groups;
		}

		public GroupLocalEntity GetGroupById(int ID)
		{
			using var db = new RemoteDatabaseContext();
			var group = db.Groups
				.Where(w => w.ID == ID)
				.Select(s => new GroupLocalEntity
				{
					ID = s.ID,
					Name = s.Name,

				})
				.FirstOrDefault();
			// Null when no group has that ID.
			return group;

		}

		public GroupLocalEntity CreateGroup(string Name)
		{
			using var db = new RemoteDatabaseContext();
			var group = new GroupDAO
			{
				Name = Name
			};
			db.Groups.Add(group);
			db.SaveChanges();
			// group.ID is read after SaveChanges, once the database-generated key has been written
			// back onto the entity.
			return new GroupLocalEntity
			{
				ID = group.ID,
				Name = Name
			};
			
		}

		public GroupLocalEntity UpdateGroup(GroupLocalEntity updatedGroup)
		{
			using var db = new RemoteDatabaseContext();
			var groupdao = db.Groups.FirstOrDefault(f => f.ID == updatedGroup.ID);


			if (groupdao == null)
			{
				// An unknown ID returns the input unchanged and writes nothing, so the caller
				// cannot tell it from success.
				return updatedGroup;
			}

			groupdao.Name = updatedGroup.Name;

			db.SaveChanges();
			return updatedGroup;
		}

		public bool RemoveGroupByID(int ID)
		{
			using var db = new RemoteDatabaseContext();

			var hasGroup = db.Groups.Any(a => a.ID == ID);
			if (!hasGroup)
				return false;

			var userdao = db.Users.Where(w => w.GroupID == ID).ToList();
			var userGuids = userdao.Select(s => s.Guid).ToList();
			var presencedao= db.PresenceDaos.Where(w => userGuids.Contains(w.UserGuid)).ToList();

			db.PresenceDaos.RemoveRange(presencedao);
			db.Users.RemoveRange(userdao);


			var deletedgroup = db.Groups.Where(w => w.ID == ID).FirstOrDefault();

			db.Groups.Remove(deletedgroup);

			db.SaveChanges();
			return true;

		}


		#endregion
	}
}
