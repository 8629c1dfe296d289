using System.Drawing;

namespace TorbeVia
{
    /// <summary>
    /// Temi &gt; testo: shows or hides each symbol of ViewQ.vectT and changes its colour.
    /// </summary>
    public class TestoDialog : TemiDialog
    {
        public TestoDialog()
        {
            Text = "temi - testo";
            for (int i = 0; i < ViewQ.nSimbT; i++)
            {
                riga(ViewQ.vectT[i].visib, ViewQ.vectT[i].codice, ViewQ.vectT[i].denom, ViewQ.vectT[i].icolor);
            }
        }

        protected override void scrivi(int i, int visib, Color col)
        {
            ViewQ.vectT[i].visib = visib;
            ViewQ.vectT[i].icolor = col;
        }
    }
}
