/*
 * Declares conversions between an entity type and its rest model type, for single objects and for
 * sequences, in both directions.
 */
using System.Collections.Generic;

namespace DRANEREL.DataMapper
{
    public interface IDataMapper <TEntity,TRestModel>
    {
        IEnumerable<TRestModel> ToRestModelCollection(IEnumerable<TEntity> data);
        TRestModel ToRestModel(TEntity entity);
        TEntity ToEntity(TRestModel rest);
        IEnumerable<TEntity> ToEntityCollectionFromRest(IEnumerable<TRestModel> restData);
    }
}
