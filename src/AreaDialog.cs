using System.Drawing;

namespace TorbeVia
{
    /// <summary>
    /// Temi &gt; aree: shows or hides each symbol of ViewQ.vectA and changes its colour.
    /// </summary>
    public class AreaDialog : TemiDialog
    {
        public AreaDialog()
        {
            Text = "temi - aree";
            for (int i = 0; i < ViewQ.nSimbA; i++)
            {
                riga(ViewQ.vectA[i].visib, ViewQ.vectA[i].codice, ViewQ.vectA[i].denom, ViewQ.vectA[i].icolor);
            }
        }

        protected override void scrivi(int i, int visib, Color col)
        {
            ViewQ.vectA[i].visib = visib;
            ViewQ.vectA[i].icolor = col;
        }
    }
}
