/*
 * EF Core context mapping the group, user and presence tables to PostgreSQL through Npgsql. A
 * group has many users through UserDAO.GroupID, and each presence row points at one user through
 * UserGuid; the repositories read and save through its three sets.
 */
using Demo.Data.RemoteData.RemoteDataBase.DAO;
using Demo.Domain.Models;
using Microsoft.EntityFrameworkCore;
namespace Demo.Data.RemoteData.RemoteDataBase
{
    public class RemoteDatabaseContext:DbContext
    {
        public DbSet<GroupDAO> Groups { get; set; }
        public DbSet<UserDAO> Users { get; set; }
        public DbSet<PresenceDAO> PresenceDaos { get; set; }
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Every instance configures itself here from this fixed string, so no options need to
            // be passed when constructing it.
            optionsBuilder.UseNpgsql("Host=localhost;Port=5432;Username=postgres;Password=YOUR_PASSWORD;Database=postgres");
        }
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<GroupDAO>()
                .HasKey(group => group.ID);

            modelBuilder.Entity<GroupDAO>()
                .Property(group => group.ID)
                .ValueGeneratedOnAdd();


            modelBuilder.Entity<UserDAO>()
                .HasKey(user => user.Guid);

            // CreateUser in SQLUserRepositoryImpl assigns the key itself with Guid.NewGuid, so a
            // non-empty value reaches EF Core.
            modelBuilder.Entity<UserDAO>()
                .Property(user => user.Guid)
                .ValueGeneratedOnAdd();

            // A user has at most one presence row per date and lesson number; saving the same
            // triple twice cannot create a second row.
            modelBuilder.Entity<PresenceDAO>()
                .HasKey(presence => new
                {
                    presence.UserGuid,
                    presence.Date,
                    presence.LessonNumber
                });

            // Группа => Users
            modelBuilder.Entity<GroupDAO>()
                .HasMany(g => g.Users)
                .WithOne(u => u.Group)
                .HasForeignKey(u => u.GroupID);

            // Присутствие # Юзер
            modelBuilder.Entity<PresenceDAO>()
                .HasOne(p => p.userDAO)
                .WithMany()
                .HasForeignKey(p => p.UserGuid);

        }

    }
}
