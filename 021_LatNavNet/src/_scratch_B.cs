// TEMPORARY placeholders of group B: the helper of group B replaces them with the real types and deletes this file.
namespace LatNavNet {
 public class frmOffsetCheckout : System.Windows.Forms.Form { public frmOffsetCheckout(params object[] a){} }
 public class frmLateralRelog : System.Windows.Forms.Form { public frmLateralRelog(params object[] a){} }
 public class frmSeriesData : System.Windows.Forms.Form { public frmSeriesData(params object[] a){} }
 public class frmPlanData : System.Windows.Forms.Form { public frmPlanData(params object[] a){} }
 public class frmAddWaypoints : System.Windows.Forms.Form { public frmAddWaypoints(params object[] a){} }
 public class frmOffsetReadingsView : System.Windows.Forms.Form { public frmOffsetReadingsView(params object[] a){} }
 public class frmTextBoxSurvey : System.Windows.Forms.Form { public frmTextBoxSurvey(params object[] a){} }
 public class frmSwitchCorrelation : System.Windows.Forms.Form { public frmSwitchCorrelation(params object[] a){} }
 public class frmUserCurves : System.Windows.Forms.Form { public frmUserCurves(params object[] a){} }
 public class frmCalculatedCurves : System.Windows.Forms.Form { public frmCalculatedCurves(params object[] a){} }
 public class frmLatNote : System.Windows.Forms.Form { public frmLatNote(params object[] a){} }
}
namespace LatNavNet { public class GetDoubleException : System.Exception { public GetDoubleException(params object[] a){} } public class DataSetHelper { } public class OffsetItem { } }
