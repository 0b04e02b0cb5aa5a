// TEMPORARY placeholders of group C2: the helper of group C2 replaces them with the real types and deletes this file.
namespace LatNavNet {
 public class frmReportLabel : System.Windows.Forms.Form { public frmReportLabel(params object[] a){} }
 public class frmReportCLPlot : System.Windows.Forms.Form { public frmReportCLPlot(params object[] a){} }
 public class frmColorSegment : System.Windows.Forms.Form { public frmColorSegment(params object[] a){} }
 public class frmAddFormationLabels : System.Windows.Forms.Form { public frmAddFormationLabels(params object[] a){} }
 public class frmFormationAddEstimated : System.Windows.Forms.Form { public frmFormationAddEstimated(params object[] a){} }
 public class frmFormationEditEst : System.Windows.Forms.Form { public frmFormationEditEst(params object[] a){} }
}
namespace LatNavNet { public class OrientedTextLabel { public OrientedTextLabel(params object[] a){} } public class DipHelper { } }
