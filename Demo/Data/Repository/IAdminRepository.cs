/*
 * Admin-side contract exposing only a list of all groups as GroupLocalEntity.
 */
using Demo.Domain.Models;

namespace Demo.Data.Repository
{
    public interface IAdminRepository
    {
        List<GroupLocalEntity> GetAllGroup();


    }
}
