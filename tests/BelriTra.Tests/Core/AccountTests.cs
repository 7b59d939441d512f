/*
 * Checks the entity model that DefaultConnection builds, and the email validation attribute.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using BelriTra.Core.Attributes;
using BelriTra.Core.Repository;
using Xunit;

namespace BelriTra.Tests.Core
{
    public class AccountTests
    {
        /// <summary>
        /// The subclass reaches the protected OnModelCreating and builds the model against the SQL
        /// Server 2008 provider manifest, with no database connection needed.
        /// </summary>
        private class DefaultConnectionModel : DefaultConnection
        {
            public DbModel Build()
            {
                var builder = new DbModelBuilder();
                OnModelCreating(builder);
                return builder.Build(new DbProviderInfo("System.Data.SqlClient", "2008"));
            }
        }

        [Fact]
        public void AUserHasOneOptionalMembership()
        {
            var associations = new DefaultConnectionModel().Build().ConceptualModel.AssociationTypes;

            // Exactly one association may have an end on the Memberships entity type.
            Assert.Single(associations, p => p.AssociationEndMembers.Any(e => e.GetEntityType().Name == "Memberships"));
        }

        [Fact]
        public void EmailTakesCapitalsAndLongDomains()
        {
            // Capitals and a long top-level domain pass, while a domain without a dot fails.
            Assert.True(new EmailAttribute().IsValid("Ann.Lee@Example.museum"));
            Assert.False(new EmailAttribute().IsValid("ann.lee@example"));
        }
    }
}
