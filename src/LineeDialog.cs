using System.Drawing;

namespace TorbeVia
{
    /// <summary>
    /// Temi &gt; linee: shows or hides each symbol of ViewQ.vectS and changes its colour.
    /// </summary>
    public class LineeDialog : TemiDialog
    {
        public LineeDialog()
        {
            Text = "temi - linee";
            for (int i = 0; i < ViewQ.nSimb; i++)
            {
                riga(ViewQ.vectS[i].visib, ViewQ.vectS[i].codice, ViewQ.vectS[i].denom, ViewQ.vectS[i].icolor);
            }
        }

        protected override void scrivi(int i, int visib, Color col)
        {
            ViewQ.vectS[i].visib = visib;
            ViewQ.vectS[i].icolor = col;
        }
    }
}
