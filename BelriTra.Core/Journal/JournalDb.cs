/*
 * Entity Framework context that exposes sets of pages, tags (stored as Taxonomy), FAQs and FAQ
 * groups.
 */
using System.Data.Entity;

namespace BelriTra.Core.Journal
{
    public class JournalDb : DbContext
    {
        public DbSet<Page> Page { get; set; }
        public DbSet<Taxonomy> Tags { get; set; }
        public DbSet<Faq> Faq { get; set; }
        public DbSet<FaqGroup> FaqGroup { get; set; }
    }
}
