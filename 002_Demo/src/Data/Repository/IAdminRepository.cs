/*
 * Declares a single read of every group as domain entities.
 */
using Demo.Domain.Models;

namespace Demo.Data.Repository
{
    public interface IAdminRepository
    {
        public List<GroupLocalEntity> GetAllGroup();

    }
}
