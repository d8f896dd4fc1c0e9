/*
 * Maps the group, user and presence tables to Entity Framework Core entities over a PostgreSQL
 * connection fixed in OnConfiguring, so every repository can simply construct the context with no
 * arguments. OnModelCreating keys users by Guid, links each user to one group through GroupID, and
 * keys presence by date, lesson and user together.
 */
using Demo.Data.RemoteData.RemoteDataBase.DAO;
using Microsoft.EntityFrameworkCore;

namespace Demo.Data.RemoteData.RemoteDataBase
{
    public class RemoteDatabaseContext : DbContext
	{
		#region Properties

		public DbSet<GroupDAO> Groups { get; set; }
		public DbSet<UserDAO> Users { get; set; }
		public DbSet<PresenceDAO> PresenceDaos { get; set; }


		#endregion


		#region Methods

		protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
		{
			optionsBuilder.UseNpgsql("Host=192.168.0.110;Port=5433;Database=daodemo;Username=daodemo;Password=<password>");
		}

		protected override void OnModelCreating(ModelBuilder modelBuilder)
		{

			// Ключ юзера
			modelBuilder.Entity<UserDAO>()
				.HasKey(u => u.Guid);

			// Группа => Users
			modelBuilder.Entity<GroupDAO>()
				.HasMany(g => g.Users)
				.WithOne(u => u.Group)
				.HasForeignKey(u => u.GroupID);

			// Присутсвие


			modelBuilder.Entity<PresenceDAO>(builder =>
			{
				// Присутствие # Юзер
				builder.HasOne(p => p.userDAO)
				.WithMany()
				.HasForeignKey(p => p.UserGuid);

				// Создания Ключа присутствия
				builder.HasKey(presencedao => new { presencedao.Date, presencedao.LessonNumber, presencedao.UserGuid });
			});

		}

		#endregion
	}
}
