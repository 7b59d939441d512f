/*
 * Wraps one entity set of a ScreenDb context for querying and for staging changes. The constructor
 * caches the context's set for the entity type, and every method works through that set. Insert,
 * Delete and Update only change tracking state, so nothing reaches the database until the shared
 * context saves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace BelriTra.Core.Repository
{

    public class GenericScreenRepository<TEntity> where TEntity : class
    {

        internal ScreenDb ctx;
        internal DbSet<TEntity> dbSet;

        public GenericScreenRepository(ScreenDb ctx)
        {
            this.ctx = ctx;
            this.dbSet = ctx.Set<TEntity>();
        }

        /// <summary>
        /// The filter and includes are added to the query before ToList runs it once;
        /// includeProperties is a comma-separated list of navigation paths, so "Country,Address"
        /// adds two Include calls, and empty entries are skipped.
        /// </summary>
        public virtual IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> filter = null, Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy = null, string includeProperties = "")
        {
            IQueryable<TEntity> query = dbSet;

            if (filter != null)
            {
                query = query.Where(filter);
            }

            foreach (string includeProperty in includeProperties.Split
                (new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                query = query.Include(includeProperty);
            }

            if (orderBy != null)
            {
                return orderBy(query).ToList();
            }
            else
            {
                return query.ToList();
            }
        }

        public virtual TEntity GetByID(object id)
        {
            return dbSet.Find(id);
        }

        public virtual void Insert(TEntity entity)
        {
            dbSet.Add(entity);
        }

        public virtual void Delete(object id)
        {
            // Find checks entities the context already tracks before it queries; an id with no
            // match is ignored.
            TEntity entityToDelete = dbSet.Find(id);
            if (entityToDelete != null)
            {
                Delete(entityToDelete);
            }
        }

        public virtual void Delete(TEntity entityToDelete)
        {
            // Remove works only on entities the context tracks, so a detached entity is attached
            // first.
            if (ctx.Entry(entityToDelete).State == EntityState.Detached)
            {
                dbSet.Attach(entityToDelete);
            }
            dbSet.Remove(entityToDelete);
        }

        public virtual void Update(TEntity entityToUpdate)
        {
            // Attaching the entity and then marking it Modified makes the save update all of its
            // properties, not only the changed ones.
            dbSet.Attach(entityToUpdate);
            ctx.Entry(entityToUpdate).State = EntityState.Modified;
        }
    }
}
