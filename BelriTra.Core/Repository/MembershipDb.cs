/*
 * Provides the Entity Framework context for account data, with one DbSet for each entity.
 * ScreenRole rows are reached through the property named MemberClass.
 */
using System.Data.Entity;
using BelriTra.Core.Account;

namespace BelriTra.Core.Repository
{
    public class MembershipDb: DbContext
    {
        public DbSet<Registry> Registry { get; set; }
        public DbSet<Members> Members { get; set; }
        public DbSet<Address> Address { get; set; }
        public DbSet<Personal> Personal { get; set; }
        public DbSet<Business> Business { get; set; }
        public DbSet<BusinessAddress> BusinessAddress { get; set; }
        public DbSet<ScreenRole> MemberClass { get; set; }
        public DbSet<AccountAttribute> AccountAttribute { get; set; }
        public DbSet<DefaultSetting> DefaultSetting { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder )
        {
            // Makes ScreenSetting optional for Members but makes each ScreenSetting require its
            // Members. In Entity Framework 6, this one-to-zero-or-one setup makes ScreenSetting's
            // key also its foreign key to Members.
            modelBuilder.Entity<Members>().HasOptional(u => u.ScreenSetting).WithRequired();
        }
    }
}
