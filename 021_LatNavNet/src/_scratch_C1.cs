// TEMPORARY placeholders of group C1: the helper of group C1 replaces them with the real types and deletes this file.
namespace LatNavNet {
 public class frmReportScale : System.Windows.Forms.Form { public frmReportScale(params object[] a){} }
 public class frmReportCurveAppearance : System.Windows.Forms.Form { public frmReportCurveAppearance(params object[] a){} }
 public class frmReportEdit : System.Windows.Forms.Form { public frmReportEdit(params object[] a){} }
 public class frmReportFreeText : System.Windows.Forms.Form { public frmReportFreeText(params object[] a){} }
 public class frmReportDeleteLabel : System.Windows.Forms.Form { public frmReportDeleteLabel(params object[] a){} }
 public class frmChartExport : System.Windows.Forms.Form { public frmChartExport(params object[] a){} }
 public class FormReportTemplateSelect : System.Windows.Forms.Form { public FormReportTemplateSelect(params object[] a){} }
 public class FormReportTemplateExport : System.Windows.Forms.Form { public FormReportTemplateExport(params object[] a){} }
 public class frmReportCreatePDFPreview : System.Windows.Forms.Form { public frmReportCreatePDFPreview(params object[] a){} }
}
namespace LatNavNet.ReportCreateWizard { public class XAxisStep { public XAxisStep(params object[] a){} } public class FinishStep { public FinishStep(params object[] a){} } }
