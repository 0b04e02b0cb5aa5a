/*
 * Keeps one DataState record per lateral and persists each change to it through the repository: a
 * depth range still to process, an offset-save flag and a bitmask of flags. GetDataState returns
 * the stored record, or creates, saves and returns a new one. Each setter changes the object
 * passed in, marks it Modified and saves it at once, so callers should pass the instance
 * GetDataState returned. SetDepths, SetAllDepths and IncludeDepth only ever widen the range, while
 * ResetDepths collapses it.
 */
using System;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Transfer.Entity;

namespace DRANEREL.Application.Transfer.Service
{
    public class DataStateService
    {
        private readonly IEntityRepository<DataState> _dataStateRepository = new LnnRepository<DataState>();

        public DataState GetDataState(Guid lateralID)
        {
            var ds = _dataStateRepository.FindByPredicate(d => d.LateralID == lateralID);

            if (ds != null)
            {
                return ds;
            }

            // No record exists for this lateral yet, so one is built through the factory, saved
            // and returned.
            ds = new LnnFactory<DataState>().Create(new DataState());

            ds.LateralID = lateralID;
            ds.OffsetNeedsSave = true;
            ds.StartDepth = 0;
            // MaxValue acts as an effectively unbounded end depth, so a new lateral starts with its
            // whole depth range pending.
            ds.EndDepth = DataState.MaxValue;
            ds.Flags = 0;

            _dataStateRepository.Save(ds);

            return ds;
        }

        public void SetDepths(DataState ds, double startDepth, double endDepth)
        {
            // The range only grows: with 100..200 stored, SetDepths(ds, 50, 150) leaves 50..200.
            ds.StartDepth = Math.Min(ds.StartDepth, startDepth);
            ds.EndDepth = Math.Max(ds.EndDepth, endDepth);

            ds.ChangeState = ChangeState.Modified;

            _dataStateRepository.Save(ds);
        }

        public void SetAllDepths(DataState ds)
        {
            // Because SetDepths keeps the wider bound, this yields 0..MaxValue whatever range was
            // stored.
            SetDepths(ds, 0, DataState.MaxValue);
        }

        public void SetOffsetNeedsSave(DataState ds, bool needSave)
        {
            ds.OffsetNeedsSave = needSave;

            ds.ChangeState = ChangeState.Modified;

            _dataStateRepository.Save(ds);
        }

        public void SetHasClientSideDataImport(DataState ds, bool value)
        {
            if (value)
            {
                // Sets or clears only the ClientSideImport bit and leaves the other bits of Flags
                // as they were.
                ds.Flags |= (int)DataStateFlags.ClientSideImport;
            }
            else
            {
                ds.Flags &= ~(int)DataStateFlags.ClientSideImport;
            }

            ds.ChangeState = ChangeState.Modified;

            _dataStateRepository.Save(ds);
        }

        public void Delete(DataState dataState)
        {
            _dataStateRepository.Delete(dataState);
        }

        public void ResetDepths(DataState ds, double depth)
        {
            // Start at depth and end at 0 leave an inverted range for IncludeDepth to grow.
            // ResetDepths(ds, 500) then IncludeDepth(ds, 520) gives 500..520.
            ds.StartDepth = depth;
            ds.EndDepth = 0;

            ds.ChangeState = ChangeState.Modified;

            _dataStateRepository.Save(ds);
        }

        public void IncludeDepth(DataState ds, double depth)
        {
            // Widens the range just enough to cover one depth; a depth already inside leaves both
            // bounds unchanged.
            ds.StartDepth = Math.Min(ds.StartDepth, depth);
            ds.EndDepth = Math.Max(ds.EndDepth, depth);

            ds.ChangeState = ChangeState.Modified;

            _dataStateRepository.Save(ds);
        }
    }
}
