/*
 * An Entity Framework context that exposes one queryable, saveable set for each of six entity
 * types.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace BelriTra.Core.Inet
{
    /// <summary>
    /// With no constructor, EF's default convention derives the connection from this class's name.
    /// </summary>
    public class IPServiceDb : DbContext
    {
        public DbSet<ServiceProduct> ServiceProduct { get; set; }
        public DbSet<MopModuleGroup> MopModuleGroup { get; set; }
        public DbSet<ServiceChecklist> ServiceChecklist { get; set; }
        public DbSet<MopModuleCategory> MopModuleCategory { get; set; }
        public DbSet<MopModule> MopModule { get; set; }
        public DbSet<MopInputData> MopInputData { get; set; }
    }
}
