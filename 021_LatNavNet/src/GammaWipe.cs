/*
 * Clears a fixed set of calculated curves for one lateral through CurveService, using the lateral
 * ID and measured depth it is given, inside a single transaction. It then pumps pending UI
 * messages and returns true.
 */
using System;
using DRANEREL.Application.Well.Service;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using System.Windows.Forms;


namespace LatNavNet
{
    public static class GammaWipe
    {
        public static bool ClearCalculatedGamma(Guid lLatID, double dMD)
        {
            using (var lDRANERELContext = (DranerelContext)new DranerelRepository<Lateral>().CreateEntitySession())
            {
                using (var trans = lDRANERELContext.BeginTransaction())
                {
                    // All six curve types go in one call on the same open transaction, so they are
                    // committed together by the next line.
                    new CurveService().ClearCurveData(lLatID, dMD, trans, CurveType.WB_VS_Gamma, CurveType.WB_TVD_Gamma, CurveType.N_S, CurveType.E_W, CurveType.C_Inclination, CurveType.C_Azimuth);
                    lDRANERELContext.Commit();
                }
            }
            Application.DoEvents();
            return true;
        }
    }

}
