/*
 * Entity Framework context exposing the ScreenData table as a DbSet.
 */
using System.Data.Entity;
using BelriTra.Core.Screen;

namespace BelriTra.Core.Repository
{
    public class ScreenDb : DbContext
    {
        public DbSet<ScreenData> ScreenData { get; set; }
    }
}
