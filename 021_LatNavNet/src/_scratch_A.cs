// TEMPORARY placeholders of group A: the helper of group A replaces them with the real types and deletes this file.
namespace LatNavNet {
 public class frmSplash : System.Windows.Forms.Form { public frmSplash(params object[] a){} }
 public class frmLogin : System.Windows.Forms.Form { public frmLogin(params object[] a){} }
 public class frmResetPassword : System.Windows.Forms.Form { public frmResetPassword(params object[] a){} }
 public class frmCheckoutLicense : System.Windows.Forms.Form { public frmCheckoutLicense(params object[] a){} }
 public class frmAbout : System.Windows.Forms.Form { public frmAbout(params object[] a){} }
 public class frmOptions : System.Windows.Forms.Form { public frmOptions(params object[] a){} }
 public class frmProcessCommands : System.Windows.Forms.Form { public frmProcessCommands(params object[] a){} }
 public class BaseTransparentForm : System.Windows.Forms.Form { public BaseTransparentForm(params object[] a){} }
}
namespace LatNavNet { public class LicenseHelper { } }
