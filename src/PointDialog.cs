using System.Drawing;

namespace TorbeVia
{
    /// <summary>
    /// Temi &gt; punti: shows or hides each symbol of ViewQ.vectP and changes its colour.
    /// </summary>
    public class PointDialog : TemiDialog
    {
        public PointDialog()
        {
            Text = "temi - punti";
            for (int i = 0; i < ViewQ.nSimbP; i++)
            {
                riga(ViewQ.vectP[i].visib, ViewQ.vectP[i].codice, ViewQ.vectP[i].denom, ViewQ.vectP[i].icolor);
            }
        }

        protected override void scrivi(int i, int visib, Color col)
        {
            ViewQ.vectP[i].visib = visib;
            ViewQ.vectP[i].icolor = col;
        }
    }
}
