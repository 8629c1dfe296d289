using System;
using System.Windows.Forms;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;
using ProjNet.IO.CoordinateSystems;

namespace TorbeVia
{
    /// <summary>
    /// Converts the points GPS.vectG[0 .. GPS.nPoints-1] between WGS84 degrees (lat, lon) and the
    /// Gauss-Boaga metres of the map (gb_X, gb_Y): Monte Mario / Italy zone 1 (EPSG:3003).
    /// </summary>
    public class UTM
    {
        // Roma40 datum on the International 1924 ellipsoid, Transverse Mercator fuso Ovest.
        const string gaussBoaga =
            "PROJCS[\"Monte Mario / Italy zone 1\"," +
            "GEOGCS[\"Monte Mario\",DATUM[\"Monte_Mario\",SPHEROID[\"International 1924\",6378388,297]," +
            "TOWGS84[-104.1,-49.1,-9.9,0.971,-2.917,0.714,-11.68]]," +
            "PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]," +
            "PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"latitude_of_origin\",0]," +
            "PARAMETER[\"central_meridian\",9],PARAMETER[\"scale_factor\",0.9996]," +
            "PARAMETER[\"false_easting\",1500000],PARAMETER[\"false_northing\",0],UNIT[\"metre\",1]]";

        private static MathTransform trasformazione(bool versoMappa)
        {
            CoordinateSystem gb = (CoordinateSystem)CoordinateSystemWktReader.Parse(gaussBoaga);
            CoordinateSystem wgs84 = GeographicCoordinateSystem.WGS84;
            CoordinateTransformationFactory ctf = new CoordinateTransformationFactory();
            if (versoMappa)
                return ctf.CreateFromCoordinateSystems(wgs84, gb).MathTransform;
            return ctf.CreateFromCoordinateSystems(gb, wgs84).MathTransform;
        }

        /// <summary>lat, lon (WGS84) → gb_X, gb_Y rounded to whole metres.</summary>
        public void geoToUTM()
        {
            MathTransform mt = trasformazione(true);
            for (int k = 0; k < GPS.nPoints; k++)
            {
                double[] p = mt.Transform(new double[] { GPS.vectG[k].lon, GPS.vectG[k].lat });
                GPS.vectG[k].gb_X = (int)Math.Round(p[0]);
                GPS.vectG[k].gb_Y = (int)Math.Round(p[1]);
            }
        }

        /// <summary>gb_X, gb_Y → lat, lon (WGS84). Returns 0, or 1 after a message when there is
        /// nothing to convert.</summary>
        public int UTMtoGeo()
        {
            if (GPS.vectG == null || GPS.nPoints == 0)
            {
                MessageBox.Show("nessun punto da convertire");
                return 1;
            }
            MathTransform mt = trasformazione(false);
            for (int k = 0; k < GPS.nPoints; k++)
            {
                double[] p = mt.Transform(new double[] { GPS.vectG[k].gb_X, GPS.vectG[k].gb_Y });
                GPS.vectG[k].lon = p[0];
                GPS.vectG[k].lat = p[1];
            }
            return 0;
        }
    }
}
