/*
 * For each formation top of the primary offset, builds a series of wellbore points: measured
 * depth, vertical section and the formation's projected TVD at that point. FillTVDData reads the
 * qualifying rows of the curve data table and fills one list of records per formation. It then
 * overwrites the measured depth of any record that sits exactly at a fault depth. MDv, VSv and
 * TVDv later return parallel arrays for one formation ID, read from the helpers that the last fill
 * assigned.
 */
using System;
using System.Globalization;
using LinqKit;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet.Custom.Classes
{
    public class FormTVD
    {
        private class FormPenRecord
        {
            public double WbMDFormTVD { get; set; }

            public double WbVSFormTVD { get; set; }
            public double FormationTVD { get; set; }
        }

        private class FormPenHelper
        {
            public Guid FormationID { get; set; }
            public IList<FormPenRecord> FormPens { get; set; }
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(FormTVD));
        /// <summary>
        /// Starts empty, so the lookups return null until FillTVDData has run.
        /// </summary>
        private IEnumerable<FormPenHelper> _formPenHelpers = new List<FormPenHelper>();

        public void FillTVDData(double md = 0)
        {
            try
            {
                // The depth is written into the filter text in invariant culture, so the decimal
                // separator stays a point whatever the machine's locale. The default of 0 keeps
                // rows with a MeasureDepth of 0 or more.
                var data = modMain.MemoryManager
                    .CurveDataTable.Select("WB_Variance_From_TSP_0 is not null AND MeasureDepth >= " +
                                           md.ToString(CultureInfo.InvariantCulture));
                Logger.DebugFormat("Setting form pen helpers with {0} tops.", modMain.MemoryManager.OffsetsManager.Primary.FormationTops.Count);
                var formpenOrg = modMain.MemoryManager.OffsetsManager.Primary.FormationTops;
                // ToArray materialises the helpers once. With a deferred Select, each enumeration
                // would create fresh helpers, and the FormPens lists filled below would be lost.
                // If anything above throws, the previous helpers stay in place.
                _formPenHelpers = formpenOrg.Select(fp => new FormPenHelper
                    {
                        FormationID = fp.FormationID
                    }).ToArray();
                Logger.DebugFormat("Set form pen helpers with {0} tops.", _formPenHelpers.Count());
                foreach (FormPenHelper form in _formPenHelpers)
                {
                    form.FormPens = new List<FormPenRecord>();
                    // With duplicate formation IDs, First picks the distance of the earliest top
                    // for every helper sharing that ID. A missing distance counts as 0.
                    var formDistance = formpenOrg
                        .First(fp => fp.FormationID == form.FormationID)
                        .DistanceFromStratigraphicDatum ?? 0;
                    foreach (var r in data)
                    {
                        try
                        {
                            // Rows lacking gamma ray or variance are skipped, and a missing TVD,
                            // MD or VS falls back to 0. A row that fails to convert is logged and
                            // skipped without stopping the rest.
                            if (Convert.IsDBNull(r[MemoryManager.TableColumns.WB_Gamma_Ray]) ||
                                Convert.IsDBNull(r[MemoryManager.TableColumns.WB_Variance_From_TSP_0]))
                                continue;
                            double variance = (double)r[MemoryManager.TableColumns.WB_Variance_From_TSP_0];
                            double wbTVD = 0;
                            if (!Convert.IsDBNull(r[MemoryManager.TableColumns.WB_TVD_Gamma]))
                                wbTVD = (double)r[MemoryManager.TableColumns.WB_TVD_Gamma];
                            double wbMd = 0;
                            if (!Convert.IsDBNull(r[MemoryManager.TableColumns.MeasureDepth]))
                                wbMd = (double)r[MemoryManager.TableColumns.MeasureDepth];
                            double wbVS = 0;
                            if (!Convert.IsDBNull(r[MemoryManager.TableColumns.WB_VS_Gamma]))
                                wbVS = (double)r[MemoryManager.TableColumns.WB_VS_Gamma];
                            // Example: a wbTVD of 8000, a variance of 5 and a distance of 20 give
                            // a formation TVD of 8015.
                            form.FormPens.Add(new FormPenRecord
                            {
                                FormationTVD = wbTVD - variance + formDistance,
                                WbMDFormTVD = wbMd,
                                WbVSFormTVD = wbVS
                            });
                        }
                        catch (Exception e2)
                        {
                            Logger.Error(e2);
                        }
                    }
                }

                _formPenHelpers.ForEach(fp =>
                {
                    Logger.DebugFormat("Form pen helper {0} has {1} pens.", fp.FormationID, fp.FormPens.Count);
                });
                // Lets the UI process pending messages before the fault pass.
                Application.DoEvents();
                FormTVDBreak();
            }
            catch (Exception error)
            {
                Logger.Error(error);
            }
        }

        private void FormTVDBreak()
        {
            double? nullvalue;
            // Matches by exact double equality of measured depth, across every formation. Only the
            // MD is replaced, while TVD and VS stay; it falls back to -999.25 when the lateral has
            // no null value.
            foreach (FormPenRecord pen in modMain.MemoryManager.Faults
                .SelectMany(f => _formPenHelpers.SelectMany(form =>
                    form.FormPens.Where(formpen => formpen.WbMDFormTVD == f.MeasureDepth))))
            {
                nullvalue = modMain.MemoryManager.Lateral.NullValue;
                pen.WbMDFormTVD = nullvalue ?? -999.25;
            }
        }

        public double[] MDv(Guid lFormID)
        {
            Logger.DebugFormat("MDv called with form id {0}.", lFormID);
            Logger.DebugFormat("_formPenHelps has {0} records.", _formPenHelpers.Count());
            Logger.DebugFormat("_formPenHelps has {0} records with form id {1}.", 
                _formPenHelpers.Count(f => f.FormationID == lFormID), lFormID);
            // With duplicate IDs the first helper wins; null is returned when none matches.
            FormPenHelper form = _formPenHelpers.FirstOrDefault(f => f.FormationID == lFormID);
            if (form != null && form.FormationID == lFormID)
            {
                return DeliverMD(form);
            }
            return null;
        }

        public double[] VSv(Guid lFormID)
        {
            FormPenHelper form = _formPenHelpers.FirstOrDefault(f => f.FormationID == lFormID);
            if (form != null && form.FormationID == lFormID)
            {
                return DeliverVS(form);
            }
            return null;
        }

        public double[] TVDv(Guid lFormID)
        {
            Logger.DebugFormat("TVDv called with form id {0}.", lFormID);
            Logger.DebugFormat("_formPenHelps has {0} records.", _formPenHelpers.Count());
            Logger.DebugFormat("_formPenHelps has {0} records with form id {1}.", 
                _formPenHelpers.Count(f => f.FormationID == lFormID), lFormID);
            FormPenHelper form = _formPenHelpers.FirstOrDefault(f => f.FormationID == lFormID);
            if (form != null && form.FormationID == lFormID)
            {
                return DeliverTVD(form);
            }
            return null;
        }

        /// <summary>
        /// The three Deliver methods read the same record list in the same order, so index i of
        /// each array describes one point.
        /// </summary>
        private double[] DeliverMD(FormPenHelper f)
        {
            return f.FormPens.Select(t => t.WbMDFormTVD).ToArray();
        }

        private double[] DeliverVS(FormPenHelper f)
        {
            return f.FormPens.Select(t => t.WbVSFormTVD).ToArray();
        }

        private double[] DeliverTVD(FormPenHelper f)
        {
            return f.FormPens.Select(t => t.FormationTVD).ToArray();
        }
    }
}
