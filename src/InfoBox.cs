using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Info &gt; Informazioni: the program's name and version.
    /// </summary>
    public class InfoBox
    {
        public void load()
        {
            MessageBox.Show(Application.ProductName + "\nversione " + typeof(InfoBox).Assembly.GetName().Version, "Informazioni");
        }
    }
}
