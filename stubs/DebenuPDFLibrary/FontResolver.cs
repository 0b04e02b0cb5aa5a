// Stand-in for the Debenu Quick PDF Library DLL: the one font the stand-in writes and measures
// text in. PDFsharp's core build finds no fonts by itself, so every face is DejaVu Sans from
// Debian's fonts-dejavu-core.

using System.IO;
using PdfSharp.Fonts;

namespace DebenuPDFLibrary
{
	internal class FontResolver : IFontResolver
	{
		public const string Family = "DejaVu Sans";

		public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) => new FontResolverInfo(Family, isBold, isItalic);

		public byte[] GetFont(string faceName) => File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
	}
}
