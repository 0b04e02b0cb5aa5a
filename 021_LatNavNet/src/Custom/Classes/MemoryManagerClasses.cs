/*
 * Loads the offsets linked to one well, with the formation tops and curve readings of each
 * offset's first lateral, and keeps them in memory as OffsetData. Its edits are later written back
 * inside a transaction the caller supplies. OffsetsManager queries well offsets and curves in one
 * session, attaches the curves to the laterals, and builds one OffsetData per well offset. Each
 * OffsetData fills its DataTable through MemoryManager and accepts it. PersistDataChanges saves
 * only changed rows and entities, CancelDataChanges rolls the tables back, and SetPrimary marks
 * one offset primary both in memory and in storage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using LinqKit;

namespace LatNavNet.Custom.Classes
{
	public class MemoryManagerEventArgs : EventArgs
	{
		public MemoryManagerEventArgs(MemoryManager memoryManager, double measureDepth)
		{
		}
	}

	public class OffsetData
	{
		public IList<FormationPenetration> FormationTops { get; private set; }
		public bool IsPrimary { get; set; }
		public Lateral Lateral { get; }
		public Guid OffsetID { get; }
		public Offset Offset { get; }
		public DataTable DataTable { get; set; }

		public IEnumerable<Formation> Formations 
		{
			// Yields one formation per top, in FormationTops order, so a formation with two tops
			// appears twice. It is recomputed on every read.
			get { return FormationTops.Select(fp => fp.Formation); } 
		}

		public OffsetData(Offset offset, bool isPrimary)
		{
			OffsetID = offset.OffsetID;
			Offset = offset;
			// Only the first lateral is used, and First throws if the offset has no laterals.
			Lateral = offset.Laterals.First();
			IsPrimary = isPrimary;
			FormationTops = Lateral.FormationPenetrations.ToList();

			RefreshCurveData();
		}

		public void RefreshCurveData()
		{
			var curves = new DranerelRepository<Curve>().FindAllByPredicate(c => c.LateralID == Lateral.LateralID).ToList();
			DataTable = MemoryManager.LoadCurveDataTable(Lateral.LateralID, CurveService.GetOffsetReadingTableCurvetypes(), curves);
			MemoryManager.LoadUserData(DataTable, curves);
			// Marks the loaded rows unchanged, so that GetChanges in PersistDataChanges returns
			// only later edits.
			DataTable.AcceptChanges();
		}

		public void AddFormPen(FormationPenetration formPen)
		{
			// Builds a new list with the item appended and swaps it in, so a list reference taken
			// earlier does not see the addition.
			var list = FormationTops.ToList();
			list.Add(formPen);
			FormationTops = list;
		}
	}

	public class OffsetsManager
	{
		private readonly List<OffsetData> _offsets;
		private readonly Guid _wellId;

		public OffsetsManager(Guid wellId)
		{
			_wellId = wellId;
			var wellOffsetRepo = new DranerelRepository<WellOffset>();
			var curveRepo = new DranerelRepository<Curve>();

			// Without proxies: a change-tracking proxy's Curves cannot be replaced by the list below.
			using (var session = wellOffsetRepo.CreateEntitySession(false, false))
			{
				var wellOffsets = wellOffsetRepo.QueryAll(session)
					.Where(wo => wo.WellID == wellId)
					.Include(wo => wo.Offset)
					.Include(wo => wo.Offset.Laterals.Select(l => l.FormationPenetrations.Select(fp => fp.Formation)))
					.ToList();

				// This is lazy and is evaluated by the Contains query below. First throws for an
				// offset without laterals.
				var lateralIDs = wellOffsets.Select(wo => wo.Offset.Laterals.First().LateralID);
				var curves = curveRepo.QueryAll(session).Where(c => lateralIDs.Contains(c.LateralID)).ToList();

				// Every lateral is given a Curves list, but only first laterals had curves loaded,
				// so any other lateral gets an empty list.
				foreach (var lateral in wellOffsets.SelectMany(wo => wo.Offset.Laterals))
				{
					lateral.Curves = curves.Where(c => c.LateralID == lateral.LateralID).ToList();
				}

				_offsets = wellOffsets.Select(wo => new OffsetData(wo.Offset, wo.IsPrimary)).ToList();
			}
		}

		public OffsetData this[Guid offsetID]
		{
			// First throws if no offset has this ID. Primary likewise throws when no offset is
			// flagged.
			get { return _offsets.First(t => t.OffsetID == offsetID); }
		}

		public OffsetData Primary
		{
			get { return _offsets.First(t => t.IsPrimary); }
		}

		public void PersistDataChanges(DbContextTransaction txn)
		{
			foreach (var offset in _offsets)
			{
				// The changes stay pending until MemoryManager accepts them after the commit.
				var changes = offset.DataTable.GetChanges();

				if (changes != null)
					MemoryManager.SaveCurveDataTable(offset.Lateral.LateralID, changes, txn);
	            if(offset.Offset.ChangeState == ChangeState.Modified)
	                new DranerelRepository<Offset> { DbContextTransaction = txn }.Save(offset.Offset);
                
	            // Empties each formation's FormationPenetrations collection on every call, even
	            // when no top has changed.
	            offset.FormationTops.Where(fp => fp.Formation?.FormationPenetrations != null).ForEach(fp => fp.Formation.FormationPenetrations.Clear());
				if(offset.FormationTops.Any(fp=>fp.ChangeState != ChangeState.Unchanged))
					new DranerelRepository<FormationPenetration> { DbContextTransaction = txn }.SaveAll(offset.FormationTops);

                if (offset.Lateral.ChangeState == ChangeState.Modified)
                    new DranerelRepository<Lateral> { DbContextTransaction = txn }.Save(offset.Lateral);

			}
		}

		public void CancelDataChanges()
		{
			foreach (var offset in _offsets)
			{
				offset.DataTable.RejectChanges();
			}
		}

		public void SetPrimary(Guid offsetID)
		{
			foreach (var offset in _offsets)
			{
				// If offsetID matches no offset, every offset ends up non-primary and Primary then
				// throws.
				offset.IsPrimary = offset.OffsetID == offsetID;
			}

			//update the well offsets of the well this manager was built for
			var wellOffsetRepo = new DranerelRepository<WellOffset>();
			var wellOffsets = wellOffsetRepo.FindAllByPredicate(wo => wo.WellID == _wellId).ToList();

			foreach (var wellOffset in wellOffsets)
			{
				// Every well offset of the well is marked modified, so SaveAll writes all of them,
				// not only the ones whose flag changes.
				wellOffset.ChangeState = ChangeState.Modified;
				wellOffset.IsPrimary = wellOffset.OffsetID == offsetID;
			}

			wellOffsetRepo.SaveAll(wellOffsets);
		}

        public IEnumerable<OffsetData> GetAll()
        {
            return _offsets;
        }
	}
}
