/*
 * Builds a one-page PDF by hand whose only text is the page's Uri. Five objects (catalog, page
 * tree, page, content stream, font) are appended in order, and each start offset is recorded. A
 * cross-reference table and a trailer pointing to the catalog follow. RegisterLocalResource
 * ignores the name and the scheme and only hands the callback to RegisterAction.
 */
using System;
using System.Text;
using System.Threading.Tasks;

namespace GarmeNix
{
    public partial class HybridWebView
    {
        /// <summary>
        /// Opens the page's channel to the app: what the page posts under the name reaches the callback.
        /// </summary>
        public void RegisterLocalResource(string name, string scheme, Action<string> callback) => RegisterAction(callback);

        /// <summary>
        /// The chart as a one-page PDF document naming the page it shows.
        /// </summary>
        public Task<byte[]> CaptureAsStreamPdfByte()
        {
            // Backslashes are escaped before parentheses so that the added escapes are not
            // doubled; a null Uri gives an empty string.
            var text = "BT /F1 12 Tf 40 800 Td (" + (Uri ?? "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj ET";
            // Object i is numbered i + 1, so the "2 0 R" to "5 0 R" references rely on this order.
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new int[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                // Where this object starts, kept for its cross-reference entry.
                offsets[i] = pdf.Length;
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            // There are objects.Length + 1 = 6 entries: entry 0 heads the free list, then one for
            // each object.
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            // A 10-digit zero-padded offset, e.g. 9 gives "0000000009".
            foreach (var offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            // startxref holds the table's offset, and Root names object 1, the catalog.
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF");
            return Task.FromResult(Encoding.ASCII.GetBytes(pdf.ToString()));
        }
    }
}
