using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRANEREL.Application.Charting;
using DRANEREL.Application.Client.Db;
using System.Drawing;
using DRANEREL.Application.Templates.Report;
using DRANEREL.Charting.Entity;
using DRANEREL.Application.Well;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Well;
using DRANEREL.Organization.Entity;
using DRANEREL.Well.Entity;
using LatNavNet;
using Newtonsoft.Json;

namespace DRANEREL.Tests.Interpretation
{
    /// <summary>
    /// The WDMS stand-in's seed well written into a new well file in the data directory, as a
    /// checkout leaves it (rows, calculated gamma, a first dip segment, the Default reports), then
    /// opened as frmLateralSelect opens a local well.
    /// </summary>
    public static class InterpretationWell
    {
        public static readonly Guid WellID = new Guid("19b1daaa-7681-4bf5-863e-b79b42e32d23");
        public static readonly Guid LateralID = new Guid("8b244a45-ff25-4444-b164-12dbec99a5d0");
        private static readonly Guid OffsetLateralID = new Guid("0b4348fe-3abc-4297-b428-e47abfea682c");

        private static string SeedFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/WdmsServer/seed");

        public static List<T> Seed<T>(string path, bool fields = false)
        {
            var text = File.ReadAllText(Path.Combine(SeedFolder, path)).Trim();
            // The contacts are in the shape Web API's formatter gives a [Serializable] type: by its fields.
            var settings = new JsonSerializerSettings { ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver { IgnoreSerializableAttribute = !fields } };
            return text.StartsWith("[") ? JsonConvert.DeserializeObject<List<T>>(text, settings) : new List<T> { JsonConvert.DeserializeObject<T>(text, settings) };
        }

        private static void Save<T>(IEnumerable<T> rows, Func<T, Guid> key) where T : class, DRANEREL.Infrastructure.Entity.IEntityState
        {
            new DranerelRepository<T>().InsertOrUpdateAll(rows, key);
        }

        /// <summary>Writes the well file; with open, also opens the lateral in a new main form.</summary>
        public static void Create(bool open = true)
        {
            var well = Seed<DRANEREL.Well.Entity.Well>($"wells/{WellID}/well.json").Single();
            new WellRepository().AttachDatabase(new WellDatabase { WellID = WellID, Name = well.Name, Number = well.Number, Operator = "Prairie Basin Energy", Version = well.Version }, true);

            var oc = Seed<OperatorContact>($"wells/{WellID}/operatorcontacts.json", true).Single();
            var ddc = Seed<DirectionalDrillerContact>($"wells/{WellID}/directionaldrillercontacts.json", true).Single();
            // The seed's company and user are the server's: the company is written, the user left out.
            Save(new[] { new Company { CompanyID = well.CompanyID, Name = "Example Corp" } }, c => c.CompanyID);
            Save(new[] { oc.Contact, ddc.Contact }, c => c.ContactID);
            Save(new[] { oc.Operator }, o => o.OperatorID);
            Save(new[] { ddc.DirectionalDriller }, d => d.DirectionalDrillerID);
            oc.Contact = ddc.Contact = null; oc.Operator = null; ddc.DirectionalDriller = null;
            Save(new[] { oc }, o => o.OperatorContactID);
            Save(new[] { ddc }, d => d.DirectionalDrillerContactID);

            var offsets = Seed<Offset>("offsets/f5c1e861-42b4-49ad-b51c-4ae2f477df77/offset.json");
            Save(new[] { well.WellLocation, offsets[0].WellLocation }, l => l.WellLocationID);
            well.WellLocation = offsets[0].WellLocation = null;
            Save(new[] { well }, w => w.WellID);
            Save(offsets, o => o.OffsetID);

            foreach (var lateralID in new[] { LateralID, OffsetLateralID })
            {
                Save(Seed<Formation>($"laterals/{lateralID}/formations.json"), f => f.FormationID);
                var lateral = Seed<Lateral>($"laterals/{lateralID}/lateral.json").Single();
                lateral.UserID = lateral.KickoffSurveyID = null;
                Save(new[] { lateral }, l => l.LateralID);
                Save(Seed<FormationPenetration>($"laterals/{lateralID}/formationpenetrations.json"), fp => fp.FormationPenetrationID);
                new SurveyDataRepository().BulkInsert(Seed<SurveyDatum>($"laterals/{lateralID}/surveydatum.json"));
                // The wellbore's gamma is the curve the memory manager reads, the offset's its original gamma.
                var curve = Seed<Curve>($"laterals/{lateralID}/curves.json").Single();
                curve.CurveType = lateralID == LateralID ? CurveType.WB_Gamma_Ray : CurveType.Gamma_Org;
                Save(new[] { curve }, c => c.CurveID);
                var data = Seed<CurveDatum>($"curvedata/{curve.CurveID}.json");
                data.ForEach(cd => cd.Curve = curve);
                CurveDataRepositoryHelper.Get().BulkInsert(lateralID, data);
            }
            Save(Seed<WellOffset>($"wells/{WellID}/welloffsets.json"), wo => wo.WellOffsetID);
            if (!open)
                return;

            // What the checkout's close does for a new lateral, then the Default reports.
            Open();
            DbTools.RecalculateData(true);
            CalcEngine.CalculateDipSegment(7000, 7300, 0);
            modMain.MemoryManager.Persist(null, false);
            new ReportCreator(WellID, LateralID, null).CreateReports(JsonConvert.DeserializeObject<List<ReportTemplate>>(Reports));
            modMain.MemoryManager.InitReportObjects();
        }

        // The well file's own TSP gamma and MD wellbore graph definitions (the seed's).
        private static readonly Guid WellboreGammaID = new Guid("9ab24cfa-c27c-43c6-b658-0c66017cf86a"), WellboreTvdID = new Guid("bbe1be85-ac00-4380-9405-2f14e6899167");

        // A TSP log (wellbore gamma and the primary offset's tops) and an MD report (cross section
        // with tops and faults, and the dip).
        private static string Reports => $@"[
{{ ReportName: 'True Stratigraphic Position Log', XAxisID: '{XAxis.XAxisTspID}', HorizontalProportion: 100, IsDefaultOpen: true, ReportOrder: 0, TrackTemplates: [
  {{ TrackDefID: '{TrackDefinition.GammaTrackDefIds[0]}', PositionOnReport: 1, SpacePropotion: 100, ShowLegend: true, IncludeFormations: true,
     GraphTemplates: [{{ GraphDefID: '{WellboreGammaID}', Name: 'Wellbore Gamma', Color: {Color.Green.ToArgb()}, LineStyle: 1, LineWeight: 1 }}] }} ] }},
{{ ReportName: 'Measured Depth', XAxisID: '{XAxis.XAxisMeasureDepthID}', HorizontalProportion: 100, IsDefaultOpen: true, ReportOrder: 1, TrackTemplates: [
  {{ TrackDefID: '{TrackDefinition.WellboreFormationIds[0]}', PositionOnReport: 1, SpacePropotion: 70, ShowLegend: true, IncludeFormations: true,
     GraphTemplates: [{{ GraphDefID: '{WellboreTvdID}', Name: 'Wellbore', Color: {Color.Red.ToArgb()}, LineStyle: 1, LineWeight: 2 }},
                      {{ GraphDefID: '{GraphDefinition.FaultIDs[0]}', Name: 'Faults', Color: {Color.Gray.ToArgb()}, LineStyle: 2, LineWeight: 1 }}] }},
  {{ TrackDefID: '{TrackDefinition.DipTrackDefIds[0]}', PositionOnReport: 2, SpacePropotion: 30, ShowLegend: true,
     GraphTemplates: [{{ GraphDefID: '{GraphDefinition.DipIDs[0]}', Name: 'Dip', Color: {Color.Purple.ToArgb()}, LineStyle: 1, LineWeight: 2 }}] }} ] }} ]";

        /// <summary>Opens the lateral as frmLateralSelect does, under a main form that is not shown.</summary>
        public static void Open()
        {
            modMain.FrmMainForm = modMain.FrmMainForm ?? new frmMain();
            modMain.FrmMainForm.CloseLateral();
            PublicDef.gWellID = WellID;
            PublicDef.gLateralNumber = LateralID;
            modMain.MemoryManager = new LatNavNet.Custom.Classes.MemoryManager();
            modMain.MemoryManager.Initialize(LateralID);
        }
    }
}
