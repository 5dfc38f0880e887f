/*
 * Draws a titled PDF of labelled header lines and a table, starts a new page when the next row
 * would not fit, and returns the PDF's bytes. The local functions share the current page's
 * graphics and a vertical cursor. NewPage replaces both, and Row checks for room, splits the width
 * evenly among its cells, clips each cell with Fit and moves the cursor down.
 */
using System.Globalization;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace CrmWebApi.Infrastructure.Services.Sales;

/// <summary>
/// A document as a plain PDF (PDFsharp): its title, its header fields as "label: value" lines, then its lines as
/// a table, on as many A4 pages as they need. Text is drawn as given, left to right, in DejaVu Sans.
/// </summary>
public static class PdfSheet
{
    private const double Margin = 40, LineHeight = 16;

    /// <summary>
    /// The ??= installs the resolver only if none is set process-wide. Running it in the static
    /// constructor puts it in place before the first Render asks for a font.
    /// </summary>
    static PdfSheet() => GlobalFontSettings.FontResolver ??= new DejaVuFontResolver();

    public static byte[] Render(string title, IEnumerable<(string Label, object? Value)> fields, string[] columns, IEnumerable<object?[]> rows)
    {
        var document = new PdfDocument();
        document.Info.Title = title;
        var font = new XFont("DejaVu Sans", 9);
        var bold = new XFont("DejaVu Sans", 9, XFontStyleEx.Bold);
        XGraphics graphics = null!;
        double y = 0, width = 0;
        void NewPage()
        {
            graphics?.Dispose();
            var page = document.AddPage();
            graphics = XGraphics.FromPdfPage(page);
            width = page.Width.Point - 2 * Margin;
            y = Margin;
        }
        void Row(IReadOnlyList<object?> cells, XFont rowFont)
        {
            // Breaks to a new page before drawing when less than one line remains above the bottom
            // margin. On an A4 page about 842 points tall, a row whose top is past 842 - 40 - 16 =
            // 786 goes to a new page.
            if (y > graphics.PageSize.Height - Margin - LineHeight)
                NewPage();
            var cellWidth = width / cells.Count;
            for (var i = 0; i < cells.Count; i++)
                graphics.DrawString(Fit(graphics, Text(cells[i]), rowFont, cellWidth - 4), rowFont, XBrushes.Black, Margin + i * cellWidth, y, XStringFormats.TopLeft);
            y += LineHeight;
        }

        NewPage();
        graphics.DrawString(title, new XFont("DejaVu Sans", 14, XFontStyleEx.Bold), XBrushes.Black, Margin, y, XStringFormats.TopLeft);
        y += 2 * LineHeight;
        foreach (var (label, value) in fields)
            Row([$"{label}: {Text(value)}"], font);
        y += LineHeight;
        Row(columns, bold);
        graphics.DrawLine(XPens.Black, Margin, y - 2, Margin + width, y - 2);
        foreach (var row in rows)
            Row(row, font);
        graphics.Dispose();

        using var stream = new MemoryStream();
        // Passing false keeps the stream open, so ToArray can still read it after saving.
        document.Save(stream, false);
        return stream.ToArray();
    }

    /// <summary>
    /// Values of these three types get thousands separators and up to three decimals, e.g.
    /// 1234567.8912 gives 1,234,567.891. Any other type, int included, uses ToString.
    /// </summary>
    private static string Text(object? value) => value switch
    {
        null => "",
        double or decimal or long => string.Format(CultureInfo.InvariantCulture, "{0:#,0.###}", value),
        _ => value.ToString() ?? "",
    };

    private static string Fit(XGraphics graphics, string text, XFont font, double width)
    {
        // Drops the last character until the text fits, but never goes below one character.
        while (text.Length > 1 && graphics.MeasureString(text, font).Width > width)
            text = text[..^1];
        return text;
    }

    /// <summary>Every typeface from the machine's DejaVu Sans files (bold from DejaVuSans-Bold).</summary>
    private class DejaVuFontResolver : IFontResolver
    {
        private static readonly string Folder = Path.GetDirectoryName(
            Directory.EnumerateFiles("/usr/share/fonts", "DejaVuSans.ttf", SearchOption.AllDirectories).First())!;

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            => new(isBold ? "DejaVuSans-Bold" : "DejaVuSans");

        public byte[] GetFont(string faceName) => File.ReadAllBytes(Path.Combine(Folder, faceName + ".ttf"));
    }
}
