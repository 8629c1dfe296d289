using System.IO;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Qstarz waypoints (menu Waypoints): the logger's export, once cleaned of the '-' at the
    /// start of lines and of blank lines, is listed or inserted by GPS1's code. GPS2.option is
    /// GPS1's: 1 check, 2 insert.
    /// </summary>
    public class GPS2 : GPS1
    {
        public GPS2() : base(true)
        {
            ElencoFiles.InitialDirectory = FormIniz.cartellaGPS;
            string pulito = Path.Combine(Path.GetTempPath(), "qstarz.gpx");
            using (ElencoFiles ef = new ElencoFiles())
            if (ef.ShowDialog() != DialogResult.OK || convertFile(ElencoFiles.sezioneFound, pulito) != 2)
            {
                Dispose();      // not shown: nothing else would dispose it
                return;
            }
            ElencoFiles.sezioneFound = pulito;
            this.Show();
        }
    }
}
