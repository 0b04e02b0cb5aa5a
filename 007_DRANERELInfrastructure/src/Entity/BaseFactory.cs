/*
 * Builds new TEntity instances ready for insertion by stamping an id through PropertyHelper,
 * setting CreateDate and UpdateDate to now and clearing Deleted. Derived classes supply the
 * DbContext and the id property name. The Create overloads open a short-lived context, mark the
 * entity as Added and return it after the context is disposed. The bulk-insert overloads need no
 * context and leave the id to a caller-supplied action.
 */
using System.Data.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using LinqKit;
using System.Linq.Expressions;

namespace DRANEREL.Infrastructure.Entity
{
    /// <summary>
    /// The new() constraint lets CreateForBulkInsert construct entities without a context.
    /// </summary>
    public abstract class BaseFactory<TEntity> : IEntityFactory<TEntity> where TEntity: class, IEntityState, new()
    {
        protected abstract DbContext GetDbContext();
        protected abstract string GetIdPropertyName();

        #region AddEntity

        public TEntity Create()
        {
            using (var ctx = GetDbContext())
            {
                // DbSet.Create is used rather than new, so Entity Framework can return its own
                // proxy type.
                var item = ctx.Set<TEntity>().Create();
                PropertyHelper.SetPropertyValueIfExists(item, GetIdPropertyName(), Guid.NewGuid());
                ((dynamic)item).CreateDate = DateTime.Now;
                ((dynamic)item).UpdateDate = DateTime.Now;
                ((dynamic)item).Deleted = false;
                item.ChangeState = ChangeState.Added;
                return item;
            }
        }

        public TEntity Create(TEntity entity)
        {
            using (var ctx = GetDbContext())
            {
                entity.ChangeState = ChangeState.Added;
                // Attach runs before the id is set, and the context is disposed on return.
                ctx.Set<TEntity>().Attach(entity);
                PropertyHelper.SetPropertyValueIfExists(entity, GetIdPropertyName(), Guid.NewGuid());
                ((dynamic)entity).CreateDate = DateTime.Now;
                ((dynamic)entity).UpdateDate = DateTime.Now;
                ((dynamic)entity).Deleted = false;
                return entity;
            }
        }

        public TEntity CreateForBulkInsert(Action<TEntity> idProperty)
        {
            var item = new TEntity();
            // No Guid is generated here and ChangeState is left unchanged, so the action must set
            // the key.
            idProperty(item);
            ((dynamic)item).CreateDate = DateTime.Now;
            ((dynamic)item).UpdateDate = DateTime.Now;
            ((dynamic)item).Deleted = false;
            return item;
        }

        public TEntity CreateForBulkInsert(Action<TEntity> idProperty, TEntity entity)
        {
            idProperty(entity);
            ((dynamic)entity).CreateDate = DateTime.Now;
            ((dynamic)entity).UpdateDate = DateTime.Now;
            ((dynamic)entity).Deleted = false;
            return entity;
        }

        public IEnumerable<TEntity> CreateAll(IEnumerable<TEntity> entities)
        {
            // The result is materialised: Create runs once per entity here, so every later
            // enumeration sees the same Guids and timestamps.
            return entities.Select(Create).ToList();
        }
        #endregion
    }
}
