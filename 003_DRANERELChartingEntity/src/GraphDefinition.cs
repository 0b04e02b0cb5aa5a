/*
 * Describes a graph type: its title, the x and y axes it plots against, curve types, a required
 * flag, and an initial curve color, line style and weight, with audit dates and soft delete.
 * Static GUID arrays group definition IDs into kinds such as fault, plan, dip, offset, formation
 * and dynamic. IsFormation and IsOffset here, and the Is flags on Graph, test an ID against these
 * arrays. Some lists overlap, so one ID can belong to several kinds.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace DRANEREL.Charting.Entity
{
    public class GraphDefinition : IEntityState
    {
        #region Entity Properties

        public virtual Guid GraphDefinitionID { get; set; }

        public virtual string Title { get; set; }

        public virtual Guid XAxisID { get; set; }

        /// <summary>
        /// XAxis and YAxis are navigation properties to separate entity types, each paired with a
        /// non-nullable Guid key.
        /// </summary>
        public virtual XAxis XAxis { get; set; }
        public virtual Guid YAxisID { get; set; }
        public virtual YAxis YAxis { get; set; }

        /// <summary>
        /// The nullable curve types let a definition leave either axis's curve type unset; Graph
        /// carries the same two nullable fields.
        /// </summary>
        public virtual CurveType? XPlotCurveType { get; set; }

        public virtual CurveType? YPlotCurveType { get; set; }

        public virtual string MultipleFlag { get; set; }
        public virtual bool Required { get; set; }

        public virtual int InitialCurveColor { get; set; }

        public virtual short InitialCurveLineStyle { get; set; }

        public virtual short InitialCurveLineWeight { get; set; }

        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
        #endregion

        [NotMapped]
        public bool IsFormation
        {
            get
            {
                // FormationIDs and OffsetIDs share no entry, so at most one of IsFormation and
                // IsOffset is true for a definition.
                return FormationIDs.Contains(GraphDefinitionID);
            }
        }
        [NotMapped]
        public bool IsOffset
        {
            get
            {
                return OffsetIDs.Contains(GraphDefinitionID);
            }
        }

        /// <summary>
        /// Neither entry appears in any other list in this class, so a series-data ID never reports
        /// as formation, offset, dip, fault or dynamic.
        /// </summary>
        public static readonly Guid[] SeriesDataColumnIDs = 
                                    {
                                        Guid.Parse(@"c5957146-bba9-4c71-94d0-583bdd357ca4"), // dip Series Data
                                        Guid.Parse(@"2a071706-4cc4-4111-829e-ca7034d2325d")  // waypoints Series Data
                                    };
        /// <summary>
        /// Only the fault and series-fault entries are here; the "Dip Fault" ID belongs to DipIDs,
        /// so Graph.IsFaultGraph is false for it.
        /// </summary>
        public static readonly Guid[] FaultIDs =
                                    {
                                        Guid.Parse(@"da6af0d1-bf82-4be1-af30-252e4d780536"), // Fault 
                                        Guid.Parse(@"b3da4f3a-aac4-4980-a131-55f6ac0a7cf0")  // Series Fault                           
                                    };
        /// <summary>
        /// The plan IDs appear in no other list, and none of the flags on Graph tests against them.
        /// </summary>
        public static readonly Guid[] PlanIDs =
                                    {
                                        Guid.Parse(@"d468dcff-1224-409a-b32a-93e8d3746b5d"), // Plan
                                        Guid.Parse(@"3957dd14-b7e0-45d6-a63a-dc9195e91251")  // Plan Fault                                       
                                    };
        /// <summary>
        /// Both dip entries also appear in DynamicIDs, so a graph whose definition ID is
        /// ffe68708-88e7-4179-b1f5-5cb781842020 gets IsDipGraph and IsDynamicGraph both true.
        /// </summary>
        public static readonly Guid[] DipIDs =
                                    {
                                        Guid.Parse(@"ffe68708-88e7-4179-b1f5-5cb781842020"), // Dip
                                        Guid.Parse(@"b04ef7d8-5d09-467c-9d7d-74c636d30e8c")  // Dip Fault                                       
                                    };

        /// <summary>
        /// Five offset entries; IsOffset and Graph.IsOffsetGraph check membership here.
        /// </summary>
        public static readonly Guid[] OffsetIDs =
                                    {
                                        Guid.Parse(@"36f114f2-9f29-467d-a821-abc4e00c4bff"), // Absolute Number
                                        Guid.Parse(@"d94c5bc9-0fb4-4470-aa73-aec281978702"), // Measured Depth
                                        Guid.Parse(@"5a4cb79a-6c61-4637-9741-ce6900b923a0"), // Total Vertical Depth
                                        Guid.Parse(@"c0701692-d70b-48bc-a101-d35467f73579"), // Vertical Section
                                        Guid.Parse(@"6c57e27e-8c68-4a77-be5a-f5aa01685f88")  // Vertical Offset
                                    };

        /// <summary>
        /// The entries commented "Offset" and "Total Vertical depth" sit in this formation list,
        /// not in OffsetIDs, so their definitions report IsFormation rather than IsOffset.
        /// </summary>
        public static readonly Guid[] FormationIDs =
                                    {
                                        Guid.Parse(@"5c4baaaf-6d39-42c4-8901-6a626253da9f"), // Offset
                                        Guid.Parse(@"b9c80894-07fb-450e-ab22-7d5a12a8a883"), // Off Target North South
                                        Guid.Parse(@"b64baf97-66fc-44f4-85a6-d8dbb8d38193"), // Off Target East West
                                        Guid.Parse(@"e6daa643-6d3a-4a66-95e6-e8fa1d97e211"), // Offset Partial Series
                                        Guid.Parse(@"95f15239-bef8-4a2a-8506-8639e67af798")  // Total Vertical depth
                                    };
        /// <summary>
        /// Thirty IDs without per-entry labels. The list includes both DipIDs entries and the
        /// single UpTSPLogIDs and DownTSPLogIDs entries, so those IDs count as dynamic too.
        /// </summary>
        public static readonly Guid[] DynamicIDs =
                                    {
                                        Guid.Parse(@"9ab24cfa-c27c-43c6-b658-0c66017cf86a"),
                                        Guid.Parse(@"8dc3cd93-73f7-4a26-9613-17565de3fa39"),
                                        Guid.Parse(@"f59ef09e-bae2-4bee-9cb3-194b5c672f87"),
                                        Guid.Parse(@"bbe1be85-ac00-4380-9405-2f14e6899167"),
                                        Guid.Parse(@"e60f05d3-6165-45a8-b997-3a6f2fac6122"),
                                        Guid.Parse(@"b237bf8f-dbc0-4542-be5e-4f935f01d61e"),
                                        Guid.Parse(@"e41da755-22d3-4e4e-a7b6-54d35fa4e9aa"),
                                        Guid.Parse(@"ffe68708-88e7-4179-b1f5-5cb781842020"),
                                        Guid.Parse(@"e9e72d6b-2e99-4789-acb2-6e6353199672"),
                                        Guid.Parse(@"d844a2b5-1af7-44bf-8025-70f76800179b"),
                                        Guid.Parse(@"6a15cc0d-36a0-4a5e-8810-74243098d2b8"),
                                        Guid.Parse(@"b04ef7d8-5d09-467c-9d7d-74c636d30e8c"),
                                        Guid.Parse(@"1c3d065b-7e2c-4582-8b2a-76d56e7d4270"),
                                        Guid.Parse(@"fb46985b-59f1-4385-afe3-88d86ae61854"),
                                        Guid.Parse(@"5e48531f-bdfa-4ab5-9a41-953c5ee92434"),
                                        Guid.Parse(@"ee8910ed-49a8-478c-b778-98e38efacfd3"),
                                        Guid.Parse(@"ad87485f-12c1-41a2-947f-9b870c329abd"),
                                        Guid.Parse(@"a13d98cc-467c-41ac-bb0d-a1ab76a92c8d"),
                                        Guid.Parse(@"2709de81-e013-4561-8239-aaa7f6c0aee1"),
                                        Guid.Parse(@"3675a651-c2d2-44cf-9393-b74267ae6f0b"),
                                        Guid.Parse(@"07c4abb9-0486-4438-8ad9-be88db2a06aa"),
                                        Guid.Parse(@"ae61fca3-4aee-4cfd-a1f8-c2bcaacd2f39"),
                                        Guid.Parse(@"0d7869af-f89f-4101-916a-c5f1dc03afa6"),
                                        Guid.Parse(@"8f5cd6b8-6cc2-4864-8bee-c6d8542426fb"),
                                        Guid.Parse(@"2e95cf91-d1d3-4d36-b443-cb86c3eebe44"),
                                        Guid.Parse(@"4675a15e-13eb-42ef-8551-d09c7e35bd23"),
                                        Guid.Parse(@"86ae62e6-963b-4bdb-bdec-e91740f51b3e"),
                                        Guid.Parse(@"80292467-26be-4126-bdeb-f01243c3b72b"),
                                        Guid.Parse(@"67e9270c-43be-499a-b485-f4f5751ef1a9"),
                                        Guid.Parse(@"4a929a80-18bd-44ad-885e-f9de6ec646ec")
                                    };

        /// <summary>
        /// These one-element arrays are each a subset of DynamicIDs: the up entry is
        /// 8f5cd6b8-6cc2-4864-8bee-c6d8542426fb and the down entry is
        /// 0d7869af-f89f-4101-916a-c5f1dc03afa6. As arrays they support Contains like the other
        /// lists.
        /// </summary>
        public static readonly Guid[] UpTSPLogIDs =
                                    {
                                        Guid.Parse(@"8f5cd6b8-6cc2-4864-8bee-c6d8542426fb"),
                                    };
        public static readonly Guid[] DownTSPLogIDs =
                                    {
                                        Guid.Parse(@"0d7869af-f89f-4101-916a-c5f1dc03afa6"),
                                    };
        /// <summary>
        /// A single Guid, listed in none of the arrays above, so none of the Is flags covers it.
        /// </summary>
        public static readonly Guid TargetCenterLineID = Guid.Parse(@"92035cd3-c8aa-46b4-a667-7aa8eaca1325");

        /// <summary>
        /// Being const, this text is copied into every assembly compiled against it, so changing it
        /// requires rebuilding those assemblies.
        /// </summary>
        public const string TitleSeriesData = @"Series Data";
    }
}
