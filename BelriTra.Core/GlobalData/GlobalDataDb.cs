/*
 * Entity Framework context that exposes the country and state tables for queries.
 */
namespace BelriTra.Core.GlobalData
{
    using System.Data.Entity;

    public class GlobalDataDb : DbContext
    {
        public DbSet<Country> Countries { get; set; }
        public DbSet<State> States { get; set; }
    }
}
