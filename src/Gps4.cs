/*
 * Exports a polyline as a GPX 1.1 track file. Both public methods follow the same path: ask for a
 * target file, copy planar X/Y vertices into the shared static GPS.vectG array, call UTM.UTMtoGeo,
 * give each point zero elevation and a time one second after the previous one, then write
 * metadata, bounds, name, description and one trkpt per point. SaveFile takes the vertices of the
 * shape selected in ViewQ, while SaveFile1 takes the first ArchivioSent.ipnt points of
 * ArchivioSent.PL. Because GPS.nPoints and GPS.vectG are static, each export replaces what the
 * previous one left there.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Security;


namespace TorbeVia
{
    /// <summary>
    /// Holds no state of its own; everything it reads and writes lives in static members of
    /// FormIniz, ViewQ, ArchivioSent, GPS and GPS3_text.
    /// </summary>
    class Gps4
    {
        public Gps4()
        {
        }

        /// <summary>
        /// Writes the vertices of shape ViewQ.selected_linea; sent only becomes the suffix of the
        /// default file and track name. Returns without writing anything if the save dialog is
        /// cancelled or the conversion returns a positive code.
        /// </summary>
        public void SaveFile(string sent)
        {
            //write data GPS
            string dirUsr = FormIniz.cartellaGPS;
            string name = FormIniz.nameElement + "_" + sent;

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Gpx Files | *.gpx";
            sfd.DefaultExt = "gpx";
            sfd.FileName = dirUsr + name;
            sfd.InitialDirectory = FormIniz.cartellaGPS;
            // Cancelling here returns before GPS.vectG is touched, so the shared array keeps its
            // previous contents.
            if (DialogResult.OK != sfd.ShowDialog())
                return;

            int ipL = ViewQ.selected_linea;
            int nv = ViewQ.vectShapes[ipL].nVertices;
            // pntpL is the index of the shape's first vertex in ViewQ.PL and its vertices are
            // consecutive: with pntpL 10 and nVertices 3 the loop copies PL[10], PL[11] and
            // PL[12].
            int ipL0 = ViewQ.vectShapes[ipL].pntpL;
            GPS.nPoints = nv;
            GPS.vectG = new GPS.GPSpoint[nv];

            for (int i = 0; i < nv; i++)
            {
                GPS.vectG[i].gb_X = ViewQ.PL[ipL0].X;
                GPS.vectG[i].gb_Y = ViewQ.PL[ipL0].Y;

                ipL0++;
            }


            //Converti
            UTM oUTM = new UTM();
            // UTMtoGeo takes no arguments, so it works on the shared GPS.vectG and GPS.nPoints set
            // just above; every read of lat and lon comes after it. A positive result aborts
            // before the output file is created.
            if (oUTM.UTMtoGeo() > 0)
                return;//error

            DateTime d1 = DateTime.Today;
            

            for (int i = 0; i < nv; i++)
            {
                // The round-trip "O" format gives date, time, fractional seconds and an offset;
                // cutting at the first '.' keeps only yyyy-MM-ddTHH:mm:ss, and "Z" is appended to
                // make the GPX time form.
                String strOut = d1.ToString("O");
                int l = strOut.IndexOf('.');
                String strIn = strOut.Substring(0, l) + "Z";
                GPS.vectG[i].ele = 0.0;
                GPS.vectG[i].time = strIn;
                // Times start at today's midnight and step by one second, so the third point is
                // stamped two seconds after the first.
                d1 = d1.AddMilliseconds(1000);
            }



            // en-US number format with user overrides off makes every coordinate use '.' as
            // decimal separator whatever the machine's culture.
            NumberFormatInfo setPrecision = new CultureInfo("en-US", false).NumberFormat;


 
            // Creates or overwrites the chosen file; it stays open while the name dialog below is
            // shown.
            StreamWriter sw = new StreamWriter(sfd.FileName);
            string strWrite;

            strWrite = "<?xml version=\"1.0\"  encoding=\"UTF-8\"?>";
            sw.WriteLine(strWrite);

            strWrite = "<gpx version=\"1.1\" creator=\"marathonsworld.com utc\" ";
            strWrite += "xsi:schemaLocation=\"" + "http://www.topografix.com/GPX/1/1 http://www.topografix.com/GPX/1/1/gpx.xsd http://www.garmin.com/xmlschemas/GpxExtensions/v3 http://www.garmin.com/xmlschemas/GpxExtensionsv3.xsd http://www.garmin.com/xmlschemas/TrackPointExtension/v1 http://www.garmin.com/xmlschemas/TrackPointExtensionv1.xsd" + "\"";
            strWrite += " xmlns=\"http://www.topografix.com/GPX/1/1\" xmlns:gpxtpx=\"http://www.garmin.com/xmlschemas/TrackPointExtension/v1\" xmlns:gpxx=\"http://www.garmin.com/xmlschemas/GpxExtensions/v3\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">";
            sw.WriteLine(strWrite);

            strWrite = "<metadata>";
            sw.WriteLine(strWrite);
            DateTime dt = DateTime.Now;
            // Export time in UTC, sortable "s" format plus "Z".
            strWrite = "<time>" + dt.ToUniversalTime().ToString("s") + "Z</time> ";
            sw.WriteLine(strWrite);


            double miLat, miLon;
            // Both extremes start from point 0, so at least one point is required. With longitudes
            // 9.1, 9.3, 9.2 the loop ends with miLon 9.1 and estLon 9.3.
            double estLon = miLon = GPS.vectG[0].lon;
            double nordLat = miLat = GPS.vectG[0].lat;
            for (int i = 1; i < nv; i++)
            {
                if (miLon > GPS.vectG[i].lon)
                    miLon = GPS.vectG[i].lon;
                // estLon and nordLat hold the maximum longitude and latitude, miLon and miLat the
                // minimums, matching maxlon, maxlat, minlon and minlat in the bounds element.
                if(estLon < GPS.vectG[i].lon)
                    estLon = GPS.vectG[i].lon;
                if (miLat > GPS.vectG[i].lat)
                    miLat = GPS.vectG[i].lat;
                if (nordLat < GPS.vectG[i].lat)
                    nordLat = GPS.vectG[i].lat;
            }



            strWrite = "<bounds maxlat=\"" + nordLat.ToString(setPrecision) + "\" maxlon=\"" + estLon.ToString(setPrecision) + "\" minlat=\"" + miLat.ToString(setPrecision) + "\" minlon=\"" +miLon.ToString(setPrecision) + "\"/>";
            sw.WriteLine(strWrite);

            strWrite = "</metadata> ";
            sw.WriteLine(strWrite);

            strWrite = "<trk>";
            sw.WriteLine(strWrite);

            string _name = name;
            // The default description holds the local creation time and the point count.
            string _desc = "creato: " + dt.ToString() + "; punti: " + nv.ToString()+";";

            //popup per modificare name e description
            GPS3_text.name1 = _name;
            GPS3_text.desc1 = _desc;
            // Values pass to and from the dialog through static GPS3_text fields set before
            // ShowDialog; if it is not closed with OK, the defaults built above are written.
            GPS3_text f = new GPS3_text();
            GPS3_text.option = 1;
            if (f.ShowDialog() == DialogResult.OK)
            {
                _name = GPS3_text.name1;
                _desc = GPS3_text.desc1;
            }

            // Name and description are XML-escaped, so characters such as '<' or '&' in user text
            // are written as entities.
            strWrite = "<name>" + SecurityElement.Escape(_name) + "</name>";
            sw.WriteLine(strWrite);
            strWrite = "<desc>" + SecurityElement.Escape(_desc) + "</desc>";
            sw.WriteLine(strWrite);

            strWrite = "<trkseg>";
            sw.WriteLine(strWrite);
            // Each trkpt carries lat and lon as attributes and elevation and time as child
            // elements, in point order.
            for (int i = 0; i < nv; i++)
            {
                strWrite = "<trkpt lat=\"" + GPS.vectG[i].lat.ToString(setPrecision) + "\"  lon=\"";
                strWrite += GPS.vectG[i].lon.ToString(setPrecision) + "\">";
                sw.WriteLine(strWrite);
                strWrite = "<ele>" + GPS.vectG[i].ele.ToString(setPrecision) + "</ele>";
                sw.WriteLine(strWrite);
                strWrite = "<time>" + GPS.vectG[i].time + "</time>";
                sw.WriteLine(strWrite);
                strWrite = "</trkpt>";
                sw.WriteLine(strWrite);
            }
            strWrite = "</trkseg>";
            sw.WriteLine(strWrite);

            strWrite = "</trk>";
            sw.WriteLine(strWrite);

            strWrite = "</gpx>";
            sw.WriteLine(strWrite);
            // Closing flushes the buffered lines to disk; the confirmation is shown only after
            // that.
            sw.Close();

            MessageBox.Show("terminata la trascrizione");

        }

        /// <summary>
        /// Same export as SaveFile, but the points come from ArchivioSent instead of the selected
        /// ViewQ shape.
        /// </summary>
        public void SaveFile1(string sent)
        {
            //write data GPS
            string dirUsr = FormIniz.cartellaGPS;
            string name = FormIniz.nameElement + "_" + sent;

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Gpx Files | *.gpx";
            sfd.DefaultExt = "gpx";
            sfd.FileName = dirUsr + name;
            sfd.InitialDirectory = FormIniz.cartellaGPS;
            if (DialogResult.OK != sfd.ShowDialog())
                return;

            // ArchivioSent.ipnt is used as the point count, and the points are taken from
            // ArchivioSent.PL starting at index 0.
            int ipL = ArchivioSent.ipnt;
            GPS.nPoints = ipL;
            GPS.vectG = new GPS.GPSpoint[GPS.nPoints];

            for (int i = 0; i < ipL; i++)
            {
                GPS.vectG[i].gb_X = ArchivioSent.PL[i].X;
                GPS.vectG[i].gb_Y = ArchivioSent.PL[i].Y;
                
            }


            //Converti
            UTM oUTM = new UTM();
            // As in SaveFile, a positive result ends the export before the file is opened.
            if (oUTM.UTMtoGeo() > 0)
                return;//error

            DateTime d1 = DateTime.Today;


            // Same stamping as SaveFile: zero elevation and one-second steps from today's
            // midnight, fractional seconds and offset removed.
            for (int i = 0; i < ipL; i++)
            {
                String strOut = d1.ToString("O");
                int l = strOut.IndexOf('.');
                String strIn = strOut.Substring(0, l) + "Z";
                GPS.vectG[i].ele = 0.0;
                GPS.vectG[i].time = strIn;
                d1 = d1.AddMilliseconds(1000);
            }



            NumberFormatInfo setPrecision = new CultureInfo("en-US", false).NumberFormat;



            StreamWriter sw = new StreamWriter(sfd.FileName);
            string strWrite;

            strWrite = "<?xml version=\"1.0\"  encoding=\"UTF-8\"?>";
            sw.WriteLine(strWrite);

            strWrite = "<gpx version=\"1.1\" creator=\"marathonsworld.com utc\" ";
            strWrite += "xsi:schemaLocation=\"" + "http://www.topografix.com/GPX/1/1 http://www.topografix.com/GPX/1/1/gpx.xsd http://www.garmin.com/xmlschemas/GpxExtensions/v3 http://www.garmin.com/xmlschemas/GpxExtensionsv3.xsd http://www.garmin.com/xmlschemas/TrackPointExtension/v1 http://www.garmin.com/xmlschemas/TrackPointExtensionv1.xsd" + "\"";
            strWrite += " xmlns=\"http://www.topografix.com/GPX/1/1\" xmlns:gpxtpx=\"http://www.garmin.com/xmlschemas/TrackPointExtension/v1\" xmlns:gpxx=\"http://www.garmin.com/xmlschemas/GpxExtensions/v3\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">";
            sw.WriteLine(strWrite);

            strWrite = "<metadata>";
            sw.WriteLine(strWrite);
            DateTime dt = DateTime.Now;
            strWrite = "<time>" + dt.ToUniversalTime().ToString("s") + "Z</time> ";
            sw.WriteLine(strWrite);


            double miLat, miLon;
            // Needs at least one point, since both extremes are seeded from GPS.vectG[0]; miLon
            // and miLat track the minimums, estLon and nordLat the maximums.
            double estLon = miLon = GPS.vectG[0].lon;
            double nordLat = miLat = GPS.vectG[0].lat;
            for (int i = 1; i < ipL; i++)
            {
                if (miLon > GPS.vectG[i].lon)
                    miLon = GPS.vectG[i].lon;
                if (estLon < GPS.vectG[i].lon)
                    estLon = GPS.vectG[i].lon;
                if (miLat > GPS.vectG[i].lat)
                    miLat = GPS.vectG[i].lat;
                if (nordLat < GPS.vectG[i].lat)
                    nordLat = GPS.vectG[i].lat;
            }



            strWrite = "<bounds maxlat=\"" + nordLat.ToString(setPrecision) + "\" maxlon=\"" + estLon.ToString(setPrecision) + "\" minlat=\"" + miLat.ToString(setPrecision) + "\" minlon=\"" + miLon.ToString(setPrecision) + "\"/>";
            sw.WriteLine(strWrite);

            strWrite = "</metadata> ";
            sw.WriteLine(strWrite);

            strWrite = "<trk>";
            sw.WriteLine(strWrite);

            string _name = name;
            string _desc = "creato: " + dt.ToString() + "; punti: " + ipL.ToString() + ";";

            //popup per modificare name e description
            GPS3_text.name1 = _name;
            GPS3_text.desc1 = _desc;
            GPS3_text f = new GPS3_text();
            GPS3_text.option = 1;
            // Only an OK result replaces the default name and description with the dialog's edited
            // values.
            if (f.ShowDialog() == DialogResult.OK)
            {
                _name = GPS3_text.name1;
                _desc = GPS3_text.desc1;
            }

            // Both texts are XML-escaped before writing.
            strWrite = "<name>" + SecurityElement.Escape(_name) + "</name>";
            sw.WriteLine(strWrite);
            strWrite = "<desc>" + SecurityElement.Escape(_desc) + "</desc>";
            sw.WriteLine(strWrite);

            strWrite = "<trkseg>";
            sw.WriteLine(strWrite);
            for (int i=0; i < ipL; i++)
            {
                strWrite = "<trkpt lat=\"" + GPS.vectG[i].lat.ToString(setPrecision) + "\"  lon=\"";
                strWrite += GPS.vectG[i].lon.ToString(setPrecision) + "\">";
                sw.WriteLine(strWrite);
                strWrite = "<ele>" + GPS.vectG[i].ele.ToString(setPrecision) + "</ele>";
                sw.WriteLine(strWrite);
                strWrite = "<time>" + GPS.vectG[i].time + "</time>";
                sw.WriteLine(strWrite);
                strWrite = "</trkpt>";
                sw.WriteLine(strWrite);
            }
            strWrite = "</trkseg>";
            sw.WriteLine(strWrite);

            strWrite = "</trk>";
            sw.WriteLine(strWrite);

            strWrite = "</gpx>";
            sw.WriteLine(strWrite);
            sw.Close();

            MessageBox.Show("terminata la trascrizione");

        }
    }
}
