/*
 * Tests of the print dialog. With sheet 047012 open and a print area set, OK writes a PDF; the
 * test reads the first page's content stream and checks the road's stroke colour, its segment
 * count and its scale. Without an open sheet the dialog reports it in a message. Without a chosen
 * area it sets TrackPrintArea to 1 and sets bformViewQQ, so the rectangle can be picked on the
 * map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using TorbeVia;
using Xunit;

namespace TorbeVia.Tests
{
    public class PrintTests
    {
        [Fact]
        public void Stampa_scriveNelPdfLeLineeDellAreaInScala()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            // The area's corners are in map units; TrackPrintArea 3 marks an area as chosen, and
            // printing resets it to 0.
            ViewQ.tpaPoint1 = new Point(1648800, 5047150);
            ViewQ.tpaPoint2 = new Point(1652350, 5044450);
            ViewQ.TrackPrintArea = 3;
            string pdf = Ambiente.Dati + "stampa.pdf";
            // OK is posted so it runs once the dialog is shown, and the next answer gives the PDF
            // name.
            Ambiente.Rispondi(Ambiente.Dialogo<Print>(f => f.BeginInvoke(new Action(() => Ambiente.Clic(f, "button1_Click")))));
            Ambiente.Rispondi(Ambiente.NomeFile(pdf));

            Assert.Equal(DialogResult.OK, new Print().ShowDialog());

            Assert.Equal(0, ViewQ.TrackPrintArea);
            Assert.True(MainWindow.bformViewQQ);
            // the road's colour, then one segment per side of the road, 1 m = 0.2 mm at 1:5000
            int s = 0;
            while (ViewQ.vectS[ViewQ.vectShapes[s].pntSimb].codice != "5L000SI") s++;
            Color c = ViewQ.vectS[ViewQ.vectShapes[s].pntSimb].icolor;
            string testo = contenuto(pdf);
            // The stroke colour operator is written as "r g b RG", each component over 255 with at
            // most three decimals. For example (255,128,0) becomes "1 0.502 0 RG".
            int i = testo.IndexOf(colore(c) + " RG");
            Assert.True(i >= 0, "manca il colore della strada");
            // Takes the text between this colour and the next RG, then matches each "x y m x y l"
            // pair, one move-and-line for each segment.
            MatchCollection seg = Regex.Matches(testo.Substring(i).Split(new[] { " RG" }, StringSplitOptions.None)[1],
                @"(-?[\d.]+) (-?[\d.]+) m\s+(-?[\d.]+) (-?[\d.]+) l");
            Assert.Equal(ViewQ.vectShapes[s].nVertices - 1, seg.Count);
            Point a = ViewQ.PL[ViewQ.vectShapes[s].pntpL], b = ViewQ.PL[ViewQ.vectShapes[s].pntpL + 1];
            double metri = Math.Sqrt((double)(b.X - a.X) * (b.X - a.X) + (double)(b.Y - a.Y) * (b.Y - a.Y));
            double dx = num(seg[0].Groups[3]) - num(seg[0].Groups[1]), dy = num(seg[0].Groups[4]) - num(seg[0].Groups[2]);
            // Checks the length in PDF points: metres × 0.2 mm × 72/25.4. For example a 100 m
            // segment is 20 mm, about 56.7 pt, compared to one decimal place.
            Assert.Equal(metri * 0.2 * 72 / 25.4, Math.Sqrt(dx * dx + dy * dy), 1);
        }

        [Fact]
        public void Stampa_senzaElementoApertoLoDice()
        {
            // Prepara without a sheet leaves nothing open, and the message text is collected in
            // testi.
            Ambiente.Prepara();
            ViewQ.TrackPrintArea = 0;
            List<string> testi = new List<string>();
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK, testi));

            new Print().ShowDialog();

            Assert.Contains("nessun elemento aperto", testi[0]);
            Assert.Equal(0, ViewQ.TrackPrintArea);
        }

        [Fact]
        public void Stampa_senzaAreaFaScegliereIlRettangoloSullaMappa()
        {
            Ambiente.Prepara("047012");
            Ambiente.Apri("047012");
            ViewQ.TrackPrintArea = 0;
            MainWindow.bformViewQQ = false;
            Ambiente.Rispondi(Ambiente.Messaggio(DialogResult.OK));

            new Print().ShowDialog();

            Assert.Equal(1, ViewQ.TrackPrintArea);
            Assert.True(MainWindow.bformViewQQ);
        }

        private static string contenuto(string pdf)
        {
            // Merges the page's content streams into one and decodes the unfiltered bytes as ASCII
            // so the operators can be searched as text.
            PdfContent pc = PdfReader.Open(pdf, PdfDocumentOpenMode.Modify).Pages[0].Contents.CreateSingleContent();
            return Encoding.ASCII.GetString(pc.Stream.UnfilteredValue);
        }

        private static string colore(Color c)
        {
            return (c.R / 255.0).ToString("0.###", CultureInfo.InvariantCulture) + " " + (c.G / 255.0).ToString("0.###", CultureInfo.InvariantCulture)
                + " " + (c.B / 255.0).ToString("0.###", CultureInfo.InvariantCulture);
        }

        private static double num(Group g)
        {
            return double.Parse(g.Value, CultureInfo.InvariantCulture);
        }
    }
}
