/*
 * Creates, reads, updates and deletes groups through the database context, mapping each result to
 * a GroupLocalEntity that carries the name and ID. Lookups by ID use FirstOrDefault and report a
 * missing row with null or false instead of throwing. Each write calls SaveChanges at once, so
 * every method commits on its own. The context is held for the repository's lifetime.
 */
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Data.RemoteData.RemoteDataBase.DAO;
using Demo.Domain.Models;
using System.Collections.Generic;
using System.Linq;

namespace Demo.Data.Repository
{
    public class SQLGroupRepositoryImpl : IGroupRepository
    {
        private readonly RemoteDatabaseContext _remoteDatabaseContext;
        public SQLGroupRepositoryImpl(RemoteDatabaseContext remoteDatabaseContext)
        {
            _remoteDatabaseContext = remoteDatabaseContext;
            // This list is filled once, when the repository is built, so it shows the groups as
            // they were then. Later CreateGroup, UpdateGroup or RemoveGroupByID calls do not
            // refresh it, whereas GetAllGroup queries the database again on each call.
            GetAllGroups = (from x in _remoteDatabaseContext.Groups
                            select new GroupLocalEntity()
                            {
                                Name = x.Name,
                                ID = x.ID,
                            }).ToList();
        }

        public List<GroupLocalEntity> GetAllGroups {  get; set; }

        public List<GroupLocalEntity> GetAllGroup()
        {
            return (from x in _remoteDatabaseContext.Groups
                    select new GroupLocalEntity()
                    {
                        Name = x.Name,
                        ID = x.ID,
                    }).ToList();
        }

        public GroupLocalEntity GetGroupById(int ID)
        {
            var group = _remoteDatabaseContext.Groups.FirstOrDefault(x => x.ID == ID);
            if (group == null)
            {
                return null;
            }
            var groupEntity = new GroupLocalEntity()
            {
                Name = group.Name,
                ID = group.ID
            };

            return groupEntity;
        }
        public GroupLocalEntity CreateGroup(string Name)
        {
                var group = new GroupDAO()
                {
                    Name = Name
                };

                _remoteDatabaseContext.Groups.Add(group);

                // The entity is built after SaveChanges so that it picks up the ID the database
                // generates for the new row.
                _remoteDatabaseContext.SaveChanges();

                return new GroupLocalEntity
                {
                    Name = group.Name,
                    ID = group.ID
                };
        }
        public GroupLocalEntity UpdateGroup(GroupLocalEntity updatedGroup)
        {

            // The tracked row is changed in place and only Name is copied. An ID that matches no
            // row returns null, and nothing is written.
            var group = _remoteDatabaseContext.Groups.FirstOrDefault(x => x.ID == updatedGroup.ID);
            if (group == null)
            {
                return null;
            }

                group.Name = updatedGroup.Name;

                _remoteDatabaseContext.SaveChanges();

                return new GroupLocalEntity
                {
                    Name = group.Name,
                    ID = group.ID
                };
        }
        public bool RemoveGroupByID(int ID)
        {

            var group = _remoteDatabaseContext.Groups.FirstOrDefault(x => x.ID == ID);
            if (group == null)
            {
                return false;
            }

            // Remove only marks the row; SaveChanges runs the delete. A failure there surfaces as
            // an exception, not as false.
            _remoteDatabaseContext.Groups.Remove(group);
            _remoteDatabaseContext.SaveChanges();

            return true;
        }
    }
    
}
