using System.Drawing;
using System.IO;

namespace LatNavNet.Properties
{
    // The program's resources, embedded from ../Resources. The logo images and the PDF page templates
    // are blank placeholders: the art and the report templates are not part of the repository. The
    // page templates carry only the form fields that PdfStamper fills and ExportChartToPDF draws into.
    internal static class Resources
    {
        private static Stream Open(string name) => typeof(Resources).Assembly.GetManifestResourceStream("LatNavNet.Resources." + name);

        private static byte[] Bytes(string name)
        {
            using (var stream = Open(name))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        internal static Bitmap bg_star_logo_new => new Bitmap(Open("blank.png"));
        internal static Bitmap hsilogom1 => new Bitmap(Open("blank.png"));
        internal static byte[] default_email_template => Bytes("default_email_template.json");
        internal static byte[] default_report_template => Bytes("default_report_template.json");
        internal static byte[] ReportPageOneNew => Bytes("report_page_one.pdf");
        internal static byte[] ReportPageTwoNew => Bytes("report_page_two.pdf");
        internal static byte[] ReportChartNew => Bytes("report_chart.pdf");
        internal static byte[] OnePage => Bytes("report_chart.pdf");
        internal static byte[] ReportPageLastNew => Bytes("blank.pdf");
    }
}
