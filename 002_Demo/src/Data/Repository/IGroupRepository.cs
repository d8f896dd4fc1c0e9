/*
 * Contract for reading, creating, renaming and deleting groups, exchanging GroupLocalEntity
 * objects instead of database entities.
 */
using Demo.Domain.Models;

namespace Demo.Data.Repository
{
    public interface IGroupRepository
    {
        public List<GroupLocalEntity> GetAllGroup();
        public GroupLocalEntity GetGroupById(int ID);

        public bool RemoveGroupByID(int groupId);

        public GroupLocalEntity UpdateGroup(GroupLocalEntity updatedGroup);

        public GroupLocalEntity CreateGroup(string Name);




    }
}
