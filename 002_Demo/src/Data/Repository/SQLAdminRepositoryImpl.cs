using System.Collections.Generic;
using System.Linq;
using Demo.Data.RemoteData.RemoteDataBase;
using Demo.Domain.Models;

namespace Demo.Data.Repository
{
	public class SQLAdminRepositoryImpl : IAdminRepository
	{
		public List<GroupLocalEntity> GetAllGroup()
		{
			// Each call opens its own context and disposes it; the projection runs in SQL, so
			// only ID and Name are read.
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
	}
}
