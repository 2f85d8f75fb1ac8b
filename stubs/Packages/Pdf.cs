// Stands in for the vendor's PDF library (Syncfusion.Pdf) and its data grid's PDF export events: an image read from a stream, a save's progress, a page header's event.
using System;
using System.IO;

namespace Syncfusion.Pdf
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(float progress) => Progress = progress;

        /// <summary>The share saved so far, from 0 to 1.</summary>
        public float Progress { get; }
    }
}

namespace Syncfusion.Pdf.Graphics
{
    public class PdfImage
    {
        public byte[] Data { get; private set; }

        public static PdfImage FromStream(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            return new PdfImage { Data = copy.ToArray() };
        }
    }
}

namespace Syncfusion.SfDataGrid.XForms.Exporting
{
    public class PdfHeaderFooterEventArgs : EventArgs
    {
    }
}
