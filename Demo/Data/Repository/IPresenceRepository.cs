/*
 * Contract for attendance records: listing them, deleting all of them or by group, user or date
 * range, checking attendance over a lesson range, and generating records.
 */
using Demo.Domain.Models;

namespace Demo.Data.Repository
{
    public interface IPresenceRepository
    {
        List<PresenceLocalEntity> GetAllPresences();

        bool DeletePresence();

        bool DeletePresenceByGroup(int groupID);

        bool DeletePresenceByUser(Guid userGuid);

        bool DeletePresenceByRange(DateOnly start, DateOnly end);

        bool IsAttedance(int firstLesson, int lastLesson, DateOnly date, Guid UserGuid);
        List<PresenceLocalEntity> GeneratePresence(List<PresenceLocalEntity> presenceLocalEntities);

    }
}
