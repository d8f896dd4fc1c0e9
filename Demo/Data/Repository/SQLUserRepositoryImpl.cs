/*
 * Implements IUserRepository over RemoteDatabaseContext, turning UserDAO rows into UserLocalEntity
 * values in every result. Each method that changes data calls SaveChanges itself before returning.
 * Lookups go by Guid, the primary key, and removal by group reuses GetUsersByGroupID to find the
 * rows to delete.
 */
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Domain.Models;
using Microsoft.EntityFrameworkCore;
using System.Runtime.CompilerServices;
namespace Demo.Data.Repository
{
    public class SQLUserRepositoryImpl(RemoteDatabaseContext remoteDatabaseContext) : IUserRepository
    {
        private readonly RemoteDatabaseContext _remoteDatabaseContext = remoteDatabaseContext;
        /// <summary>
        /// Filled once, when the repository is constructed, from the constructor parameter; unlike
        /// GetAllUser it does not show later changes unless reassigned.
        /// </summary>
        public List<UserLocalEntity> GetAllUsers { get; set; } = [.. remoteDatabaseContext.Users.Select(x => new UserLocalEntity()
        {
            FIO = x.FIO,
            Guid = x.Guid,
            GroupID = x.GroupID

        })];
        /// <summary>
        /// Runs a fresh query on each call, projecting inside the query so only FIO, Guid and
        /// GroupID are read.
        /// </summary>
        public List<UserLocalEntity> GetAllUser() => [.. _remoteDatabaseContext.Users.Select(x => new UserLocalEntity() { FIO = x.FIO, Guid = x.Guid, GroupID = x.GroupID })];

        public UserLocalEntity? GetUserByGuid(Guid guid)
        {
            var User = _remoteDatabaseContext.Users.FirstOrDefault(x => x.Guid ==guid);
            if (User == null)
                return null;

            return new UserLocalEntity()
            {
                FIO = User.FIO,
                GroupID = User.GroupID,
                Guid = guid,
            };
        }
        public List<UserLocalEntity> GetUsersByGroupID(int groupID) => [.. _remoteDatabaseContext.Users.Where(x => x.GroupID == groupID).Select(x => new UserLocalEntity()
        {
            FIO= x.FIO,
            Guid= x.Guid,
            GroupID= x.GroupID,
        })];

        /// <summary>
        /// Finds the group by name and takes its ID; the Guid is generated here, so the returned
        /// entity carries the stored row's key.
        /// </summary>
        public UserLocalEntity CreateUser(string FIO, string GroupName)
        {
            var DbGroup= _remoteDatabaseContext.Groups.FirstOrDefault(x=>x.Name ==GroupName)!;
            var user = new Data.RemoteData.RemoteDataBase.DAO.UserDAO()
            {
                FIO = FIO,
                Guid = Guid.NewGuid(),
                GroupID = DbGroup.ID,
            };
            _remoteDatabaseContext.Users.Add(user);
            _remoteDatabaseContext.SaveChanges();
            return new UserLocalEntity()
            {
                FIO = FIO,
                Guid = user.Guid,
                GroupID = DbGroup.ID,
            };
        }


        public bool RemoveUserByGuid(Guid guid)
        {
            var user = _remoteDatabaseContext.Users.FirstOrDefault(x => x.Guid == guid);
            // Returns false without touching the database when no user has this Guid.
            if (user == null) return false;
            _remoteDatabaseContext.Users.Remove(user);
            _remoteDatabaseContext.SaveChanges();

            return true;
        }
        public bool RemoveUserByFIOnGroup(string FIO, int groupID)
        {
            // Every student with this FIO in the group is removed, namesakes included.
            var DbUsers = _remoteDatabaseContext.Users.Where(x => x.FIO == FIO && x.GroupID == groupID).ToList();
            // False when nothing matches, so nothing is saved; true otherwise, whatever the count
            // removed.
            if (DbUsers.Count == 0) return false;
            _remoteDatabaseContext.Users.RemoveRange(DbUsers);
            _remoteDatabaseContext.SaveChanges();
            return true;

        }
        /// <summary>
        /// Each user from the group is looked up again by Guid to get a tracked row to remove; all
        /// removals are saved together by one SaveChanges.
        /// </summary>
        public bool RemoveUsersByGroupID(int groupID)
        {
            var users = GetUsersByGroupID(groupID);
            foreach (var user in users)
            {
                var dbUser =_remoteDatabaseContext.Users.FirstOrDefault(x=>x.Guid==user.Guid);
                if(dbUser != null)
                {
                    _remoteDatabaseContext.Users.Remove(dbUser);
                }
            }
            _remoteDatabaseContext.SaveChanges();
            // Returns true even when the group had no users.
            return true;
        }

          public UserLocalEntity UpdateUser(UserLocalEntity updatedUser)
        {
            // Only FIO and GroupID are copied onto the tracked row; the Guid just finds it and
            // never changes.
            var user = _remoteDatabaseContext.Users.FirstOrDefault(x => x.Guid== updatedUser.Guid);
            if (user == null)
                return null;

            user.FIO = updatedUser.FIO;
            user.GroupID = updatedUser.GroupID;
            _remoteDatabaseContext.SaveChanges();

            return new UserLocalEntity { FIO = user.FIO, Guid = user.Guid, GroupID = user.GroupID };
        }
    }
}
