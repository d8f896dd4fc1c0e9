/*
 * Reads every group row through the database context and maps each one to a GroupLocalEntity that
 * carries only the name and ID.
 */
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Domain.Models;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace Demo.Data.Repository
{
    public class SQLAdminRepositoryImpl : IAdminRepository
    {
        private readonly RemoteDatabaseContext _remoteDatabaseContext;
        public SQLAdminRepositoryImpl(RemoteDatabaseContext remoteDatabaseContext)
        {
            _remoteDatabaseContext = remoteDatabaseContext;
        }

        public List<GroupLocalEntity> GetAllGroup()
        {
           // The projection runs in the database, and ToList builds a new list on each call, which
           // is empty when no groups exist.
           return (from x in _remoteDatabaseContext.Groups
                    select new GroupLocalEntity
                    {
                        Name = x.Name,
                        ID = x.ID
                    }).ToList();
        }
    }
}
