/*
 * Serves depth-indexed curve values for one lateral, reading from the repository on demand.
 * GetValue loads each curve variable's data once, caches it by depth and binary-searches it for
 * the requested depth. GetMinDepth and GetMaxDepth share one repository query that sets both
 * bounds together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRANEREL.Application.CurveMath;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Repository;

namespace LatNavNet
{
	internal class CurveDataFromRepository : ICurveData
	{
		private double? _minDepth;
		private double? _maxDepth;
		private readonly Guid _lateralId;
		private readonly ICurveDataRepository _curveDataRepository = CurveDataRepositoryHelper.Get(null);
		private readonly IDictionary<CurveVariable, List<CurveDatum>> _data = new Dictionary<CurveVariable, List<CurveDatum>>();
		private readonly ProjectionComparer<CurveDatum, double> _curveDatumSearchComparer = new ProjectionComparer<CurveDatum, double>(cd => cd.Depth, new DoubleComparer(4));

		public CurveDataFromRepository(Guid lateralId)
		{
			_lateralId = lateralId;
		}

		public double? GetValue(CurveVariable cv, double depth)
		{
			if (!_data.ContainsKey(cv))
			{
				_data.Add(cv, BuildData(cv.DependentCurveID));
			}

			List<CurveDatum> curveData = _data[cv];
			// The probe carries only a depth, since the comparer looks only at depth; a negative
			// index, meaning no matching depth, yields null.
			int idx = curveData.BinarySearch(new CurveDatum { Depth = depth }, _curveDatumSearchComparer);

			return idx >= 0
				? curveData.ElementAt(idx).Value
				: null;
		}

		public double GetMinDepth(IEnumerable<CurveVariable> cvs)
		{
			// The bounds are cached from the first call's curves, so later calls ignore their
			// argument; when no summary matches, both stay null, the query reruns on every call
			// and 0 is returned.
			if (!_minDepth.HasValue)
			{
				CalculateMinMaxValues(cvs);
			}
			return _minDepth ?? 0;
		}
		
		public double GetMaxDepth(IEnumerable<CurveVariable> cvs)
		{
			if (!_maxDepth.HasValue)
			{
				CalculateMinMaxValues(cvs);
			}
			return _maxDepth ?? 0;
		}

		private void CalculateMinMaxValues(IEnumerable<CurveVariable> cvs)
		{
			List<Guid> curveIds = cvs.Select(cv => cv.DependentCurveID).ToList();
			List<CurveDataSummary> summaries = _curveDataRepository.GetMinMaxMeasureDepths(_lateralId, curveIds).ToList();
			// The shared range is the overlap: the largest minimum and the smallest maximum across
			// the curves; none when no curve has a value.
			_minDepth = summaries.Where(s => curveIds.Contains(s.CurveID)).Max(s => (double?)s.MinDepth);
			_maxDepth = summaries.Where(s => curveIds.Contains(s.CurveID)).Min(s => (double?)s.MaxDepth);
		}

		private List<CurveDatum> BuildData(Guid cvCurveID)
		{
			IEnumerable<CurveDatum> data = _curveDataRepository.QueryAll(new List<Guid> { cvCurveID });

			// BinarySearch in GetValue needs this ascending depth order.
			return data.OrderBy(cd => cd.Depth).ToList();
		}
	}
}
