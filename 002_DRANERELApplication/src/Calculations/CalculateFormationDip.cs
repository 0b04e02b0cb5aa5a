/*
 * Recomputes a dipping-plane curve over a depth range and derives fault-adjusted, variance and
 * up/down log curves from it, writing every result back through IFormationDipData. CalcDipCurves
 * runs three passes in a fixed order. CalcDip writes Dip, Previous_Dip and WB_Dip_TSP.
 * CalculateDeltaData reads WB_Dip_TSP to write WB_Dip_Fault_TSP and WB_Variance_From_TSP_0.
 * CalcUpDownLog reads WB_Dip_Fault_TSP to fill Up_Log and Down_Log, so reordering the passes would
 * make each one read values left over from an earlier run. Each pass filters points by Depth and
 * sorts them ascending, so the order GetAll returns does not matter.
 */
using DRANEREL.Infrastructure.Double;
using System;
using System.Collections.Generic;
using System.Linq;
using DRANEREL.Infrastructure.Entity;
using log4net;
using DRANEREL.Well.Entity;

namespace DRANEREL.Application.Calculations
{
    public class CalculateFormationDip
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(CalculateFormationDip));
        private static readonly DoubleUtility DoubleUtility = new DoubleUtility();

        /// <summary>
        /// Points above beginDepth are never written. Points below endDepth only get the WB_Dip_TSP
        /// shift from CalcDip, not the fault, variance or log passes.
        /// </summary>
        public void CalcDipCurves(double beginDepth, double endDepth, double dip, bool useCurlyCalc, IFormationDipData curveData)
        {
            CalcDip(beginDepth, endDepth, dip, useCurlyCalc, curveData);
            CalculateDeltaData(beginDepth, endDepth, curveData);
            CalcUpDownLog(beginDepth, endDepth, curveData);
        }

        private void CalcDip(double beginDepth, double endDepth, double dip, bool useCurlyCalc, IFormationDipData curveData)
        {
            double last_disp_at_last_from_md_range = 0;
            bool bDeltaPlay = false;
            // vs_before and vs_before_adjusted hold the E_W and N_S of source[0]. vs_delta and
            // vs_delta_adjusted hold the reference position that horizontal distances are measured
            // from.
            double dDistance = 0,
                dAzu = 0,
                vs_before_adjusted = 0,
                vs_delta = 0,
                vs_delta_adjusted = 0,
                vs_before = 0,
                dVS = 0,
                dVS_start;

            double dRadians = Calc.DegreesToRadians(dip);
            // The range is widened by one Step above beginDepth so that source[0] is normally the
            // point just before the range and source[1] the first point inside it.
            var source = curveData.GetAll().Where(cd => cd.Depth >= beginDepth - curveData.Step).OrderBy(cd => cd.Depth).ToList();
            
            // Both source[0] and source[1] are read below, so fewer than two points leaves every
            // curve untouched.
            if (source.Count() < 2)
            {
                return;
            }
            if (useCurlyCalc)
            {
                vs_before = source[0].GetValue(CurveType.E_W) ?? 0;
                vs_before_adjusted = source[0].GetValue(CurveType.N_S) ?? 0;
            }

            // get initial values
            var r_before = source[1].GetValue(CurveType.WB_TVD_Gamma) ?? 0;
            var r_before_adjusted = source[1].GetValue(CurveType.WB_VS_Gamma) ?? 0;

            // Records the sign of WB_VS_Gamma at the first point; the loop watches for it turning
            // negative.
            bool vsNegative = r_before_adjusted < 0;

            if (useCurlyCalc)
            {
                vs_delta = source[1].GetValue(CurveType.E_W) ?? 0;
                vs_delta_adjusted = source[1].GetValue(CurveType.N_S) ?? 0;
                dDistance = Math.Sqrt(Math.Pow(vs_delta - vs_before, 2.0) + Math.Pow(vs_delta_adjusted - vs_before_adjusted, 2.0));
                // Turns the E_W and N_S differences into an azimuth by quadrant, for example dE =
                // 3 and dN = -4 give atan(3/4) = 36.87, then 90 + 36.87 = 126.87. A zero N_S
                // difference divides by zero, giving 90 degrees from infinity, or NaN when both
                // differences are zero.
                dAzu = Calc.RadiansToDegrees(Math.Atan(Math.Abs(vs_delta - vs_before) / Math.Abs(vs_delta_adjusted - vs_before_adjusted)));
                if (((vs_delta - vs_before) <= 0.0) && ((vs_delta_adjusted - vs_before_adjusted) <= 0.0))
                {
                    dAzu = 180.0 + dAzu;
                }
                else if (((vs_delta - vs_before) >= 0.0) && ((vs_delta_adjusted - vs_before_adjusted) <= 0.0))
                {
                    dAzu = 90.0 + dAzu;
                }
                else if (((vs_delta - vs_before) <= 0.0) && ((vs_delta_adjusted - vs_before_adjusted) >= 0.0))
                {
                    dAzu = 360.0 - dAzu;
                }
                // The sign of WB_VS_Gamma sets the sign of the dip offset: negative subtracts
                // tan(dip) times distance, otherwise it is added. For example, r_before 50, dip 2
                // degrees and distance 100 give 50 + 0.03492 * 100 = 53.492.
                if (r_before_adjusted < 0.0)
                {
                    if (dAzu > 270.0 || dAzu <= 90.0)
                    {
                        // this is kind of confusing but we are mimicing the original code.. 
                        dVS = r_before + Math.Tan(dRadians) * dDistance * -1.0;
                    }
                    else
                    {
                        dVS = r_before + Math.Tan(dRadians) * dDistance * -1.0;
                    }
                }
                else if (dAzu > 90.0 && dAzu <= 270.0)
                {
                    dVS = r_before + Math.Tan(dRadians) * dDistance * 1.0;
                }
                else
                {
                    dVS = r_before + Math.Tan(dRadians) * dDistance * 1.0;
                }
            }
            if (!useCurlyCalc)
            {
                // Without the curly calculation, WB_VS_Gamma itself is the horizontal run. For
                // example, r_before 100, run 200 and dip 1 degree give 100 + 0.017455 * 200 =
                // 103.491.
                dVS = r_before + Math.Tan(dRadians) * r_before_adjusted;
            }

            // When source[1] already holds a nonzero WB_Dip_TSP, last_jump is the gap between it
            // and the fresh value. Subtracting it from every new point makes the first point
            // reproduce its stored value, rounded to four places, and shifts the rest with it. A
            // stored value of zero means no anchoring.
            var lastR = source[1].GetValue(CurveType.WB_Dip_TSP) ?? 0;

            // mimicing orginal code...
            double last_jump = DoubleUtility.IsZero(lastR) ? 0 : dVS - lastR;

            // Zero marks "no previous point", so the first point, and any point after a rounded
            // result of exactly zero, skips the cosine blend.
            dVS_start = 0.0;
            // Covers source[1] through endDepth; source[0] only serves as the starting position.
            foreach (var cd in source.Skip(1).Where(cd => cd.Depth <= endDepth))
            {
                r_before = cd.GetValue(CurveType.WB_TVD_Gamma) ?? 0;
                r_before_adjusted = cd.GetValue(CurveType.WB_VS_Gamma) ?? 0;
                if (useCurlyCalc)
                {
                    var vs_current = cd.GetValue(CurveType.E_W) ?? 0;
                    var vs_current_adjusted = cd.GetValue(CurveType.N_S) ?? 0;
                    // Fires only on the first change from non-negative to negative WB_VS_Gamma.
                    // Once vsNegative is true it never resets, so bDeltaPlay is raised at most
                    // once per run.
                    if (vsNegative != (r_before_adjusted < 0.0) && !vsNegative)
                    {
                        vsNegative = (r_before_adjusted < 0.0);
                        Logger.Debug($"VS changed {r_before_adjusted:0.000}");
                        bDeltaPlay = true;
                    }
                    // The reference position is updated only here, and only when the current E_W
                    // equals it. The reference then moves back to source[0], so distances are
                    // measured from a fixed point, not from the previous sample.
                    if (DoubleUtility.AreEqual(vs_current, vs_delta))
                    {
                        vs_delta = vs_before;
                        vs_delta_adjusted = vs_before_adjusted;
                    }
                    dDistance = Math.Sqrt(Math.Pow(vs_current - vs_delta, 2.0) + Math.Pow(vs_current_adjusted - vs_delta_adjusted, 2.0));
                    dAzu = Calc.RadiansToDegrees(Math.Atan((Math.Abs(vs_current - vs_delta)) / (Math.Abs(vs_current_adjusted - vs_delta_adjusted))));
                    if ((vs_current - vs_delta) <= 0.0 && (vs_current_adjusted - vs_delta_adjusted) <= 0.0)
                    {
                        dAzu = 180.0 + dAzu;
                    }
                    else if (((vs_current - vs_delta) >= 0.0) && ((vs_current_adjusted - vs_delta_adjusted) <= 0.0))
                    {
                        dAzu = 90.0 + dAzu;
                    }
                    else if ((DoubleUtility.AreEqual(vs_current, vs_delta) ? -1 : 0) <= 0 && ((vs_current_adjusted - vs_delta_adjusted) >= 0.0))
                    {
                        dAzu = 360.0 - dAzu;
                    }
                }

                // The old Dip is kept in Previous_Dip before every processed point is stamped with
                // the new dip.
                double? previous_dip = cd.GetValue(CurveType.Dip);
                cd.SetValue(CurveType.Previous_Dip, previous_dip);

                cd.SetValue(CurveType.Dip, dip);
                if (useCurlyCalc)
                {
                    // The multiplier is -1 for negative WB_VS_Gamma and +1 otherwise. The point
                    // where bDeltaPlay was just raised gets the opposite sign once, and the flag
                    // is cleared in the same iteration.
                    int disp_before_mult;
                    if (r_before_adjusted < 0)
                    {
                        if (dAzu > 270.0 || dAzu <= 90.0)
                        {
                            if (bDeltaPlay)
                            {
                                bDeltaPlay = false;
                                disp_before_mult = 1;
                            }
                            else
                            {
                                disp_before_mult = -1;
                            }
                        }
                        else
                        {
                            if (bDeltaPlay)
                            {
                                bDeltaPlay = false;
                                disp_before_mult = 1;
                            }
                            else
                            {
                                disp_before_mult = -1;
                            }
                        }
                    }
                    else
                    {
                        if (dAzu > 90.0 && dAzu <= 270.0)
                        {
                            if (bDeltaPlay)
                            {
                                bDeltaPlay = false;
                                disp_before_mult = -1;
                            }
                            else
                            {
                                disp_before_mult = 1;
                            }
                        }
                        else
                        {
                            if (bDeltaPlay)
                            {
                                bDeltaPlay = false;
                                disp_before_mult = -1;
                            }
                            else
                            {
                                disp_before_mult = 1;
                            }
                        }
                    }
                    dVS = r_before + Math.Tan(dRadians) * dDistance * disp_before_mult;
                }

                if (!useCurlyCalc)
                {
                    dVS = r_before + Math.Tan(dRadians) * r_before_adjusted;
                }
                // Applies the anchoring offset computed before the loop.
                dVS = dVS - last_jump;

                if (!DoubleUtility.IsZero(dVS_start))
                {
                    // Scales the step from the previous point by cos(dip). For example, a previous
                    // value of 100, a raw value of 101 and a dip of 10 degrees give 100 + 1 *
                    // 0.9848 = 100.9848.
                    dVS = dVS_start + ((dVS - dVS_start) * Math.Cos(dRadians));
                }
                double cs_dip = Math.Round(dVS, 4);
                cd.SetValue(CurveType.WB_Dip_TSP, cs_dip);
                // The rounded value becomes the base for the next point's blend.
                dVS_start = cs_dip;
            }

            // get the ones after
            List<ICurveDatum> after_enddepth = source.Where(cd => cd.Depth > endDepth).ToList();
            // With nothing below endDepth there is nothing to shift. The early return only skips
            // the assignments below, since the loop would do nothing anyway.
            if (!after_enddepth.Any() && dVS_start > 0.0)
            {
                return;
            }
            last_disp_at_last_from_md_range = dVS_start;
            // After the loop has run, dVS_start is dVS rounded to four places, so this difference
            // is just that rounding remainder. If the loop never ran, dVS_start is zero and the
            // whole initial dVS becomes the shift.
            last_jump = dVS - last_disp_at_last_from_md_range;
            foreach (var cd in after_enddepth)
            {
                // A missing stored value counts as zero, so such a point ends up holding just the
                // shift.
                var l = cd.GetValue(CurveType.WB_Dip_TSP) ?? 0;
                var a = Math.Round(l + last_jump, 4);
                cd.SetValue(CurveType.WB_Dip_TSP, a);
            }
        }

        private void CalculateDeltaData(double beginDepth, double endDepth, IFormationDipData data)
        {
            Double variance = data.GetVariance();
            List<Fault> faults = data.GetFaults().ToList();

            // Each point's adjustment is the sum of Delta over faults at or above its depth. For
            // example, faults at 5000 (+10) and 6000 (-3) give 7 at depth 6500 and 10 at 5500.
            foreach (var cd in data.GetAll().Where(cd => cd.Depth >= beginDepth && cd.Depth <= endDepth).OrderBy(cd => cd.Depth))
            {
                double adjustment = faults.Where(f => f.MeasureDepth <= cd.Depth).Sum(f => f.Delta);
                // GetTsp0 is called once per point; the repository implementation caches it after
                // the first lookup.
                SetDipAndVarianceForFault(cd, data.GetTsp0(), adjustment, variance);
            }
        }

        private void SetDipAndVarianceForFault(ICurveDatum cd, double tsp0, double deltaFault, double variance)
        {
            double? value = cd.GetValue(CurveType.WB_Dip_TSP);
            // A point without WB_Dip_TSP gets both derived curves cleared, not left at older
            // values.
            if (!value.HasValue)
            {
                cd.SetValue(CurveType.WB_Dip_Fault_TSP, null);
                cd.SetValue(CurveType.WB_Variance_From_TSP_0, null);
                return;
            }
            double delta = value.Value - deltaFault;
            cd.SetValue(CurveType.WB_Dip_Fault_TSP, delta);
            // For example, a WB_Dip_TSP of 120 and a fault sum of 7 give 113; with tsp0 100 and
            // variance 2 the variance curve is 11.
            cd.SetValue(CurveType.WB_Variance_From_TSP_0, Math.Round(delta - tsp0 - variance, 4));
        }

        private enum UpDown
        {
            Up,
            Down
        }

        private void CalcUpDownLog(double beginDepth, double endDepth, IFormationDipData data)
        {
            // An empty range starts from 0 and marks nothing.
            var source = data.GetAll().Where(cd => cd.Depth >= beginDepth && cd.Depth <= endDepth).OrderBy(cd => cd.Depth).ToList();

            var first = source.FirstOrDefault()?.GetValue(CurveType.WB_Dip_Fault_TSP) ?? 0;
            var last = first;
            // Direction starts as Down and only changes on a strict rise or fall. Equal values
            // keep the previous direction, so 10, 10, 9, 11 are marked Down, Down, Up, Down.
            var direction = UpDown.Down;

            foreach (var cd in source)
            {
                var delta = cd.GetValue(CurveType.WB_Dip_Fault_TSP);
                // Points without WB_Dip_Fault_TSP keep their existing Up_Log and Down_Log and do
                // not move the comparison base.
                if (delta == null)
                {
                    continue;
                }
                if (delta < last)
                {
                    direction = UpDown.Up;
                }
                else if (delta > last)
                {
                    direction = UpDown.Down;
                }
                // The gamma value goes into the log for the current direction, and the other log
                // is cleared, so each point carries at most one of the two.
                var fromField = direction == UpDown.Down ? CurveType.Down_Log : CurveType.Up_Log;
                var toField = direction == UpDown.Down ? CurveType.Up_Log : CurveType.Down_Log;
                cd.SetValue(fromField, cd.GetValue(CurveType.WB_Adj_Gamma_Ray));
                cd.SetValue(toField, null);
                last = (delta != null) ? (double)delta : default;
            }
        }
    }
}
