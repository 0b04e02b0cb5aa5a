using System.Drawing;
using System.IO;

namespace LatNavNet.Properties
{
    // The program's resources, embedded from ../Resources. The logo images and the PDF page templates
    // are blank placeholders: the art and the report templates are not part of the repository.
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
        internal static byte[] ReportPageOneNew => Bytes("blank.pdf");
        internal static byte[] ReportPageTwoNew => Bytes("blank.pdf");
        internal static byte[] ReportChartNew => Bytes("blank.pdf");
        internal static byte[] OnePage => Bytes("blank.pdf");
        internal static byte[] ReportPageLastNew => Bytes("blank.pdf");
    }
}
