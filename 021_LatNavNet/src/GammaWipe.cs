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
                    new CurveService().ClearCurveData(lLatID, dMD, trans, CurveType.Gamma_CAL, CurveType.Gamma_Cal_Static, CurveType.GammaCal, CurveType.GammaCal_Static, CurveType.GammaFormation, CurveType.GammaFormation_Static, CurveType.GammaSensor_Static, CurveType.Shift, CurveType.Shift_Static, CurveType.GammaStretch_Static, CurveType.GammaStretch);
                    lDRANERELContext.Commit();
                }
            }
            Application.DoEvents();
            return true;
        }
    }

}
