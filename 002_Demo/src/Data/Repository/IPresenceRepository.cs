/*
 * Contract for presence records: reading them all, bulk insertion through GeneratePresence,
 * marking lessons absent, and deletion of everything, by group, by user or by date range.
 */
using Demo.Domain.Models;


namespace Demo.Data.Repository
{
    public interface IPresenceRepository
    {
        public List<PresenceLocalEntity> GetAllPresences();

        public bool DeletePresence();

        public bool DeletePresenceByGroup(int groupID);

        public bool DeletePresenceByUser(Guid userGuid);

        public bool DeletePresenceByRange(DateOnly start, DateOnly end);

        public void IsAttedance(int firstLesson, int lastLesson, DateOnly date, Guid UserGuid);

        public List<PresenceLocalEntity> GeneratePresence(List<PresenceLocalEntity> presenceLocalEntities);
    }
}
