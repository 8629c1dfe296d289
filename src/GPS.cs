using System.IO;
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Qstarz tracks (menu GPS, option 3 check, 4 insert), and the GPS points shared by GPS1,
    /// GPS3, Gps4 and UTM. The logger's software exports GPX whose lines may start with a '-' and
    /// may be blank: the chosen file is cleaned and then listed and inserted by GPS3's code.
    /// </summary>
    public class GPS : GPS3
    {
        public static new int option;      // 3 verifica, 4 inserimento; 0 annullato
        public struct GPSpoint
        {
            public double lat, lon, ele;    // gradi WGS84, quota
            public string time, desc, mappa;
            public int gb_X, gb_Y;          // metri Gauss-Boaga
        }
        public static GPSpoint[] vectG;
        public static int nPoints;

        /// <summary>
        /// Chooses a file of cartellaGPS and cleans it; sets option to 0 when the user cancels or
        /// the file can't be read, otherwise the caller shows the form with ShowDialog.
        /// </summary>
        public GPS() : base(option == 3)
        {
            ElencoFiles.InitialDirectory = FormIniz.cartellaGPS;
            string pulito = Path.Combine(Path.GetTempPath(), "qstarz.gpx");
            using (ElencoFiles ef = new ElencoFiles())
            if (ef.ShowDialog() != DialogResult.OK || convertFile(ElencoFiles.sezioneFound, pulito) != 2)
            {
                option = 0;
                return;
            }
            ElencoFiles.sezioneFound = pulito;
        }
    }
}
