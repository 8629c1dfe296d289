// Stand-in for the PdfFileWriter library, which is not served here. It hands every drawing call
// on to PDFsharp; only the members that TorbeVia calls are present. Coordinates are in the
// document's unit, with the origin at the bottom left of the page as in PDF.
using System;
using System.Collections.Generic;
using PdfSharp.Drawing;

namespace PdfFileWriter
{
    /// <summary>How the next path is painted.</summary>
    public enum PaintOp
    {
        NoOperator,
        Stroke,
        CloseStroke,
        Fill,
        CloseFillStroke
    }

    /// <summary>A PDF file of one or more pages of the same size.</summary>
    public class PdfDocument
    {
        internal readonly PdfSharp.Pdf.PdfDocument doc = new PdfSharp.Pdf.PdfDocument();
        internal readonly double width, height, scale;
        internal readonly List<XGraphics> contents = new List<XGraphics>();

        /// <summary>Page size in the document's unit; scale is the size of that unit in points.</summary>
        public PdfDocument(double width, double height, double scale)
        {
            DejaVuFontResolver.Register();
            this.width = width;
            this.height = height;
            this.scale = scale;
        }

        /// <summary>Closes the contents of every page and writes the file.</summary>
        public void CreateFile(string fileName)
        {
            foreach (XGraphics gfx in contents)
                gfx.Dispose();
            contents.Clear();
            doc.Save(fileName);
        }
    }

    /// <summary>A new page at the end of the document.</summary>
    public class PdfPage
    {
        internal readonly PdfDocument document;
        internal readonly PdfSharp.Pdf.PdfPage page;

        public PdfPage(PdfDocument document)
        {
            this.document = document;
            page = document.doc.AddPage();
            page.Width = XUnit.FromPoint(document.width * document.scale);
            page.Height = XUnit.FromPoint(document.height * document.scale);
        }
    }

    public class PdfContents
    {
        private readonly XGraphics gfx;
        private readonly double scale;
        private readonly double pageHeight;
        private XPen pen = new XPen(XColors.Black, 1);

        /// <summary>The drawing of a page.</summary>
        public PdfContents(PdfPage page)
        {
            gfx = XGraphics.FromPdfPage(page.page);
            page.document.contents.Add(gfx);
            scale = page.document.scale;
            pageHeight = page.document.height * scale;
        }

        private XPoint P(double x, double y)
        {
            return new XPoint(x * scale, pageHeight - y * scale);
        }

        /// <summary>DrawLine always strokes its segment, so there is nothing to keep.</summary>
        public void SetPaintOp(PaintOp op)
        {
        }

        /// <summary>Width of the lines drawn from now on, in the document's unit.</summary>
        public void SetLineWidth(double width)
        {
            pen.Width = width * scale;
        }

        /// <summary>Colour of the lines and of the text drawn from now on.</summary>
        public void SetColorStroking(System.Drawing.Color color)
        {
            pen.Color = XColor.FromArgb(color.A, color.R, color.G, color.B);
        }

        public void DrawLine(double x1, double y1, double x2, double y2)
        {
            gfx.DrawLine(pen, P(x1, y1), P(x2, y2));
        }

        /// <summary>Ellipse in the rectangle whose bottom left corner is (x, y).</summary>
        public void DrawOval(double x, double y, double width, double height, PaintOp op)
        {
            XPoint tl = P(x, y + height);
            XRect r = new XRect(tl.X, tl.Y, width * scale, height * scale);
            if (op == PaintOp.Fill)
                gfx.DrawEllipse(new XSolidBrush(pen.Color), r);
            else if (op == PaintOp.CloseFillStroke)
                gfx.DrawEllipse(pen, new XSolidBrush(pen.Color), r);
            else if (op != PaintOp.NoOperator)
                gfx.DrawEllipse(pen, r);
        }

        /// <summary>
        /// Text in the stroke colour, fontSize in points, starting on its baseline at (x, y) and
        /// turned by angle degrees anticlockwise.
        /// </summary>
        public void DrawText(double fontSize, double x, double y, double angle, string text)
        {
            XPoint p = P(x, y);
            XGraphicsState state = gfx.Save();
            gfx.RotateAtTransform(-angle, p);
            gfx.DrawString(text, new XFont("DejaVu Sans", fontSize), new XSolidBrush(pen.Color), p, XStringFormats.BaseLineLeft);
            gfx.Restore(state);
        }
    }
}
