// Stand-in for the PdfFileWriter library, which is not served here. It hands every drawing call
// on to PDFsharp; only the members that TorbeVia calls are present. Coordinates are in the
// document's unit, with the origin at the bottom left of the page as in PDF.
using System;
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

    public class PdfContents
    {
        private readonly XGraphics gfx;
        private readonly double scale;
        private readonly double pageHeight;
        private XPen pen = new XPen(XColors.Black, 1);
        private PaintOp paintOp = PaintOp.Stroke;

        internal PdfContents(XGraphics gfx, double scale, double pageHeight)
        {
            this.gfx = gfx;
            this.scale = scale;
            this.pageHeight = pageHeight;
        }

        private XPoint P(double x, double y)
        {
            return new XPoint(x * scale, pageHeight - y * scale);
        }

        public void SetPaintOp(PaintOp op)
        {
            paintOp = op;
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
    }
}
