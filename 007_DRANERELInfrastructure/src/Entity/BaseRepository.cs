using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Annotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper.QueryableExtensions;
using DRANEREL.Infrastructure.FileStore;
using LinqKit;

namespace DRANEREL.Infrastructure.Entity
{
    /// <summary>
    /// Base repository for entities.
    /// </summary>
    public abstract class BaseRepository<TEntity> : IEntityRepository<TEntity>, IEntityRepository
        where TEntity : class, IEntityState
    {
        #region Private Fields

        /// <summary>
        /// Static inside a generic class, so there is one cached name per closed TEntity type,
        /// shared by every repository instance for that type.
        /// </summary>
        private static string _tableName;

        #endregion

        #region Public Properties

        /// <summary>
        /// Sets the DbContextTransaction from the BaseRepository
        /// </summary>
        public DbContextTransaction DbContextTransaction { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Implementations must provide a factory for our DbContext
        /// </summary>
        /// <param name="enableProxies"></param>
        /// <param name="readUncommitted"></param>
        /// <param name="dbContextTransaction"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public abstract DbContext GetDbContext(bool enableProxies = true, bool readUncommitted = false, DbContextTransaction dbContextTransaction = null, int? timeout = null);

        /// <summary>
        /// Finds a single entity using the PK.
        /// </summary>
        /// <param name="entityId">The PK of the entity</param>
        /// <param name="txn"></param>
        /// <returns>An entity</returns>
        public TEntity FindById(Guid entityId, DbContextTransaction txn = null)
        {
            // Proxies are off, so the returned entity is a plain instance with no lazy loading
            // once the context is disposed.
            using (var context = GetDbContext(enableProxies: false, dbContextTransaction: txn))
            {
                return context.Set<TEntity>().Find(entityId);
            }
        }

        public async Task<TEntity> FindByIdAsync(Guid entityId)
        {
            using (var context = GetDbContext(enableProxies: false))
            {
                return await context.Set<TEntity>().FindAsync(entityId);
            }
        }

        /// <summary>
        /// Find one or the first record based on the predicate.
        /// </summary>
        /// <param name="predicate">The predicate to use for matching records</param>
        /// <param name="txn"></param>
        /// <returns>The first instance of a matching record, or null</returns>
        public TEntity FindByPredicate(Expression<Func<TEntity, bool>> predicate, DbContextTransaction txn = null)
        {
            using (var context = GetDbContext(enableProxies: false, dbContextTransaction: txn))
            {
                // AsExpandable lets LinqKit expand predicates built from Invoke or
                // PredicateBuilder before EF translates them.
                return context.Set<TEntity>().AsExpandable().FirstOrDefault(predicate);
            }
        }

        public async Task<TEntity> FindByPredicateAsync(Expression<Func<TEntity, bool>> predicate)
        {
            using (var context = GetDbContext(enableProxies: false))
            {
                // LinqKit.Core's expandable query has no EF async support, so the async finders
                // expand the predicate itself.
                return await context.Set<TEntity>().FirstOrDefaultAsync(predicate.Expand());
            }
        }

        /// <summary>
        /// Deletes all entities in a collection.
        /// </summary>
        /// <param name="entities">The entities to delete.</param>
        /// <param name="txn"></param>
        public void DeleteAll(IEnumerable<TEntity> entities, DbContextTransaction txn = null)
        {
            using (var context = GetDbContext(dbContextTransaction: txn))
            {
                foreach (var entity in entities)
                {
                    // Remove needs a tracked entity, so each detached entity is attached first.
                    // Attaching an object whose key is already tracked in this context throws.
                    context.Set<TEntity>().Attach(entity);
                    context.Set<TEntity>().Remove(entity);
                }
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes all entities in a collection.
        /// </summary>
        /// <param name="entities">The entities to delete.</param>
        /// <param name="txn"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public async Task DeleteAllAsync(IEnumerable<TEntity> entities, DbContextTransaction txn = null, int? timeout = null)
        {
            using (var context = GetDbContext(dbContextTransaction: txn, timeout: timeout))
            {
                foreach (var entity in entities)
                {
                    context.Set<TEntity>().Attach(entity);
                    context.Set<TEntity>().Remove(entity);
                }

                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Delete all objects based on an expression predicate.
        /// </summary>
        /// <param name="predicate">The predicate to use for filtering the result.</param>
        /// <param name="txn"></param>
        public void DeleteAllByPredicate(Expression<Func<TEntity, bool>> predicate, DbContextTransaction txn = null)
        {
            // Rows are loaded in one context and then deleted through a new context opened by
            // DeleteAll. Passing txn lets both steps join the same transaction.
            var results = FindAllByPredicate(predicate, txn);
            
            DeleteAll(results, txn);
        }

        public async Task DeleteAllByPredicateAsync(Expression<Func<TEntity, bool>> predicate, DbContextTransaction txn = null, int? timeout = null)
        {
            var results = await FindAllByPredicateAsync(predicate, txn, timeout);

            await DeleteAllAsync(results, txn, timeout);
        }

        public void InsertOrUpdateAll(IEnumerable<TEntity> entities, Func<TEntity, Guid> primaryKeySelect)
        {
            //immediate bail out if no records; otherwise, the query below will match everything and blow up.
            var items = entities.ToList();
            // An empty list would produce "IN ('')", so the method returns before opening a
            // context.
            if (!items.Any()) { return; }
            using (var context = GetDbContext(true, false))
            {
                var ids = items.Select(primaryKeySelect);
                // Each key is wrapped in quotes and joined into one IN list; two keys a and b give
                // "('a', 'b')". The key values go into the SQL text itself, not as parameters.
                string idList = string.Format("('{0}')", string.Join("', '", ids));
                var sql = string
                    .Format("SELECT [{0}] FROM [{1}] WHERE [{0}] IN {2}", GetPrimaryKeyColumnName(), GetTableName(), idList);
                // Only keys already stored come back, so each item's key either appears in this
                // list or is treated as new.
                var existingIds = context.Database.SqlQuery<Guid>(sql).ToList();

                foreach (var item in items)
                {
                    // Items whose key was found become Modified and the rest become Added. Any
                    // ChangeState the caller had set is overwritten.
                    item.ChangeState = existingIds.Contains(primaryKeySelect(item)) ? ChangeState.Modified : ChangeState.Added;
                    AddEntityForSaving(item, context);
                }

                context.SaveChanges();
            }
        }

        public async Task InsertOrUpdateAllAsync(IEnumerable<TEntity> entities, Func<TEntity, Guid> primaryKeySelect)
        {
            //immediate bail out if no records; otherwise, the query below will match everything and blow up.
            var entityList = entities.ToList();
            // An empty list would produce "IN ('')", so the method returns before opening a
            // context.
            if (!entityList.Any()) { return; }

            using (var context = GetDbContext(true, false))
            {
                var ids = entityList.Select(primaryKeySelect);
                string idList = string.Format("('{0}')", string.Join("', '", ids));
                var sql = string
                    .Format("SELECT [{0}] FROM [dbo].[{1}] WHERE [{0}] IN {2}", GetPrimaryKeyColumnName(), GetTableName(), idList);
                var existingIds = await context.Database.SqlQuery<Guid>(sql).ToListAsync();

                foreach (var entity in entityList)
                {
                    // Items whose key was found become Modified and the rest become Added. Any
                    // ChangeState the caller had set is overwritten.
                    entity.ChangeState = existingIds.Contains(primaryKeySelect(entity)) ? ChangeState.Modified : ChangeState.Added;
                    AddEntityForSaving(entity, context);
                }

                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// By convention the key column is the type name plus "ID"; for a type named Order this
        /// gives "OrderID". Override when a table differs.
        /// </summary>
        protected virtual string GetPrimaryKeyColumnName()
        {
            return string.Format("{0}ID", typeof(TEntity).Name);
        }

        /// <summary>
        /// Saves all entities in a collection.
        /// </summary>
        /// <param name="entities">The collection of entities to save.</param>
        /// <param name="txn"></param>
        public void SaveAll(IEnumerable<TEntity> entities, DbContextTransaction txn = null)
        {
            // Unchanged entities are skipped. When nothing is left, the method returns without
            // opening a context.
            var entityList = entities.Where(e => e.ChangeState != ChangeState.Unchanged).ToList();
            if (!entityList.Any())
            {
                return;
            }

            using (var context = GetDbContext(dbContextTransaction: txn))
            {
                foreach (var entity in entityList)
                {
                    AddEntityForSaving(entity, context);
                }

                context.SaveChanges();

                // State is reset only after SaveChanges succeeds. If it throws, the entities keep
                // their pending ChangeState and can be saved again.
                foreach (var entity in entityList)
                {
                    entity.ChangeState = ChangeState.Unchanged;
                }
            }
        }

        /// <summary>
        /// Saves all entities in a collection.
        /// </summary>
        /// <param name="entities">The collection of entities to save.</param>
        /// <param name="txn"></param>
        /// <returns></returns>
        public async Task SaveAllAsync(IEnumerable<TEntity> entities, DbContextTransaction txn = null)
        {
            // Unchanged entities are skipped. When nothing is left, the method returns without
            // opening a context.
            var entityList = entities.Where(e => e.ChangeState != ChangeState.Unchanged).ToList();
            if (!entityList.Any())
            {
                return;
            }

            using (var context = GetDbContext(dbContextTransaction: txn))
            {
                foreach (var entity in entityList)
                {
                    AddEntityForSaving(entity, context);
                }

                await context.SaveChangesAsync();

                // State is reset only after SaveChangesAsync succeeds. If it throws, the entities
                // keep their pending ChangeState.
                foreach (var entity in entityList)
                {
                    entity.ChangeState = ChangeState.Unchanged;
                }
            }
        }

        /// <summary>
        /// Saves and deletes entities in a transaction.
        /// </summary>
        /// <param name="entitiesToSave">The entities to save.</param>
        /// <param name="entitiesToDelete">The entities to delete.</param>
        public void SaveAndDelete(IEnumerable<IEntityState> entitiesToSave, IEnumerable<IEntityState> entitiesToDelete)
        {
            using (var context = GetDbContext())
            {
                foreach (var entity in entitiesToSave)
                    AddEntityForSaving(entity, context);

                // Remove works only on entities this context tracks, so detached ones are attached
                // first; those the save loop above already brought into the context are not.
                foreach (var entity in entitiesToDelete)
                {
                    if (context.Entry(entity).State == EntityState.Detached)
                        context.Set(entity.GetType()).Attach(entity);
                    context.Set(entity.GetType()).Remove(entity);
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Saves and deletes entities in a transaction.
        /// </summary>
        /// <param name="entitiesToSave">The entities to save.</param>
        /// <param name="entitiesToDelete">The entities to delete.</param>
        public async Task SaveAndDeleteAsync(IEnumerable<IEntityState> entitiesToSave, IEnumerable<IEntityState> entitiesToDelete)
        {
            using (var context = GetDbContext())
            {
                foreach (var entity in entitiesToSave)
                    AddEntityForSaving(entity, context);

                foreach (var entity in entitiesToDelete)
                {
                    if (context.Entry(entity).State == EntityState.Detached)
                        context.Set(entity.GetType()).Attach(entity);
                    context.Set(entity.GetType()).Remove(entity);
                }

                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Adds the entity and its reachable graph to the context, then sets every tracked
        /// IEntityState entry to the state mapped from its own ChangeState. After this, SaveChanges
        /// writes each object according to its ChangeState, not as a blanket insert.
        /// </summary>
        private static void AddEntityForSaving(IEntityState entity, DbContext context)
        {
            // Add marks the whole graph as Added. The loop below corrects the state of each entry
            // afterwards.
            context.Set(entity.GetType()).Add(entity);

            //EF doesn't properly handle the state of entity in context
            //when we set our own ChangeState property.
            //So we need to iterate over each context entry and update the state
            foreach (var dbEntityEntry in context.ChangeTracker.Entries<IEntityState>())
            {
                var entityState = dbEntityEntry.Entity;
                // An entry whose ChangeState is Unchanged is set to Unchanged here, so SaveChanges
                // does not write it.
                dbEntityEntry.State = ConvertState(entityState.ChangeState);

                // Set update date if the state is set to update
                if (dbEntityEntry.State == EntityState.Modified)
                {
                    ((dynamic)entityState).UpdateDate = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Retrieve a list of items using a where clause and parameters.
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="parameters">The object parameters for the where clause.</param>
        /// <returns>A collection of entities that matches the parameters.</returns>
        public IEnumerable<TEntity> FindAllByWhereClause(string whereClause, IDictionary<string, object> parameters = null)
        {
            using (var context = GetDbContext(false))
            {
                var objectContext = ((IObjectContextAdapter)context).ObjectContext;

                // With no parameters the clause is passed alone; placeholders in it would then
                // have no values.
                if (parameters == null || parameters.Keys.Count == 0)
                {
                    return objectContext.CreateObjectSet<TEntity>()
                        .Where(whereClause)
                        .ToList();
                }
                return objectContext.CreateObjectSet<TEntity>()
                    .Where(whereClause, BuildObjectParameters(parameters))
                    .ToList();
            }
        }

        /// <summary>
        /// Query all entities from the context.
        /// </summary>
        /// <param name="session">The existing session.</param>
        /// <returns>An IQueryable executed lazily.</returns>
        public IQueryable<TEntity> QueryAll(IEntitySession session)
        {
            // The returned query stays tied to this session and runs only when enumerated, so the
            // caller must keep the session open until then.
            var context = session as DbContext;
            // Any session that is not a DbContext, including null, is rejected.
            if (!(session is DbContext))
                throw new ArgumentException("Session must not be null.");

            return context.Set<TEntity>();
        }

        /// <summary>
        /// Save the whole entity into the context with its current state. Recommended for UPDATING.
        /// </summary>
        /// <param name="entity">The entity to save.</param>
        /// <param name="txn"></param>
        public void Save(TEntity entity, DbContextTransaction txn = null)
        {
            // The entity's ChangeState decides the write, so an Unchanged entity would write
            // nothing and is rejected.
            if (entity.ChangeState == ChangeState.Unchanged)
                throw new ArgumentException("Entity to be saved cannot be unchanged.");

            using (var context = GetDbContext(dbContextTransaction: txn))
            {
                AddEntityForSaving(entity, context);

                context.SaveChanges();

                // Clear old state
                entity.ChangeState = ChangeState.Unchanged;
            }
        }

        /// <summary>
        /// Save the whole entity into the context with its current state. Recommended for UPDATING.
        /// </summary>
        /// <param name="entity">The entity to save.</param>
        /// <param name="txn"></param>
        public async Task SaveAsync(TEntity entity, DbContextTransaction txn = null)
        {
            // The entity's ChangeState decides the write, so an Unchanged entity would write
            // nothing and is rejected.
            if (entity.ChangeState == ChangeState.Unchanged)
                throw new ArgumentException("Entity to be saved cannot be unchanged.");

            using (var context = GetDbContext(dbContextTransaction: txn))
            {
                AddEntityForSaving(entity, context);

                await context.SaveChangesAsync();

                // Clear old state
                entity.ChangeState = ChangeState.Unchanged;
            }
        }

        /// <summary>
        /// Maps the application's ChangeState onto EF's EntityState. Any value not listed here,
        /// including Unchanged, maps to Unchanged.
        /// </summary>
        private static EntityState ConvertState(ChangeState state)
        {
            switch (state)
            {
                case ChangeState.Added:
                    return EntityState.Added;
                case ChangeState.Modified:
                    return EntityState.Modified;
                case ChangeState.Deleted:
                    return EntityState.Deleted;
                default:
                    return EntityState.Unchanged;
            }
        }

        /// <summary>
        /// Find and delete an entity by its PK.
        /// </summary>
        /// <param name="entityId">The PK of the entity.</param>
        public void Delete(Guid entityId)
        {
            using (var context = GetDbContext())
            {
                var entity = context.Set<TEntity>().Find(entityId);
                // A missing key is a no-op rather than an error.
                if (entity == null)
                    return;

                context.Set<TEntity>().Remove(entity);
                context.SaveChanges();
            }
        }

        public async Task DeleteAsync(Guid entityId)
        {
            using (var context = GetDbContext())
            {
                // The lookup here is synchronous; only the save is awaited.
                var entity = context.Set<TEntity>().Find(entityId);
                // A missing key is a no-op rather than an error.
                if (entity == null)
                    return;

                context.Set<TEntity>().Remove(entity);
                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Delete an entity.
        /// </summary>
        /// <param name="entity">The entity to delete.</param>
        /// <param name="txn"></param>
        public void Delete(TEntity entity, DbContextTransaction txn = null)
        {
            using (var context = GetDbContext(dbContextTransaction: txn))
            {
                // Remove needs a tracked entity, so the detached entity is attached first.
                context.Set<TEntity>().Attach(entity);
                context.Set<TEntity>().Remove(entity);

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Delete an entity.
        /// </summary>
        /// <param name="entity">The entity to delete.</param>
        /// <param name="txn"></param>
        /// <param name="timeout"></param>
        public async Task DeleteAsync(TEntity entity, DbContextTransaction txn = null, int? timeout = null)
        {
            using (var context = GetDbContext(dbContextTransaction: txn, timeout: timeout))
            {
                // Remove needs a tracked entity, so the detached entity is attached first.
                context.Set<TEntity>().Attach(entity);
                context.Set<TEntity>().Remove(entity);

                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Find all entities.
        /// </summary>
        /// <returns>The list of every entity.</returns>
        public IEnumerable<TEntity> FindAll()
        {
            using (var context = GetDbContext(false))
            {
                return context.Set<TEntity>().ToList();
            }
        }

        public async Task<IEnumerable<TEntity>> FindAllAsync()
        {
            using (var context = GetDbContext(false))
            {
                return await context.Set<TEntity>().ToListAsync();
            }
        }

        /// <summary>
        /// Find all based on predicate.
        /// </summary>
        /// <param name="predicate">The predicate to use when filtering the result.</param>
        /// <param name="txn"></param>
        /// <returns>The matching records.</returns>
        public IEnumerable<TEntity> FindAllByPredicate(Expression<Func<TEntity, bool>> predicate, DbContextTransaction txn = null)
        {
            using (var context = GetDbContext(false, false, txn))
            {
                // required for expression compatibility
                return context.Set<TEntity>().AsExpandable().Where(predicate).ToList();
            }
        }

        public async Task<IEnumerable<TEntity>> FindAllByPredicateAsync(Expression<Func<TEntity, bool>> predicate, DbContextTransaction txn = null, int? timeout = null)
        {
            using (var context = GetDbContext(false, false, txn, timeout))
            {
                return await context.Set<TEntity>().Where(predicate.Expand()).ToListAsync();
            }
        }

        public IEnumerable<TProjectTo> FindAllByPredicateAndProjectTo<TProjectTo>(Expression<Func<TEntity, bool>> predicate)
        {
            using (var context = GetDbContext(false))
            {
                // Projection is built into the query, so only the columns the mapping needs are
                // selected.
                return context.Set<TEntity>().AsExpandable().Where(predicate).ProjectTo<TProjectTo>().ToList();
            }
        }

        public async Task<IEnumerable<TProjectTo>> FindAllByPredicateAndProjectToAsync<TProjectTo>(Expression<Func<TEntity, bool>> predicate)
        {
            using (var context = GetDbContext(false))
            {
                return await context.Set<TEntity>().Where(predicate.Expand()).ProjectTo<TProjectTo>().ToListAsync();
            }
        }

        public bool EntityExists(TEntity entity)
        {
            using (var context = GetDbContext(false))
            {
                var objectContext = ((IObjectContextAdapter)context).ObjectContext;
                // Only the first key member is read, so for a composite key just its first part is
                // passed to Find.
                var key = objectContext.CreateObjectSet<TEntity>()
                    .EntitySet
                    .ElementType
                    .KeyMembers.Select(k => k.Name)
                    .First();

                // The key value is read by name from the entity and passed to Find; Find returns a
                // tracked or stored match, or null when there is none.
                var value = entity.GetPropertyValueIfExists(key);

                return context.Set<TEntity>().Find(value) != null;
            }
        }

        public async Task<bool> EntityExistsAsync(TEntity entity)
        {
            using (var context = GetDbContext(false))
            {
                var objectContext = ((IObjectContextAdapter)context).ObjectContext;
                // Only the first key member is read, so for a composite key just its first part is
                // passed to FindAsync.
                var key = objectContext.CreateObjectSet<TEntity>()
                    .EntitySet
                    .ElementType
                    .KeyMembers.Select(k => k.Name)
                    .First();

                var value = entity.GetPropertyValueIfExists(key);

                return await context.Set<TEntity>().FindAsync(value) != null;
            }
        }

        /// <summary>
        /// Finds all entities with a where clause.
        /// </summary>
        /// <typeparam name="TProjectTo">The type of dao to map to</typeparam>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="parameters">The parameters for placeholders in the where clause.</param>
        /// <returns>The collection of entities.</returns>
        public IEnumerable<TProjectTo> FindAllByWhereClauseAndProjectTo<TProjectTo>(string whereClause, IDictionary<string, object> parameters = null)
        {
            using (var context = GetDbContext(false))
            {
                var objectContext = ((IObjectContextAdapter)context).ObjectContext;

                if (parameters == null || parameters.Keys.Count == 0)
                {
                    return objectContext.CreateObjectSet<TEntity>()
                        .Where(whereClause)
                        .ProjectTo<TProjectTo>()
                        .ToList();
                }
                return objectContext.CreateObjectSet<TEntity>()
                    .Where(whereClause, BuildObjectParameters(parameters))
                    .ProjectTo<TProjectTo>()
                    .ToList();
            }
        }

        public IEntitySession CreateEntitySession(bool readUncommited = false, bool enableProxies = true, DbContextTransaction txn = null,
            bool clearChangeTracking = true, bool writable = true)
        {
            // The cast succeeds only when the context from GetDbContext also implements
            // IEntitySession. The caller owns the returned context and must dispose it.
            // A new context tracks nothing yet, so clearChangeTracking needs no work here; a
            // session that is not writable skips change detection.
            var context = GetDbContext(enableProxies, readUncommited, txn);
            context.Configuration.AutoDetectChangesEnabled = writable;
            return (IEntitySession)context;
        }

        public IEnumerable<TProjectTo> FindAllAndProjectTo<TProjectTo>()
        {
            using (var context = GetDbContext(false))
            {
                return context.Set<TEntity>().ProjectTo<TProjectTo>().ToList();
            }
        }

        public async Task<IEnumerable<TProjectTo>> FindAllAndProjectToAsync<TProjectTo>()
        {
            using (var context = GetDbContext(false))
            {
                return await context.Set<TEntity>().ProjectTo<TProjectTo>().ToListAsync();
            }
        }

        /// <summary>
        /// Creates an array of ObjectParameter objects from a dictionary.
        /// </summary>
        /// <param name="parameters">The collection of parameters to create ObjectParameters objects from.</param>
        /// <returns>An ObjectParameter array.</returns>
        private static ObjectParameter[] BuildObjectParameters(IDictionary<string, object> parameters)
        {
            var i = 0;
            var objectParameters = new ObjectParameter[parameters.Keys.Count];
            // Parameters follow the dictionary's enumeration order; each key becomes the
            // ObjectParameter name.
            foreach (var key in parameters)
                objectParameters[i++] = new ObjectParameter(key.Key, key.Value);

            return objectParameters;
        }

        public virtual void BulkInsert(IEnumerable<TEntity> entities)
        {
            GetBulkInsert()
                .Execute(entities);
        }

        public virtual async Task BulkInsertAsync(IEnumerable<TEntity> entities)
        {
            await GetBulkInsert()
                .ExecuteAsync(entities);
        }

        /// <summary>
        /// Because we use an interceptor to set the schema for reads,
        /// we need an efficient way to get the table name so that
        /// our unit tests can directly query the results of any
        /// write operations.
        /// </summary>
        /// <returns></returns>
        public string GetTableName()
        {
            // Once resolved, the name is reused for the life of the process and the metadata walk
            // below runs only on the first call.
            if (_tableName != null)
            {
                return _tableName;
            }
            
            using (var ctxt = GetDbContext())
            {
                var metadata = ((IObjectContextAdapter)ctxt).ObjectContext.MetadataWorkspace;

                // Get the part of the model that contains info about the actual CLR types
                var objectItemCollection = ((ObjectItemCollection)(metadata.GetItemCollection(DataSpace.OSpace)));

                // Get the entity type from the model that maps to the CLR type
                var entityType = metadata
                        .GetItems<EntityType>(DataSpace.OSpace)
                        .Single(e => objectItemCollection.GetClrType(e) == typeof(TEntity));

                // Get the entity set that uses this entity type
                var entitySet = metadata
                    .GetItems<EntityContainer>(DataSpace.CSpace)
                    .Single()
                    .EntitySets
                    .Single(s => s.ElementType.Name == entityType.Name);

                // Find the mapping between conceptual and storage model for this entity set
                var mapping = metadata.GetItems<EntityContainerMapping>(DataSpace.CSSpace)
                        .Single()
                        .EntitySetMappings
                        .Single(s => s.EntitySet == entitySet);

                // Find the storage entity set (table) that the entity is mapped
                var table = mapping
                    .EntityTypeMappings.Single()
                    .Fragments.Single()
                    .StoreEntitySet;

                // Return the table name from the storage entity set
                string tableName = (string)table.MetadataProperties["Table"].Value ?? table.Name;

                _tableName = tableName;
                return tableName;
            }
        }

        public virtual void BulkUpdate(IEnumerable<TEntity> entities)
        {
            GetBulkUpdate()
                .Execute(entities);
        }

        public virtual async Task BulkUpdateAsync(IEnumerable<TEntity> entities)
        {
            await GetBulkUpdate()
                .ExecuteAsync(entities);
        }

        public void Delete(IEntityState entity)
        {
            // The cast throws InvalidCastException when the entity is not a TEntity.
            Delete((TEntity)entity, null);
        }

        public async Task DeleteAsync(IEntityState entity)
        {
            await DeleteAsync((TEntity)entity, null);
        }

        public void Save(IEntityState entity)
        {
            Save((TEntity)entity, null);
        }

        public async Task SaveAsync(IEntityState entity)
        {
            await SaveAsync((TEntity)entity, null);
        }

        public void SaveAll(IEnumerable<IEntityState> entities)
        {
            // Cast is lazy, so a wrong element type throws while SaveAll enumerates the list.
            SaveAll(entities.Cast<TEntity>(), null);
        }

        public async Task SaveAllAsync(IEnumerable<IEntityState> entities)
        {
            await SaveAllAsync(entities.Cast<TEntity>(), null);
        }

        public async Task ExecuteSqlAsync(string sql, DbContextTransaction txn = null, int? timeout = null)
        {
            using (var ctxt = GetDbContext(false, false, txn, timeout))
            {
                // The SQL text runs as given, with no parameters.
                await ctxt.Database.ExecuteSqlCommandAsync(sql);
            }
        }

        #endregion

        #region Protected Abstract Methods

        protected abstract IBulkTask<TEntity> GetBulkInsert();

        protected abstract IBulkTask<TEntity> GetBulkUpdate();

        #endregion
    }
}
