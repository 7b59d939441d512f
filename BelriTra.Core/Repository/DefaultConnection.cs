/*
 * Entity Framework context that exposes sets for applications, users, roles and memberships, and
 * in OnModelCreating maps the user–role many-to-many link through a join table and a
 * one-to-zero-or-one link between user and membership.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Configuration;
using BelriTra.Core.Account;

namespace BelriTra.Core.Repository
{
    public class DefaultConnection : DbContext
    {
        public DbSet<Application> Application { get; set; }
        public DbSet<Users> Users { get; set; }
        public DbSet<Roles> Roles { get; set; }
        public DbSet<Memberships> Memberships { get; set; }

        /// <summary>
        /// Many To Many mapping configuration
        /// </summary>
        private static Action<ManyToManyAssociationMappingConfiguration> _ManyToManyConfig;

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Each UsersInRoles row pairs one UserId (left key, from Users) with one RoleId (right
            // key, from Roles).
            modelBuilder.Entity<Users>()
                .HasMany(p => p.roles)
                .WithMany(s => s.Users)
                .Map(mc =>
                         {
                             mc.ToTable("UsersInRoles");
                             mc.MapLeftKey("UserId");
                             mc.MapRightKey("RoleId");
                         });

            // A user may lack a membership, but each membership requires its user.
            modelBuilder.Entity<Users>()
                .HasOptional(u => u.Membership)
                .WithRequired(m => m.User);

            // This states the same relationship from the membership side, so it must agree with
            // the one above.
            modelBuilder.Entity<Memberships>()
                .HasRequired(u => u.User)
                .WithOptional(u => u.Membership);

        }
    }
}
