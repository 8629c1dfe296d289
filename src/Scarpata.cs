/*
 * Draws map symbols on a GDI+ Graphics or into a PdfFileWriter page: ticks and circles spaced
 * along polylines, patterned dashes, and dashed rows that fill a polygon, step around its holes
 * and can be turned to an angle. Line symbols share one pipeline: polyLength rejects short input,
 * normalize drops vertices too close to the last kept one, and newPoint or newPoint1 resample the
 * rest at fixed steps. Fill symbols pair the sorted edge crossings of each row into spans; those
 * with holes read the parts of shape ist from static ViewQ tables and scale them with ViewQ or
 * Print settings. The class keeps no fields, so shared data live only in ViewQ and Print.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using PdfFileWriter;

namespace TorbeVia
{
    /// <summary>
    /// Has no fields: every method works only on its arguments and on static ViewQ and Print data,
    /// so one instance can be reused for any number of draws.
    /// </summary>
    public class Scarpata
    {
        public Scarpata()
        {
        
        }
   
        /// <summary>
        /// Copies the integer vertices into a PointF array and hands it to the float overload,
        /// which does all the work; fewer than three vertices draw nothing.
        /// </summary>
        public void scarpata(Pen iPen, Point[] polygon, float width, float dash0, float dash1, float interp, Graphics dc0, int ist, int itype)
        {
            int count = polygon.Length;
            if (count < 3) return;

            PointF[] polyloc = new PointF[count];
            for (int i = 0; i < count; i++)
            {
                polyloc[i].X = polygon[i].X;
                polyloc[i].Y = polygon[i].Y;
            }

            scarpata(iPen, polyloc, width, dash0, dash1, interp, dc0, ist, itype);
        }
   
        /// <summary>
        /// Draws one tick per resampled point of the polyline, from the point out to an offset
        /// point at one side of the path. Types 11 and 13 alternate tick lengths dash0 and dash1,
        /// type 12 draws dash0 ticks and cuts every second one down to its outer dash1 part, and
        /// type 13 also strokes a cardinal spline through the points. Returns without drawing for
        /// fewer than three vertices, a path shorter than 3 * interp, or fewer than three vertices
        /// left after normalize.
        /// </summary>
        public void scarpata(Pen iPen, PointF[] polygon, float width, float dash0, float dash1, float interp, Graphics dc0, int ist, int type)
        {
            PointF[] poly = new PointF[1];
            PointF[] poly2 = new PointF[1];

            int count = polygon.Length;
            if (count < 3) return;

            // polyLength sums the open path only, with no closing edge. Example: interp 5 needs a
            // path at least 15 units long.
            float len = polyLength(polygon, count);
            if (len < 3 * interp)
                return;

            // Capacity for the resampled points is the larger of twice the vertex count and three
            // times len / interp. Example: 10 vertices, len 100, interp 5 give max(20, 60) = 60.
            // Since normalize can only shorten the path and samples are interp apart, newPoint
            // returns about (int)(len / interp) + 1 points, here 21, well below the cap.
            int maxIpt = 2 * count;
            int kount = 3 * (int)(len / interp);
            if (kount > maxIpt)
                maxIpt = kount;

            PointF[] poly1 = new PointF[maxIpt];

            // Vertices closer than a fifth of the spacing to the last kept one are dropped;
            // example: interp 5 drops vertices within 1 unit.
            float resol = 0.2F * interp;

            // normalize allocates a new array for poly, so its one-element starting value is never
            // read.
            normalize(polygon, ref poly, resol, ist);

            kount = poly.Length;
            if (kount < 3)
                return;

            // newPoint fills poly1 from index 0 and returns how many points it wrote; entries past
            // nn stay zero, which is why only the first nn are copied into polyD.
            int nn = newPoint(poly, ref poly1, interp, maxIpt, ist);

            PointF[] polyD = new PointF[nn];

            for (int i = 0; i < nn; i++) polyD[i] = poly1[i];
            poly2 = new PointF[nn];

            double d0 = dash0;
            double d1 = dash1;
            // Tick lengths are halved when the view scale ViewQ.scalaXY is below 2; example: dash0
            // 8 and dash1 4 become 4 and 2.
            if (ViewQ.scalaXY < 2.0f)
            {
                d0 = dash0 / 2.0;
                d1 = dash1 / 2.0;
            }

            // Punto adiacente
            if ((type == 11) || (type == 13))
                puntoAdiacente(polyD, ref poly2, nn, (float)d0, (float)d1, ist);
            // puntoAdiacente1 takes polyD by ref and moves every second point outward, so for type
            // 12 the tick starts drawn below differ from the resampled points.
            if (type == 12)
                puntoAdiacente1(ref polyD, ref poly2, nn, (float)d0, (float)d1, ist); // righe e punti

            // The caller's pen is changed in place and keeps this width after the call.
            iPen.Width = width;

            // poly2 holds one end point per sample, so each DrawLine is one tick from the path out
            // to its side.
            for (int i = 0; i < nn; i++)
                dc0.DrawLine(iPen, polyD[i], poly2[i]);

            // Disegna le righe solo per il contenuto
            if (type == 13)
                dc0.DrawCurve(iPen, polyD);
        }

        /// <summary>
        /// Adds the straight lengths of the count - 1 segments between consecutive points, with no
        /// edge from the last point back to the first. Example: (0,0), (3,4), (3,10) give 5 + 6 =
        /// 11.
        /// </summary>
        private float polyLength(Point[] polygon, int count)
        {
            float len = 0;
            for (int i = 0; i < count - 1; i++)
            {
                double dx = polygon[i + 1].X - polygon[i].X;
                double dy = polygon[i + 1].Y - polygon[i].Y;
                float len1 = (float)Math.Sqrt(dx * dx + dy * dy);
                len += len1;
            }

            return len;
        }

        /// <summary>
        /// Thins the path: keeps the first vertex, then every vertex at least interp away from the
        /// last vertex kept, and writes the result to a new array in poly. Example with interp 2:
        /// (0,0), (1,0), (2.5,0), (3,0) keep only (0,0) and (2.5,0), so the final vertex can be
        /// dropped. Needs at least one vertex, since element 0 is read directly.
        /// </summary>
        private void normalize(Point[] polygon, ref PointF[] poly, float interp, int ist)
        {
            int count = polygon.Length;
            PointF[] poly2 = new PointF[count];
            poly2[0] = polygon[0];
            int kount = 1;
            double interp2 = interp;
            for (int i = 1; i < count; i++)
            {
                // Distance is measured from the last kept vertex, not from the previous input
                // vertex, so a run of short steps still keeps a point once the straight distance
                // from the last kept one reaches the threshold.
                double dx = polygon[i].X - poly2[kount - 1].X;
                double dy = polygon[i].Y - poly2[kount - 1].Y;
                double len = Math.Sqrt(dx * dx + dy * dy);
                if (len >= interp2)
                {
                    poly2[kount] = polygon[i];
                    kount++;
                }
            }

            // kount never exceeds the input length, so the trimmed copy is never longer than
            // polygon.
            poly = new PointF[kount];
            for (int i = 0; i < kount; i++) poly[i] = poly2[i];
        }

        /// <summary>
        /// Float version of the Point[] overload, with the same open-path sum.
        /// </summary>
        private float polyLength(PointF[] polygon, int count)
        {
            float len = 0;
            for (int i = 0; i < count - 1; i++)
            {
                double dx = polygon[i + 1].X - polygon[i].X;
                double dy = polygon[i + 1].Y - polygon[i].Y;
                float len1 = (float)Math.Sqrt(dx * dx + dy * dy);
                len += len1;
            }

            return len;
        }

        /// <summary>
        /// Same thinning as the Point[] overload, with resol as the minimum distance from the last
        /// kept vertex; the output has between 1 and polygon.Length points.
        /// </summary>
        private void normalize(PointF[] polygon, ref PointF[] poly, float resol, int ist)
        {
            int count = polygon.Length;
            PointF[] poly2 = new PointF[count];
            poly2[0] = polygon[0];
            int kount = 1;
            double resol2 = resol;
            for (int i = 1; i < count; i++)
            {
                double dx = polygon[i].X - poly2[kount - 1].X;
                double dy = polygon[i].Y - poly2[kount - 1].Y;
                double len = Math.Sqrt(dx * dx + dy * dy);
                if (len >= resol2)
                {
                    poly2[kount] = polygon[i];
                    kount++;
                }
            }

            poly = new PointF[kount];
            for (int i = 0; i < kount; i++)
                poly[i] = poly2[i];
        }

        /// <summary>
        /// For each point i from 1 on, writes into poly2[i] the point at distance dB from poly1[i]
        /// along (-dy, dx) / len, where (dx, dy) runs from point i - 1 to i, a quarter turn from
        /// the travel direction: travel (1, 0) gives offset direction (0, 1). Example: segment
        /// (0,0) to (3,4) with dB 10 gives offset (-8, 6), so poly2 = (-5, 10). poly2 must already
        /// hold count entries, and count must be at least 2 for the end-point copies.
        /// </summary>
        private void puntoAdiacente(PointF[] poly1, ref PointF[] poly2,
            int count, float dash0, float dash1, int ist)
        {
            // A zero dash0 returns before anything is written, leaving poly2 as the caller
            // allocated it.
            if (dash0 == 0) return;

            bool flag = true;
            // Punto adiacente
            for (int i = 1; i < count; i++)
            {
                // flag starts true and flips before use, so odd i get dash0 and even i get dash1,
                // giving alternating tick lengths.
                if (flag)
                    flag = false;
                else
                    flag = true;

                double dx = poly1[i].X - poly1[i - 1].X;
                double dy = poly1[i].Y - poly1[i - 1].Y;
                double len = Math.Sqrt(dx * dx + dy * dy);

                // Axis-aligned segments get their own branches; for dx 0 the offset is purely
                // along X: travel with dy > 0 moves the end point to smaller X, travel with dy < 0
                // to larger X.
                if (dx == 0)
                {
                    float dB = 0;
                    if (flag)
                        dB = dash1;
                    else
                        dB = dash0;

                    if (dy < 0.0)
                        dB = -dB;

                    poly2[i].X = poly1[i].X - dB;
                    poly2[i].Y = poly1[i].Y;
                }
                else if (dy == 0)
                {
                    // Horizontal segment: the offset is purely along Y; travel with dx > 0 moves
                    // the end point to larger Y, dx < 0 to smaller Y. The general branch would
                    // divide by dy = 0 here.
                    float dB = 0;
                    if (flag)
                        dB = dash1;
                    else
                        dB = dash0;

                    if (dx > 0.0)
                        dB = -dB;

                    poly2[i].X = poly1[i].X;
                    poly2[i].Y = poly1[i].Y - dB;
                }
                else
                {
                    double dB;
                    if (flag)
                        dB = dash1;
                    else
                        dB = dash0;

                    // pend is the slope of the perpendicular; with t2 = sqrt(1 + pend²) = len /
                    // |dy|, sena = |dy| / len and cosa = |dx| / len are the sizes of the offset
                    // components. Example: dx 3, dy 4 give pend -0.75, t2 1.25, sena 0.8, cosa
                    // 0.6.
                    double pend = -dx / dy;
                    double t2 = Math.Sqrt(1 + pend * pend);
                    double sena = 1 / t2;
                    double cosa = Math.Abs(pend / t2);

                    double delx = dB * sena;
                    // The sign flips turn the magnitude into delx = dB * dy / len, so subtracting
                    // it matches the axis-aligned branches. Example: dx 3, dy 4, dB 10 give delx
                    // 8.
                    if (dx < 0 && dy < 0) delx = -delx;
                    if (dx > 0 && dy < 0) delx = -delx;

                    double dely = dB * cosa;
                    // dely becomes -dB * dx / len; for dx 3, dy 4, dB 10 it is -6, so poly2.Y = Y
                    // + 6.
                    if (dx > 0 && dy > 0) dely = -dely;
                    if (dx > 0 && dy < 0) dely = -dely;


                    poly2[i].X = poly1[i].X - (float)delx;
                    poly2[i].Y = poly1[i].Y - (float)dely;
                }
            }

            // Point 0 has no incoming segment, so it reuses point 1's offset vector; example: if
            // poly2[1] lies at (-8, +6) from poly1[1], poly2[0] lies at (-8, +6) from poly1[0].
            PointF delt = new PointF(0, 0);
            delt.X = poly1[1].X - poly2[1].X;
            delt.Y = poly1[1].Y - poly2[1].Y;
            poly2[0].X = poly1[0].X - delt.X;
            poly2[0].Y = poly1[0].Y - delt.Y;

            // The last point takes the offset of point count - 2, overwriting what the loop wrote,
            // so the final tick copies its neighbour's length and direction.
            delt.X = poly1[count - 2].X - poly2[count - 2].X;
            delt.Y = poly1[count - 2].Y - poly2[count - 2].Y;
            poly2[count - 1].X = poly1[count - 1].X - delt.X;
            poly2[count - 1].Y = poly1[count - 1].Y - delt.Y;
        }

        /// <summary>
        /// Two passes over the resampled points. The first writes poly2[i] at distance dash0 beside
        /// each poly1[i], with the geometry of puntoAdiacente but one length for every tick. The
        /// second moves every even-index poly1[i] (2, 4, ...) by dash0 - dash1 along the same
        /// perpendicular, so those ticks keep only their outer dash1 part. Example: dash0 10, dash1
        /// 3: odd ticks run from 0 to 10 units off the path, even ticks from 7 to 10. poly1 is
        /// changed in place for the caller.
        /// </summary>
        private void puntoAdiacente1(ref PointF[] poly1, ref PointF[] poly2,
            int count, float dash0, float dash1, int ist)
        {
            if (dash0 == 0) return;

            // sign is dash0 as a double, used only by the general branch.
            double sign = dash0;

            for (int i = 1; i < count; i++)
            {
                double dx = poly1[i].X - poly1[i - 1].X;
                double dy = poly1[i].Y - poly1[i - 1].Y;
                double len = Math.Sqrt(dx * dx + dy * dy);

                if (dx == 0)
                {
                    float dB = dash0;
                    if (dy < 0.0)
                        dB = -dB;

                    poly2[i].X = poly1[i].X - dB;
                    poly2[i].Y = poly1[i].Y;
                }
                else if (dy == 0)
                {
                    float dB = dash0;
                    if (dx > 0.0)
                        dB = -dB;

                    poly2[i].X = poly1[i].X;
                    poly2[i].Y = poly1[i].Y - dB;
                }
                else
                {
                    double dB = sign;

                    double pend = -dx / dy;
                    double t2 = Math.Sqrt(1 + pend * pend);
                    double sena = 1 / t2;
                    double cosa = Math.Abs(pend / t2);

                    double delx = dB * sena;
                    if (dx < 0 && dy < 0) delx = -delx;
                    if (dx > 0 && dy < 0) delx = -delx;

                    double dely = dB * cosa;
                    if (dx > 0 && dy > 0) dely = -dely;
                    if (dx > 0 && dy < 0) dely = -dely;

                    poly2[i].X = poly1[i].X - (float)delx;
                    poly2[i].Y = poly1[i].Y - (float)dely;
                }
            }

            // End points copy their neighbour's offset as in puntoAdiacente; this runs before the
            // second pass, so it uses the unshifted poly1.
            PointF delt = new PointF(0, 0);
            delt.X = poly1[1].X - poly2[1].X;
            delt.Y = poly1[1].Y - poly2[1].Y;
            poly2[0].X = poly1[0].X - delt.X;
            poly2[0].Y = poly1[0].Y - delt.Y;

            delt.X = poly1[count - 2].X - poly2[count - 2].X;
            delt.Y = poly1[count - 2].Y - poly2[count - 2].Y;
            poly2[count - 1].X = poly1[count - 1].X - delt.X;
            poly2[count - 1].Y = poly1[count - 1].Y - delt.Y;

            // seconda curva
            bool flag = true;
            // flag is true on even i, so only points 2, 4, ... are shifted; point i - 1 is odd and
            // never shifted, so the direction is the one the first pass used.
            for (int i = 1; i < count; i++)
            {
                if (flag)
                    flag = false;
                else
                    flag = true;

                if (flag)
                {
                    double dx = poly1[i].X - poly1[i - 1].X;
                    double dy = poly1[i].Y - poly1[i - 1].Y;
                    double len = Math.Sqrt(dx * dx + dy * dy);

                    // dd is the shift length; when dash1 exceeds dash0 it is negative and the tick
                    // start moves to the other side of the path. Example: dash0 3, dash1 5 give dd
                    // -2, a tick from -2 to 3 units, still dash1 long.
                    float dd = dash0 - dash1;
                    if (dx == 0)
                    {
                        if (dy < 0.0)
                            dd = -dd;

                        poly1[i].X = poly1[i].X - dd;
                        poly1[i].Y = poly1[i].Y;
                    }
                    else if (dy == 0)
                    {
                        if (dx > 0.0)
                            dd = -dd;

                        poly1[i].X = poly1[i].X;
                        poly1[i].Y = poly1[i].Y - dd;
                    }
                    else
                    {
                        double dB = dash0 - dash1;
                        double pend = -dx / dy;
                        double t2 = Math.Sqrt(1 + pend * pend);
                        double sena = 1 / t2;
                        double cosa = Math.Abs(pend / t2);

                        double delx = dB * sena;
                        if (dx < 0 && dy < 0) delx = -delx;
                        if (dx > 0 && dy < 0) delx = -delx;

                        double dely = dB * cosa;
                        if (dx > 0 && dy > 0) dely = -dely;
                        if (dx > 0 && dy < 0) dely = -dely;

                        poly1[i].X = poly1[i].X - (float)delx;
                        poly1[i].Y = poly1[i].Y - (float)dely;
                    }
                }
            }
        }

        /// <summary>
        /// Resamples poly1 at spacing interp measured along the path: writes poly1[0], then one
        /// point every interp units into poly2, and returns the count written, stopping early at
        /// maxIpt. The final vertex is added only if it falls exactly on a step. Example: interp 5
        /// with segments of 12 and 6 gives points at path distances 0, 5, 10 and 15.
        /// </summary>
        private int newPoint(PointF[] poly1, ref PointF[] poly2,
            float interp, int maxIpt, int ist)
        {
            int count = poly1.Length;
            poly2[0] = poly1[0];
            int kount = 1;
            double interp2 = interp;

            // rest is the distance still to go before the next sample, carried across segments;
            // dis1 is how far into the current segment the last sample lies.
            double rest = interp2;
            double dis1 = 0;
            // inizio spigoli
            for (int i = 1; i < count; i++)
            {
                double dx = poly1[i].X - poly1[i - 1].X;
                double dy = poly1[i].Y - poly1[i - 1].Y;
                double len = Math.Sqrt(dx * dx + dy * dy);
                double d1 = 0;
                double d2 = 0;
                double d3;

                while (true)
                {
                    // d3 is what would remain of this segment after placing the next sample;
                    // negative means the sample falls in a later segment. The test comes before
                    // dividing by len, so a zero-length segment just passes its rest on.
                    d3 = len - dis1 - rest;
                    if (d3 < 0) break;
                    double cosph = dx / len;
                    double senph = dy / len;
                    // d1 and d2 accumulate offsets from the segment start, so the first sample
                    // lands rest units in and each later one interp further.
                    d1 += rest * cosph;
                    d2 += rest * senph;
                    poly2[kount].X = poly1[i - 1].X + (float)d1;
                    poly2[kount].Y = poly1[i - 1].Y + (float)d2;
                    kount++;
                    // The caller sizes poly2 as maxIpt, and returning here keeps the write index
                    // inside it.
                    if (kount == maxIpt) return kount;
                    dis1 += rest;
                    rest = interp2;
                }

                // The inner loop leaves only through d3 < 0 or the return, so this block runs
                // after every segment and dis1 always restarts at 0.
                if (d3 < 0)
                {
                    // The next sample lies rest - (len - dis1) into the next segment. Example:
                    // segment 12 with samples at 5 and 10 and rest 5 carries 5 - 12 + 10 = 3.
                    rest = rest - len + dis1;
                    dis1 = 0;
                }
            }

            return kount;
        }

        /// <summary>
        /// Fills the polygon with horizontal dashed rows: one row every dist_linee from ymin +
        /// dist_linee until ymax, dashes of dash0 with gaps of dash1, and each row's dashes aligned
        /// to a grid whose origin moves by offset per row, so rows are staggered.
        /// </summary>
        public void arenile(Graphics dc0, Pen iPen, Point[] polygon, float dash0, float dash1, float dist_linee, float offset, int ist)
        {
            PointF[] poly = new PointF[1];
            PointF[] poly2 = new PointF[1];

            float resol = 2.0f;
            float inclinazione = 0;

            // Vertices within 2 units of the last kept one are dropped before scanning.
            normalize(polygon, ref poly, resol, ist);
            int count = poly.Length;
            PointF[] poly1 = new PointF[count + 1];

            for (int i = 0; i < count; i++) poly1[i] = poly[i];

            float ymin = poly1[0].Y;
            float ymax = poly1[0].Y;
            float xmin = poly1[0].X;
            float xmax = poly1[0].X;
            for (int i = 1; i < count; i++)
            {
                if (poly1[i].X < xmin) xmin = poly1[i].X;
                if (poly1[i].X > xmax) xmax = poly1[i].X;
                if (poly1[i].Y < ymin) ymin = poly1[i].Y;
                if (poly1[i].Y > ymax) ymax = poly1[i].Y;
            }

            float x1 = 0;
            float x2 = 0;
            float y1 = 0;
            float y2 = 0;
            float xi = 0;
            float[] vec = new float[16];
            float[] vec1 = new float[16];
            int[] vec2 = new int[16];
            int k = 0;
            int isRow = 0;

            float y3 = ymin;
            float offset_line = 0;

            // dist_linee must be positive for y3 to reach ymax and end the loop; each pass handles
            // one row.
            while (true)
            {
                y3 += dist_linee;
                // offset_line is the row's grid origin: on the n-th row it is n * offset.
                offset_line += offset;

                if (y3 >= ymax) return;

                k = 0;
                // Counts crossings with a half-open rule: an edge counts when y3 lies in [its
                // lower end, its upper end). Horizontal edges never count, and a shared vertex
                // counts once where the path passes through it and zero or two times at a peak, so
                // parity holds. Only consecutive vertices form edges, with no closing edge from
                // last back to first.
                for (int j = 0; j < count - 1; j++)
                {
                    if (poly1[j].Y > poly1[j + 1].Y)
                    {
                        if ((y3 < poly1[j].Y) && (y3 >= poly1[j + 1].Y))
                            k += 1;
                    }
                    if (poly1[j].Y < poly1[j + 1].Y)
                    {
                        if ((y3 < poly1[j + 1].Y) && (y3 >= poly1[j].Y))
                            k += 1;
                    }
                }

                // An odd crossing count cannot be paired into spans, so that row is skipped, as is
                // any row with more than 14 crossings.
                int k0 = k / 2;
                if (2 * k0 < k)
                    continue;
                if (k > 14)
                    continue;

                isRow += 1;

                int k1 = 0;

                k1 = 0;
                for (int j = 0; j < count - 1; j++)
                {
                    if (poly1[j].Y > poly1[j + 1].Y)
                    {
                        if ((y3 < poly1[j].Y) && (y3 >= poly1[j + 1].Y))
                        {
                            x1 = poly1[j].X;
                            x2 = poly1[j + 1].X;
                            y1 = poly1[j + 1].Y;
                            y2 = poly1[j].Y;
                            // Linear interpolation along the edge from vertex j + 1 toward vertex
                            // j. Example: edge (0,0) to (10,10) at y3 4 gives x1 0, x2 10, y1 10,
                            // y2 0, so xi = (4 - 10) * (0 - 10) / (0 - 10) + 10 = 4.
                            xi = (y3 - y1) * (x1 - x2) / (y2 - y1) + x2;
                            vec[k1] = xi;
                            k1++;
                        }
                    }
                    else
                    {
                        if ((poly1[j].Y < poly1[j + 1].Y) && (y3 < poly1[j + 1].Y) && (y3 >= poly1[j].Y))
                        {
                            x1 = poly1[j].X;
                            x2 = poly1[j + 1].X;
                            y1 = poly1[j + 1].Y;
                            y2 = poly1[j].Y;
                            xi = (y3 - y1) * (x1 - x2) / (y2 - y1) + x2;
                            vec[k1] = xi;
                            k1++;
                        }
                        if (k1 >= 13) break;
                    }
                }

                // sorting

                for (int j = 0; j < k1; j++) vec2[j] = 0;
                // Ascending selection sort into vec1: vec2 flags used entries; each pass starts
                // from the first unused value and takes any strictly smaller unused one, so equal
                // values keep their input order. Example: 7, 2, 5 give 2, then 5, then 7.
                for (int j = 0; j < k1; j++)
                {
                    int l1 = 0;
                    l1 = 0;
                    for (; l1 < k1; l1++)
                        if (vec2[l1] == 0) { x1 = vec[l1]; break; }

                    int l2 = 0;
                    for (int l = 0; l < k1; l++)
                    {
                        if (l != l1 && x1 > vec[l] && vec2[l] == 0)
                        {
                            x1 = vec[l];
                            l2 = l;
                        }
                        if (l == l1) l2 = l;
                    }

                    vec1[j] = vec[l2];
                    vec2[l2] = 1;
                }

                // Sorted crossings pair as entry and exit: spans vec1[0] to vec1[1], vec1[2] to
                // vec1[3], and so on. Example: 1, 3, 6, 9 give spans 1 to 3 and 6 to 9.
                int j3 = (k1 + 1) / 2;

                float xa = 0;
                float xb = 0;

                float dash = dash0 + dash1;
                PointF pol1 = new PointF(xa, y3);
                PointF pol2 = new PointF(xb, y3);

                for (int j = 0; j < j3; j++)
                {
                    int j1 = 2 * j;
                    xa = vec1[j1];
                    float x5 = offset_line;
                    // offset

                    if (x5 < xa)
                    {
                        // Moves xa right to the first grid point x5 + n * dash at or after it,
                        // trying at most 1000 steps and leaving xa unchanged beyond that. Example:
                        // x5 3, dash 5, xa 10: n 2 gives 13.
                        for (int j5 = 0; j5 < 1000; j5 += 1)
                            if (x5 + j5 * dash >= xa)
                            {
                                xa = x5 + j5 * dash;
                                break;
                            }
                    }

                    if (x5 > xa)
                    {
                        // When the grid origin lies right of xa, finds the first grid point at or
                        // left of xa and takes the one a step to its right. Example: x5 20, dash
                        // 5, xa 10: n 2 reaches 10, so xa becomes 15.
                        for (int j5 = 0; j5 < 1000; j5++)
                            if (x5 - j5 * dash <= xa)
                            {
                                xa = x5 - (j5 - 1) * dash;
                                break;
                            }
                    }

                    xb = vec1[j1 + 1];
                    // Snapping can push the start past the span's right end; then this span gets
                    // no dashes.
                    if (xa > xb)
                        continue;

                    // Dashes from xa, each dash0 long and cut at the right crossing, with dash1
                    // gaps; the do-while draws at least one, of zero length when xa equals the
                    // end.
                    do
                    {
                        xb = xa + dash0;
                        if (xb > vec1[j1 + 1]) xb = vec1[j1 + 1];

                        pol1.X = xa; pol2.X = xb;
                        dc0.DrawLine(iPen, pol1, pol2);
                        xa = xb + dash1;
                    }
                    while (xa < vec1[j1 + 1]);
                }
            }
        }

        /// <summary>
        /// Same staggered dashed rows as arenile, for shape ist read from ViewQ with all its parts:
        /// part 0 is the outline, later parts are holes. Within a span, runs stop at each hole
        /// entry and resume, snapped back onto the dash grid, at the matching exit. lst 0 maps with
        /// the ViewQ view settings, any other value with the Print settings. nVertices is the
        /// shape's total vertex count and closes the last part.
        /// </summary>
        public void arenile1(Graphics dc0, Pen iPen, int nVertices, float dash0, float dash1, float dist_linee, float offset, int ist, int lst)
        {
            char[] delimiterChars = { ',', '/' };
            int count = ViewQ.vectShapesA[ist].nParts;
            int[] pointer = new int[count + 1];
            int kountA = 0;
            if (count > 1)
            {
                // Parts_string lists each part's first vertex index, split on ',' or '/'; example
                // "0,12,20" with nVertices 30 gives parts 0..11, 12..19 and 20..29. Only the first
                // nParts words are parsed.
                string[] words = ViewQ.vectShapesA[ist].Parts_string.Split(delimiterChars);
                for (int i = 0; i < count; i++)
                    pointer[i] = Int32.Parse(words[i]);
            }
            else
                pointer[0] = 0;

            // Sentinel so that pointer[ih + 1] - pointer[ih] gives every part's vertex count, the
            // last one included.
            pointer[count] = nVertices;
            int[] nvert = new int[count + 1];
            areaInt[] areaAA = new areaInt[count + 1];

            int kount = 0;
            Point[] poly = new Point[1];
            PointF[] poly1 = new PointF[1]; // interpolato
            PointF[] poly2 = new PointF[1]; // modificato
            float X1 = 0;
            float X2 = 0;
            float Y1 = 0;
            float Y2 = 0;

            int Xoff = 0;
            int Yoff = 0;
            float scalaX = 0;
            float scalaY = 0;
            // Both transforms map a vertex as (PA - ViewQ.Xmin or ViewQ.Ymin) * scale + origin;
            // lst only chooses whose scale and origin.
            if (lst == 0)
            {
                Xoff = ViewQ.Xoff;
                Yoff = ViewQ.Yoff;
                scalaX = ViewQ.scalaX;
                scalaY = ViewQ.scalaY;
            }
            else
            {
                Xoff = Print.Xorig;
                Yoff = Print.Yorig;
                scalaX = Print.scalaX;
                scalaY = Print.scalaY; 
            }

            // Thinning distance for normalize: 2 units in general and 0.5 for lst 1; any other
            // nonzero lst uses the Print transform with the thinning of 2.
            float interp = 2f;
            if (lst == 1) interp = 0.5f;
            //outlines
            for (int ih = 0; ih < 1; ih++)
            {
                // This loop runs for part 0 only; its thinned points go to poly2 and its box to
                // areaAA[0].
                int nvertO = ViewQ.vectShapesA[ist].pntPA + pointer[ih];

                int nn = pointer[ih + 1] - pointer[ih];
                poly = new Point[nn];

                for (int ipt = 0; ipt < nn; ipt++)
                {
                    // Example: X 1050 with ViewQ.Xmin 1000, scalaX 0.5 and Xoff 20 maps to (int)25
                    // + 20 = 45; the cast truncates toward zero.
                    poly[ipt].X = (int)((ViewQ.PA[nvertO].X - ViewQ.Xmin) * scalaX) + Xoff;
                    poly[ipt].Y = (int)((ViewQ.PA[nvertO].Y - ViewQ.Ymin) * scalaY) + Yoff;
                    nvertO++;
                }

                normalize(poly, ref poly1, interp, ist);
                kount = poly1.Length;

                poly2 = new PointF[kount];

                // poly2 is indexed from pointer[0], which for a single-part shape is 0.
                nvertO = pointer[ih];
                areaAA[ih].ipnt = nvertO;
                areaAA[ih].nPoints = kount;
                for (int i = 0; i < kount; i++)
                    poly2[i + nvertO] = poly1[i];
                X1 = poly2[nvertO].X;
                X2 = poly2[nvertO].X;
                Y1 = poly2[nvertO].Y;
                Y2 = poly2[nvertO].Y;
                for (int i = 1; i < kount; i++)
                {
                    int i1 = i + nvertO;
                    if (poly2[i1].X < X1) X1 = poly2[i1].X;
                    if (poly2[i1].X > X2) X2 = poly2[i1].X;
                    if (poly2[i1].Y < Y1) Y1 = poly2[i1].Y;
                    if (poly2[i1].Y > Y2) Y2 = poly2[i1].Y;
                }

                areaAA[ih].Xmin = X1;
                areaAA[ih].Xmax = X2;
                areaAA[ih].Ymin = Y1;
                areaAA[ih].Ymax = Y2;
            }
            // jump
            PointF[] poly3 = new PointF[1]; // interpolato
            // poly4 packs all thinned holes back to back; nVertices is enough because normalize
            // never returns more points than it gets.
            PointF[] poly4 = new PointF[nVertices];
            int kount1 = 0;
            if (count != 1)
            {
                int nvertO1 = 0;
                for (int ih = 1; ih < count; ih++)
                {
                    int nvertO = ViewQ.vectShapesA[ist].pntPA + pointer[ih];

                    int nn = pointer[ih + 1] - pointer[ih];
                    poly = new Point[nn];

                    for (int ipt = 0; ipt < nn; ipt++)
                    {
                        poly[ipt].X = (int)((ViewQ.PA[nvertO].X - ViewQ.Xmin) * scalaX) + Xoff;
                        poly[ipt].Y = (int)((ViewQ.PA[nvertO].Y - ViewQ.Ymin) * scalaY) + Yoff;
                        nvertO++;
                    }

                    normalize(poly, ref poly1, interp, ist);
                    kount = poly1.Length;

                    // ipnt is each hole's start in poly4 and nPoints its length; nvertO1 advances
                    // by that length.
                    areaAA[ih].ipnt = nvertO1;
                    areaAA[ih].nPoints = kount;

                    for (int i = 0; i < kount; i++)
                    {
                        poly4[i + nvertO1] = poly1[i];
                    }

                    X1 = poly4[nvertO1].X;
                    X2 = poly4[nvertO1].X;
                    Y1 = poly4[nvertO1].Y;
                    Y2 = poly4[nvertO1].Y;
                    for (int i = 1; i < kount; i++)
                    {
                        int i1 = i + nvertO1;
                        if (poly4[i1].X < X1) X1 = poly4[i1].X;
                        if (poly4[i1].X > X2) X2 = poly4[i1].X;
                        if (poly4[i1].Y < Y1) Y1 = poly4[i1].Y;
                        if (poly4[i1].Y > Y2) Y2 = poly4[i1].Y;
                    }

                    areaAA[ih].Xmin = X1;
                    areaAA[ih].Xmax = X2;
                    areaAA[ih].Ymin = Y1;
                    areaAA[ih].Ymax = Y2;

                    nvertO1 += kount;
                }

                // Sentinel start after the last hole, so the hole loop below can take kount2 =
                // areaAA[i0 + 1].ipnt - areaAA[i0].ipnt for the last hole too.
                areaAA[count].ipnt = nvertO1;
            }

            //  end interp poly4
            float ymin = areaAA[0].Ymin;
            float ymax = areaAA[0].Ymax;
            float xmin = areaAA[0].Xmin;
            float xmax = areaAA[0].Xmax;

            float x1 = 0;
            float x2 = 0;
            float y1 = 0;
            float y2 = 0;
            float xi = 0;
            float[] vec = new float[20];
            float[] vec1 = new float[20];
            int[] vec2 = new int[20];
            int k = 0;
            int isRow = 0;

            float y3 = ymin;
            // vec3/vec4/vec5 hold the hole crossings of one span, at most one per vertex.
            kountA = nVertices;
            float[] vec3 = new float[kountA];
            float[] vec4 = new float[kountA];
            int[] vec5 = new int[kountA];
            float offset_line = 0;

            while (true)
            {
                y3 += dist_linee;
                offset_line += offset;
                // Rows are bounded by the outline's box only.
                if (y3 >= areaAA[0].Ymax) return;

                k = 0;
                kount = areaAA[0].nPoints;
                // Crossings come from the outline, the first areaAA[0].nPoints points of poly2,
                // with the same half-open rule as arenile; rows with an odd count or more than 18
                // crossings are skipped.
                for (int j = 0; j < kount - 1; j++)
                {
                    if (poly2[j].Y > poly2[j + 1].Y)
                    {
                        if ((y3 < poly2[j].Y) && (y3 >= poly2[j + 1].Y))
                            k += 1;
                    }
                    if (poly2[j].Y < poly2[j + 1].Y)
                    {
                        if ((y3 < poly2[j + 1].Y) && (y3 >= poly2[j].Y))
                            k += 1;
                    }
                }

                int k0 = k / 2;
                if (2 * k0 < k)
                    continue;
                if (k > 18)
                    continue;

                isRow += 1;

                int k1 = 0;

                k1 = 0;
                for (int j = 0; j < kount - 1; j++)
                {
                    if (poly2[j].Y > poly2[j + 1].Y)
                    {
                        if ((y3 < poly2[j].Y) && (y3 >= poly2[j + 1].Y))
                        {
                            x1 = poly2[j].X;
                            x2 = poly2[j + 1].X;
                            y1 = poly2[j + 1].Y;
                            y2 = poly2[j].Y;
                            xi = (y3 - y1) * (x1 - x2) / (y2 - y1) + x2;
                            vec[k1] = xi;
                            k1++;
                        }
                    }
                    else
                    {
                        if ((poly2[j].Y < poly2[j + 1].Y) && (y3 < poly2[j + 1].Y) && (y3 >= poly2[j].Y))
                        {
                            x1 = poly2[j].X;
                            x2 = poly2[j + 1].X;
                            y1 = poly2[j + 1].Y;
                            y2 = poly2[j].Y;
                            xi = (y3 - y1) * (x1 - x2) / (y2 - y1) + x2;
                            vec[k1] = xi;
                            k1++;
                        }
                        if (k1 >= 18) break;
                    }
                }

                // sorting

                for (int j = 0; j < k1; j++) vec2[j] = 0;
                for (int j = 0; j < k1; j++)
                {
                    int l1 = 0;
                    l1 = 0;
                    for (; l1 < k1; l1++)
                        if (vec2[l1] == 0) { xmin = vec[l1]; break; }

                    int l2 = 0;
                    for (int l = 0; l < k1; l++)
                    {
                        if (l != l1 && xmin > vec[l] && vec2[l] == 0)
                        {
                            xmin = vec[l];
                            l2 = l;
                        }
                        if (l == l1) l2 = l;
                    }

                    vec1[j] = vec[l2];
                    vec2[l2] = 1;
                }

                int j3 = (k1 + 1) / 2;

                float xa = 0;
                float xb = 0;
                float xc = 0;

                float dash = dash0 + dash1;
                PointF pol1 = new PointF(xa, y3);
                PointF pol2 = new PointF(xb, y3);

                for (int j = 0; j < j3; j++)
                {
                    int j1 = 2 * j;
                    xa = vec1[j1];
                    // x5 is this row's grid origin, shared by the snap at the span start and the
                    // snaps after each hole.
                    float x5 = offset_line;

                    // offset

                    if (x5 < xa)
                    {
                        for (int j5 = 0; j5 < 1000; j5 += 1)
                            if (x5 + j5 * dash >= xa)
                            {
                                xa = x5 + j5 * dash;
                                break;
                            }
                    }

                    if (x5 > xa)
                    {
                        for (int j5 = 0; j5 < 1000; j5 += 1)
                            if (x5 - j5 * dash <= xa)
                            {
                                xa = x5 - (j5 - 1) * dash;
                                break;
                            }
                    }

                    xb = vec1[j1 + 1];
                    if (xa > xb) continue;


                    // With holes, each hole whose box meets the row and the span adds its
                    // crossings to vec3; k5 keeps counting across holes, so crossings of several
                    // holes are merged and sorted together.
                    if (count != 1)
                    {
                        int k5 = 0;
                        for (int i0 = 1; i0 < count; i0++)
                        {
                            // Box test first: a hole is skipped when y3 is outside its Y range or
                            // its X range misses xa to xb.
                            if (areaAA[i0].Ymin > y3) continue;
                            if (areaAA[i0].Ymax < y3) continue;
                            if (xa > areaAA[i0].Xmax) continue;
                            if (xb < areaAA[i0].Xmin) continue;

                            // Copies the hole's packed points out of poly4 to scan them like the
                            // outline.
                            int kount2 = areaAA[i0 + 1].ipnt - areaAA[i0].ipnt;
                            int nvertOBT2 = areaAA[i0].ipnt;

                            poly3 = new PointF[kount2];
                            for (int ipt = 0; ipt < kount2; ipt++)
                            {
                                poly3[ipt] = poly4[ipt + nvertOBT2];
                            }

                            int k2 = 0;
                            // Calcolo intersezioni
                            for (int j2 = 0; j2 < kount2 - 1; j2++)
                            {
                                if (poly3[j2].Y > poly3[j2 + 1].Y)
                                {
                                    if ((y3 < poly3[j2].Y) && (y3 >= poly3[j2 + 1].Y))
                                        k2 += 1;
                                }
                                if (poly3[j2].Y < poly3[j2 + 1].Y)
                                {
                                    if ((y3 < poly3[j2 + 1].Y) && (y3 >= poly3[j2].Y))
                                        k2 += 1;
                                }
                            }

                            if (k2 != 0)
                            {
                                x1 = 0;
                                x2 = 0;
                                y1 = 0;

                                for (int j2 = 0; j2 < kount2 - 1; j2++)
                                {
                                    if (poly3[j2].Y > poly3[j2 + 1].Y)
                                    {
                                        if ((y3 < poly3[j2].Y) && (y3 >= poly3[j2 + 1].Y))
                                        {
                                            x1 = poly3[j2].X;
                                            x2 = poly3[j2 + 1].X;
                                            y1 = poly3[j2 + 1].Y;
                                            xi = (y3 - y1) * (x1 - x2) / (poly3[j2].Y - y1) + x2;
                                            vec3[k5] = xi;
                                            k5++;
                                        }
                                    }
                                    else
                                    {
                                        if ((poly3[j2].Y < poly3[j2 + 1].Y) && (y3 < poly3[j2 + 1].Y) && (y3 >= poly3[j2].Y))
                                        {
                                            x1 = poly3[j2].X;
                                            x2 = poly3[j2 + 1].X;
                                            y1 = poly3[j2 + 1].Y;
                                            xi = (y3 - y1) * (x1 - x2) / (poly3[j2].Y - y1) + x2;
                                            vec3[k5] = xi;
                                            k5++;
                                        }
                                        if (k5 >= kountA) break;
                                    }
                                }
                            }
                            // end carcola
                        }

                        // sorting

                        if (k5 != 0)
                        {
                            for (int j2 = 0; j2 < k5; j2++) vec5[j2] = 0;
                            for (int j2 = 0; j2 < k5; j2++)
                            {
                                int l1 = 0;
                                l1 = 0;
                                for (; l1 < k5; l1++)
                                    if (vec5[l1] == 0) { x1 = vec3[l1]; break; }

                                int l2 = 0;
                                for (int l = 0; l < k5; l++)
                                {
                                    if (l != l1 && x1 > vec3[l] && vec5[l] == 0)
                                    {
                                        x1 = vec3[l];
                                        l2 = l;
                                    }
                                    if (l == l1) l2 = l;
                                }

                                vec4[j2] = vec3[l2];
                                vec5[l2] = 1;
                            }

                            // Sorted hole crossings pair as entry and exit; each pair ends the
                            // current run at its entry and restarts it at its exit. Example: span
                            // 0 to 100 with a hole crossed at 30 and 50: dashes from the snapped
                            // start to 30, then from 50, snapped, onward.
                            int nPairs = k5 / 2;
                            int jj2 = 0;

                            for (int j7 = 0; j7 < nPairs; j7++)
                            {
                                float xi1 = vec4[jj2];
                                do
                                {
                                    xc = xa + dash0;
                                    if (xc > xi1) xc = xi1;

                                    pol1.X = xa; pol2.X = xc;
                                    dc0.DrawLine(iPen, pol1, pol2);
                                    xa = xc + dash1;
                                }
                                while (xa < xi1);

                                // Restart point after the hole, snapped to the same grid as the
                                // span start by the same two searches.
                                xa = vec4[jj2 + 1];
                                if (x5 < xa)
                                {
                                    for (int j5 = 0; j5 < 1000; j5 += 1)
                                        if (x5 + j5 * dash >= xa)
                                        {
                                            xa = x5 + j5 * dash;
                                            break;
                                        }
                                }
                                else if (x5 > xa)
                                {
                                    for (int j5 = 0; j5 < 1000; j5 += 1)
                                        if (x5 - j5 * dash <= xa)
                                        {
                                            xa = x5 - (j5 - 1) * dash;
                                            break;
                                        }
                                }
                                jj2 += 2;
                            }

                            // ultimo
                            for (; ; )
                            {
                                // Final run from the last restart to the span's right end; like
                                // the other runs it draws at least one dash.
                                xc = xa + dash0;
                                if (xc > xb) xc = xb;
                                pol1.X = xa; pol2.X = xc;
                                dc0.DrawLine(iPen, pol1, pol2);
                                xa = xc + dash1;
                                if (xa < xb) continue;
                                break;
                            }
                            // Skips the plain run below, which serves spans with no holes to test
                            // or no hole crossings.
                            continue;
                        }
                    } // nparts

                    // Plain run over the whole span, dash0 dashes with dash1 gaps, the last one
                    // cut at xb.
                    do
                    {
                        xc = xa + dash0;
                        if (xc > xb) xc = xb;

                        pol1.X = xa; pol2.X = xc;
                        dc0.DrawLine(iPen, pol1, pol2);
                        xa = xc + dash1;
                    }
                    while (xa < xb);
                }
            }
        }

        /// <summary>
        /// Converts the integer vertices to PointF and calls the float overload; fewer than three
        /// vertices draw nothing.
        /// </summary>
        public void limiteDiBosco(Pen iPen, Point[] polygon, float width, float dash0, float dash1, float interp, float diam, Graphics dc0, int ist)
        {
            int count = polygon.Length;
            if (count < 3) return;

            PointF[] polyloc = new PointF[count];

            for (int i = 0; i < count; i++)
            {
                polyloc[i].X = polygon[i].X;
                polyloc[i].Y = polygon[i].Y;
            }

            limiteDiBosco(iPen, polyloc, width, dash0, dash1, interp, diam, dc0, ist);
        }

        /// <summary>
        /// Draws a circle of diameter diam at each point resampled every interp units along the
        /// path, after dropping vertices within a tenth of interp of the last kept one. Returns
        /// early under the same length and vertex-count conditions as scarpata.
        /// </summary>
        public void limiteDiBosco(Pen iPen, PointF[] polygon, float width, float dash0, float dash1, float interp, float diam, Graphics dc0, int ist)
        {
            PointF[] poly = new PointF[1];

            int count = polygon.Length;
            if (count < 3) return;

            float len = polyLength(polygon, count);
            if (len < 3 * interp)
                return;

            int maxIpt = 2 * count;
            int kount = 3 * (int)(len / interp);
            if (kount > maxIpt)
                maxIpt = kount;

            PointF[] poly1 = new PointF[maxIpt];

            float resol = 0.1f * interp;

            normalize(polygon, ref poly, resol, ist);

            kount = poly.Length;
            if (kount < 3)
                return;

            int nn = newPoint(poly, ref poly1, interp, maxIpt, ist);

            for (int i = 0; i < nn; i++)
            {
                float X = poly1[i].X;
                float Y = poly1[i].Y;
                // DrawEllipse takes the top-left corner of the bounding square, so each circle
                // lies right of and below its sample point rather than centred on it.
                dc0.DrawEllipse(iPen, X, Y, diam, diam);
            }
        }

        /// <summary>
        /// Dashed rows like arenile1 for shape ist with holes, but at an angle: outline and holes
        /// are rotated so that rows along alpha become horizontal, scanned, and each dash is
        /// rotated back when drawn. alpha is the direction from calcolo_inclinazione plus
        /// inclinazione degrees. There is no stagger: each run starts at its span's left crossing
        /// or at a hole exit.
        /// </summary>
        public void roccia(Graphics dc0, Pen iPen, int nVertices, float dash0, float dash1, float dist_linee, float inclinazione, int ist, int lst)
        {
            char[] delimiterChars = { ',', '/' };
            int count = ViewQ.vectShapesA[ist].nParts;
            int[] pointer = new int[count + 1];

            if (count > 1)
            {
                string[] words = ViewQ.vectShapesA[ist].Parts_string.Split(delimiterChars);
                for (int i = 0; i < count; i++)
                    pointer[i] = Int32.Parse(words[i]);
            }
            else
                pointer[0] = 0;

            pointer[count] = nVertices;

            double alpha = 0;
            // alpha stays 0 when calcolo_inclinazione returns early, for example on an outline of
            // fewer than 10 vertices; the rows then follow inclinazione alone.
            calcolo_inclinazione(ist, ref alpha);

            // alpha is in radians, inclinazione in degrees. Example: alpha 0.6435 (about 36.87
            // degrees) plus inclinazione 10 gives 46.87 degrees, about 0.818 radians.
            double alphaDegr = 180.0 * alpha / Math.PI;
            alphaDegr += inclinazione;
            alpha = Math.PI * alphaDegr / 180.0;
            // Calcolo per partes
            int[] nvert = new int[count + 1];
            areaInt[] areaAA = new areaInt[count + 1];

            int kount = 0;
            Point[] poly = new Point[1];
            PointF[] poly1 = new PointF[1]; // interpolato
            PointF[] poly2 = new PointF[1]; // modificato
            float X1 = 0;
            float X2 = 0;
            float Y1 = 0;
            float Y2 = 0;

            int Xoff = 0;
            int Yoff = 0;
            float scalaX = 0;
            float scalaY = 0;
            if (lst == 0)
            {
                Xoff = ViewQ.Xoff;
                Yoff = ViewQ.Yoff;
                scalaX = ViewQ.scalaX;
                scalaY = ViewQ.scalaY; 
            }
            else
            {
                Xoff = Print.Xorig;
                Yoff = Print.Yorig;
                scalaX = Print.scalaX;
                scalaY = Print.scalaY; 
            }

            // xp is sin alpha and yp is cos alpha; the mapping X' = x cos + y sin, Y' = -x sin + y
            // cos turns direction (cos alpha, sin alpha) into the X axis.
            float xp = (float)Math.Sin(alpha);
            float yp = (float)Math.Cos(alpha);
            float interp = 2f; // hardcoded 
            if (lst == 1) interp = 0.5f;

            //outlines
            for (int ih = 0; ih < 1; ih++)
            {
                int nvertO = ViewQ.vectShapesA[ist].pntPA + pointer[ih];

                int nn = pointer[ih + 1] - pointer[ih];
                poly = new Point[nn];

                for (int ipt = 0; ipt < nn; ipt++)
                {
                    float xv = (ViewQ.PA[nvertO].X - ViewQ.Xmin) * scalaX + Xoff;
                    float yv = (ViewQ.PA[nvertO].Y - ViewQ.Ymin) * scalaY + Yoff;
                    // Rotated device coordinates are truncated to int before thinning.
                    poly[ipt].X = (int)(xv * yp + yv * xp);
                    poly[ipt].Y = (int)(-xv * xp + yv * yp);
                    nvertO++;
                }

                normalize(poly, ref poly1, interp, ist);
                kount = poly1.Length;

                poly2 = new PointF[kount];

                nvertO = pointer[ih];
                areaAA[ih].ipnt = nvertO;
                areaAA[ih].nPoints = kount;
                for (int i = 0; i < kount; i++)
                    poly2[i + nvertO] = poly1[i];
                X1 = poly2[nvertO].X;
                X2 = poly2[nvertO].X;
                Y1 = poly2[nvertO].Y;
                Y2 = poly2[nvertO].Y;
                for (int i = 1; i < kount; i++)
                {
                    int i1 = i + nvertO;
                    if (poly2[i1].X < X1) X1 = poly2[i1].X;
                    if (poly2[i1].X > X2) X2 = poly2[i1].X;
                    if (poly2[i1].Y < Y1) Y1 = poly2[i1].Y;
                    if (poly2[i1].Y > Y2) Y2 = poly2[i1].Y;
                }

                areaAA[ih].Xmin = X1;
                areaAA[ih].Xmax = X2;
                areaAA[ih].Ymin = Y1;
                areaAA[ih].Ymax = Y2;
            }
            // jump
            PointF[] poly3 = new PointF[1]; // interpolato
            PointF[] poly4 = new PointF[nVertices];
            int kount1 = 0;
            if (count != 1)
            {
                int nvertO1 = 0;
                for (int ih = 1; ih < count; ih++)
                {
                    int nvertO = ViewQ.vectShapesA[ist].pntPA + pointer[ih];

                    int nn = pointer[ih + 1] - pointer[ih];
                    poly = new Point[nn];

                    for (int ipt = 0; ipt < nn; ipt++)
                    {
                        float xv = (ViewQ.PA[nvertO].X - ViewQ.Xmin) * scalaX + Xoff;
                        float yv = (ViewQ.PA[nvertO].Y - ViewQ.Ymin) * scalaY + Yoff;
                        poly[ipt].X = (int)(xv * yp + yv * xp);
                        poly[ipt].Y = (int)(-xv * xp + yv * yp);
                        nvertO++;
                    }

                    normalize(poly, ref poly1, interp, ist);
                    kount = poly1.Length;

                    areaAA[ih].ipnt = nvertO1;
                    areaAA[ih].nPoints = kount;

                    for (int i = 0; i < kount; i++)
                    {
                        poly4[i + nvertO1] = poly1[i];
                    }

                    X1 = poly4[nvertO1].X;
                    X2 = poly4[nvertO1].X;
                    Y1 = poly4[nvertO1].Y;
                    Y2 = poly4[nvertO1].Y;
                    for (int i = 1; i < kount; i++)
                    {
                        int i1 = i + nvertO1;
                        if (poly4[i1].X < X1) X1 = poly4[i1].X;
                        if (poly4[i1].X > X2) X2 = poly4[i1].X;
                        if (poly4[i1].Y < Y1) Y1 = poly4[i1].Y;
                        if (poly4[i1].Y > Y2) Y2 = poly4[i1].Y;
                    }

                    areaAA[ih].Xmin = X1;
                    areaAA[ih].Xmax = X2;
                    areaAA[ih].Ymin = Y1;
                    areaAA[ih].Ymax = Y2;

                    nvertO1 += kount;
                }

                areaAA[count].ipnt = nvertO1;
            }

            //  end interp poly4
            float ymin = areaAA[0].Ymin;
            float ymax = areaAA[0].Ymax;
            float xmin = areaAA[0].Xmin;
            float xmax = areaAA[0].Xmax;

            float x1 = 0;
            float x2 = 0;
            float y1 = 0;
            float y2 = 0;
            float xi = 0;
            float[] vec = new float[20];
            float[] vec1 = new float[20];
            int[] vec2 = new int[20];
            int k = 0;
            int isRow = 0;

            float y3 = ymin;
            int kountA = nVertices;
            float[] vec3 = new float[kountA];
            float[] vec4 = new float[kountA];
            int[] vec5 = new int[kountA];

            while (true)
            {
                y3 += dist_linee;
                // Rows run in the rotated frame, from the outline box's Ymin plus dist_linee up to
                // its Ymax.
                if (y3 >= areaAA[0].Ymax) return;

                k = 0;
                kount = areaAA[0].nPoints;
                for (int j = 0; j < kount - 1; j++)
                {
                    if (poly2[j].Y > poly2[j + 1].Y)
                    {
                        if ((y3 < poly2[j].Y) && (y3 >= poly2[j + 1].Y))
                            k += 1;
                    }
                    if (poly2[j].Y < poly2[j + 1].Y)
                    {
                        if ((y3 < poly2[j + 1].Y) && (y3 >= poly2[j].Y))
                            k += 1;
                    }
                }

                int k0 = k / 2;
                if (2 * k0 < k)
                    continue;
                if (k > 18)
                    continue;

                isRow += 1;

                int k1 = 0;

                k1 = 0;
                for (int j = 0; j < kount - 1; j++)
                {
                    if (poly2[j].Y > poly2[j + 1].Y)
                    {
                        if ((y3 < poly2[j].Y) && (y3 >= poly2[j + 1].Y))
                        {
                            x1 = poly2[j].X;
                            x2 = poly2[j + 1].X;
                            y1 = poly2[j + 1].Y;

                            xi = (y3 - y1) * (x1 - x2) / (poly2[j].Y - y1) + x2;
                            vec[k1] = xi;
                            k1++;
                        }
                    }
                    else
                    {
                        if ((poly2[j].Y < poly2[j + 1].Y) && (y3 < poly2[j + 1].Y) && (y3 >= poly2[j].Y))
                        {
                            x1 = poly2[j].X;
                            x2 = poly2[j + 1].X;
                            y1 = poly2[j + 1].Y;

                            xi = (y3 - y1) * (x1 - x2) / (poly2[j].Y - y1) + x2;
                            vec[k1] = xi;
                            k1++;
                        }
                        if (k1 >= 18) break;
                    }
                }

                // sorting

                for (int j = 0; j < k1; j++) vec2[j] = 0;
                for (int j = 0; j < k1; j++)
                {
                    int l1 = 0;
                    l1 = 0;
                    for (; l1 < k1; l1++)
                        if (vec2[l1] == 0) { xmin = vec[l1]; break; }

                    int l2 = 0;
                    for (int l = 0; l < k1; l++)
                    {
                        if (l != l1 && xmin > vec[l] && vec2[l] == 0)
                        {
                            xmin = vec[l];
                            l2 = l;
                        }
                        if (l == l1) l2 = l;
                    }

                    vec1[j] = vec[l2];
                    vec2[l2] = 1;
                }

                int j3 = (k1 + 1) / 2;

                float xa = 0;
                float xb = 0;
                float xc = 0;

                PointF pol1 = new PointF(xa, y3);
                PointF pol2 = new PointF(xb, y3);

                for (int j = 0; j < j3; j++)
                {
                    int j1 = 2 * j;
                    xa = vec1[j1];
                    // No grid snap here, unlike arenile1: dashes start exactly at the span's left
                    // crossing.
                    xb = vec1[j1 + 1];
                    if (xa > xb) continue;

                    if (count != 1)
                    {
                        int k5 = 0;
                        for (int i0 = 1; i0 < count; i0++)
                        {
                            if (areaAA[i0].Ymin > y3) continue;
                            if (areaAA[i0].Ymax < y3) continue;
                            if (xa > areaAA[i0].Xmax) continue;
                            if (xb < areaAA[i0].Xmin) continue;

                            int kount2 = areaAA[i0 + 1].ipnt - areaAA[i0].ipnt;
                            int nvertOBT2 = areaAA[i0].ipnt;

                            poly3 = new PointF[kount2];
                            for (int ipt = 0; ipt < kount2; ipt++)
                            {
                                poly3[ipt] = poly4[ipt + nvertOBT2];
                            }

                            int k2 = 0;
                            // Calcolo intersezioni
                            for (int j2 = 0; j2 < kount2 - 1; j2++)
                            {
                                if (poly3[j2].Y > poly3[j2 + 1].Y)
                                {
                                    if ((y3 < poly3[j2].Y) && (y3 >= poly3[j2 + 1].Y))
                                        k2 += 1;
                                }
                                if (poly3[j2].Y < poly3[j2 + 1].Y)
                                {
                                    if ((y3 < poly3[j2 + 1].Y) && (y3 >= poly3[j2].Y))
                                        k2 += 1;
                                }
                            }

                            if (k2 != 0)
                            {
                                x1 = 0;
                                x2 = 0;
                                y1 = 0;

                                for (int j2 = 0; j2 < kount2 - 1; j2++)
                                {
                                    if (poly3[j2].Y > poly3[j2 + 1].Y)
                                    {
                                        if ((y3 < poly3[j2].Y) && (y3 >= poly3[j2 + 1].Y))
                                        {
                                            x1 = poly3[j2].X;
                                            x2 = poly3[j2 + 1].X;
                                            y1 = poly3[j2 + 1].Y;

                                            xi = (y3 - y1) * (x1 - x2) / (poly3[j2].Y - y1) + x2;
                                            vec3[k5] = xi;
                                            k5++;
                                        }
                                    }
                                    else
                                    {
                                        if ((poly3[j2].Y < poly3[j2 + 1].Y) && (y3 < poly3[j2 + 1].Y) && (y3 >= poly3[j2].Y))
                                        {
                                            x1 = poly3[j2].X;
                                            x2 = poly3[j2 + 1].X;
                                            y1 = poly3[j2 + 1].Y;

                                            xi = (y3 - y1) * (x1 - x2) / (poly3[j2].Y - y1) + x2;
                                            vec3[k5] = xi;
                                            k5++;
                                        }
                                        if (k5 >= kountA) break;
                                    }
                                }
                            }
                            // end carcola
                        }

                        // sorting

                        if (k5 != 0)
                        {
                            for (int j2 = 0; j2 < k5; j2++) vec5[j2] = 0;
                            for (int j2 = 0; j2 < k5; j2++)
                            {
                                int l1 = 0;
                                l1 = 0;
                                for (; l1 < k5; l1++)
                                    if (vec5[l1] == 0) { x1 = vec3[l1]; break; }

                                int l2 = 0;
                                for (int l = 0; l < k5; l++)
                                {
                                    if (l != l1 && x1 > vec3[l] && vec5[l] == 0)
                                    {
                                        x1 = vec3[l];
                                        l2 = l;
                                    }
                                    if (l == l1) l2 = l;
                                }

                                vec4[j2] = vec3[l2];
                                vec5[l2] = 1;
                            }

                            int nPairs = k5 / 2;
                            int jj2 = 0;
                            for (int j7 = 0; j7 < nPairs; j7++)
                            {
                                float xi1 = vec4[jj2];

                                do
                                {
                                    xc = xa + dash0;
                                    if (xc > xi1) xc = xi1;

                                    // Inverse of the earlier rotation: X = x' cos - y' sin, Y = x'
                                    // sin + y' cos. Example at alpha 90 degrees: rotated point (0,
                                    // -10) maps back to (10, 0), which the forward mapping had
                                    // sent to (0, -10).
                                    pol1.X = xa * yp - y3 * xp;
                                    pol1.Y = xa * xp + y3 * yp;
                                    pol2.X = xc * yp - y3 * xp;
                                    pol2.Y = xc * xp + y3 * yp;
                                    dc0.DrawLine(iPen, pol1, pol2);

                                    xa = xc + dash1;
                                }
                                while (xa < xi1);

                                // After a hole the run restarts exactly at the exit crossing,
                                // again without snapping.
                                xa = vec4[jj2 + 1];
                                jj2 += 2;
                            }

                            // ultimo
                            for (; ; )
                            {
                                xc = xa + dash0;
                                if (xc > xb) xc = xb;

                                pol1.X = xa * yp - y3 * xp;
                                pol1.Y = xa * xp + y3 * yp;
                                pol2.X = xc * yp - y3 * xp;
                                pol2.Y = xc * xp + y3 * yp;
                                dc0.DrawLine(iPen, pol1, pol2);
                                xa = xc + dash1;
                                if (xa < xb) continue;
                                break;
                            }
                            continue;
                        }
                    } // nparts

                    do
                    {
                        xc = xa + dash0;
                        if (xc > xb) xc = xb;

                        pol1.X = xa * yp - y3 * xp;
                        pol1.Y = xa * xp + y3 * yp;
                        pol2.X = xc * yp - y3 * xp;
                        pol2.Y = xc * xp + y3 * yp;
                        dc0.DrawLine(iPen, pol1, pol2);
                        xa = xc + dash1;
                    }
                    while (xa < xb);
                }
            }
        }


        /// <summary>
        /// Estimates a direction for area ist: samples its first part, gives each sample the
        /// elevation of the nearest nearby contour, and sets alphaR to the angle of the vector from
        /// the lowest to the highest sample. alphaR keeps its incoming value on every early return.
        /// </summary>
        private void calcolo_inclinazione(int ist, ref double alphaR)
        {
            // Calcolo espositura
            char[] delimiterChars = { ',', '/' };

            CultureInfo ci = new CultureInfo("en-US", false);
            NumberFormatInfo nfi = ci.NumberFormat;

            int count = ViewQ.vectShapesA[ist].nParts;
            int nvert = ViewQ.vectShapesA[ist].nVertices;
            int[] pointer = new int[count + 1];
            if (count > 1)
            {
                string[] words = ViewQ.vectShapesA[ist].Parts_string.Split(delimiterChars);
                for (int i = 0; i < count; i++)
                    pointer[i] = Int32.Parse(words[i]);
            }
            else
                pointer[0] = 0;

            pointer[count] = nvert;

            // Only the first part is sampled; outlines of fewer than 10 vertices return at once.
            int nSimb2 = ViewQ.vectShapesA[ist].pntPA + pointer[0]; // first part
            int nsim2 = pointer[1] - pointer[0];
            if (nsim2 < 10) return;

            // incre is the smallest step that keeps at most about 100 samples, ceil(nsim2 / 100).
            // Example: 250 vertices give incre 3 and 250 / 3 = 83 samples.
            int incre = 1;
            while (true)
            {
                if (nsim2 - 100 * incre <= 0) break;
                incre += 1;
            }

            nsim2 = nsim2 / incre;
            Point[] poly2 = new Point[nsim2];
            // Samples stay in raw ViewQ.PA coordinates, with no view or print mapping; they are
            // compared directly with PointA/PointB and PL vertices.
            for (int ipt = 0; ipt < nsim2; ipt++)
            {
                poly2[ipt].X = ViewQ.PA[nSimb2].X;
                poly2[ipt].Y = ViewQ.PA[nSimb2].Y;
                nSimb2 += incre;
            }

            int[] quote = new int[nsim2];
            Point Origine = new Point(0, 0);
            int kt2 = 300;
            int[] vec1 = new int[kt2];
            int[] vec2 = new int[kt2];

            for (int ipt = 0; ipt < nsim2; ipt++)
            {
                Origine.X = poly2[ipt].X;
                Origine.Y = poly2[ipt].Y;
                int itot = 0;
                // Collects up to kt2 shapes whose symbol code contains one of four fixed
                // substrings and whose PointA/PointB box contains the sample.
                for (int i = 0; i < ViewQ.nShapes; i++)
                {
                    int nSim=ViewQ.vectShapes[i].pntSimb;
                    if (ViewQ.vectS[nSim].codice.Contains("1L000CD") ||
                       ViewQ.vectS[nSim].codice.Contains("1L000CI") ||
                       ViewQ.vectS[nSim].codice.Contains("1L000DI") ||
                       ViewQ.vectS[nSim].codice.Contains("1L000II"))
                    {
                        // X must lie between PointA.X and PointB.X with PointA as the low end; for
                        // Y either order of the two points is accepted.
                        if ((Origine.X >= ViewQ.vectShapes[i].PointA.X) && (Origine.X <= ViewQ.vectShapes[i].PointB.X))
                        {
                            if (ViewQ.vectShapes[i].PointA.Y < ViewQ.vectShapes[i].PointB.Y)
                            {
                                if (Origine.Y < ViewQ.vectShapes[i].PointA.Y) continue;
                                if (Origine.Y > ViewQ.vectShapes[i].PointB.Y) continue;
                            }
                            else
                            {
                                if (Origine.Y > ViewQ.vectShapes[i].PointA.Y) continue;
                                if (Origine.Y < ViewQ.vectShapes[i].PointB.Y) continue;
                            }

                            vec1[itot] = i;
                            itot++;
                            // Reaching 300 candidates shows a message box and ends the whole
                            // calculation, leaving alphaR unchanged.
                            if (itot == kt2)
                            {
                                MessageBox.Show("superato limite vettore ipt :" + kt2.ToString() + " per area " + ist.ToString());
                                break;
                            }
                        }
                    }
                }

                if (itot == kt2)
                    return;

                // Half side of the square window around the sample. A contour counts as near only
                // if one of its vertices falls strictly inside this square. Otherwise it is marked
                // as -index - 1, which is negative for index 0 too.
                int dim = 30; // semilato
                int xmin = Origine.X - dim;
                int ymin = Origine.Y - dim;
                int xmax = Origine.X + dim;
                int ymax = Origine.Y + dim;
                int nint = 0;

                for (int i = 0; i < itot; i++)
                {
                    int nSim=vec1[i];
                    int nvert1 = ViewQ.vectShapes[nSim].nVertices;
                    int nvert2 = ViewQ.vectShapes[nSim].pntpL;

                    int j = 0;
                    for (j=0; j<nvert1; j++)
                    {
                        int ntot = 0;
                        if ((ViewQ.PL[nvert2].X > xmin) && (ViewQ.PL[nvert2].X < xmax))
                            ntot += 1;
                        if ((ViewQ.PL[nvert2].Y > ymin) && (ViewQ.PL[nvert2].Y < ymax))
                            ntot += 1;

                        if (ntot == 2)
                            break;
                        nvert2 += 1;
                    }

                    if (j < nvert1)
                        nint += 1;
                    else
                        vec1[i] = -nSim - 1;
                }

                // With no nearby candidate for this sample the calculation ends without setting
                // alphaR.
                if (nint == 0)
                    return;

                int[] dist = new int[itot];
                for (int i = 0; i < itot; i++)
                {
                    int nSim = vec1[i];
                    vec2[i] = 0;
                    dist[i] = int.MaxValue;
                    if (nSim >= 0)
                    {
                        // The elevation string is parsed with en-US rules so a '.' decimal
                        // separator works whatever the user's locale, then truncated to int. A
                        // zero elevation is treated as no value and keeps dist at int.MaxValue.
                        vec2[i] = (int)float.Parse(ViewQ.vectShapes[nSim].quota, nfi);
                        if (vec2[i] == 0) continue;
                        int nvert1 = ViewQ.vectShapes[nSim].nVertices;
                        int nvert2 = ViewQ.vectShapes[nSim].pntpL;

                        // Squared integer distance from the sample to each vertex; dist[i] keeps
                        // the smallest. Example: sample (0,0) with vertices (3,4) and (6,0) gives
                        // 25 and 36, so 25.
                        int[] dist2 = new int[nvert1];
                        for (int j = 0; j < nvert1; j++)
                        {
                            int xx1 = ViewQ.PL[nvert2].X - Origine.X;
                            int yy1 = ViewQ.PL[nvert2].Y - Origine.Y;
                            dist2[j] = xx1 * xx1 + yy1 * yy1;
                            nvert2 += 1;
                        }

                        int jist = dist2[0];
                        for (int j = 1; j < nvert1; j++)
                            if (jist > dist2[j]) jist = dist2[j];

                        dist[i] = jist;
                    }
                }

                // j1 is the first candidate still marked near; the message branch returns when
                // none is found.
                int j1 = 0;
                for (j1 = 0; j1 < itot; j1++)
                {
                    if (vec1[j1] >= 0)
                        break;
                }

                if (j1 == itot)
                {
                    MessageBox.Show("area " + ist.ToString() + " anomala " + ipt.ToString() + " " + nint.ToString() + " " + nsim2.ToString() + " " + nvert.ToString());
                    return;
                }
                // Nearest near candidate by squared distance, ties keeping the earlier one.
                // Candidates with zero elevation keep dist at int.MaxValue and win only when
                // nothing closer exists, giving the sample the value 0.
                int dist3 = dist[j1];
                int j2 = j1;
                for (int j = j1; j < itot; j++)
                {
                    if ((vec1[j] >= 0) && (dist3 > dist[j]))
                    {
                        dist3 = dist[j];
                        j2 = j;
                    }
                }
                quote[ipt] = vec2[j2];
            }

            // First sample with the lowest value and first with the highest; ii and jj are their
            // indices.
            int val1 = quote[0];
            int ii= 0;
            int val2 = quote[0];
            int jj = 0;
            for (int i = 0; i < nsim2; i++)
            {
                if (val1 > quote[i])
                { val1 = quote[i]; ii = i; }
                if (val2 < quote[i])
                { val2 = quote[i]; jj = i; }
            }

            int xa = poly2[ii].X;
            int ya = poly2[ii].Y;
            int xb = poly2[jj].X;
            int yb = poly2[jj].Y;
            int xab = xb - xa;
            int yab = yb - ya;
            int xab1 = xab;
            if (xab<0)
                xab1=-xab;

            // When the two samples are less than 5 units apart in X, alphaR is set to pi / 2
            // instead; this also covers all samples having one value, where ii and jj are both 0.
            if (xab1 < 5)
            {// assenza pendenza
                alphaR = Math.PI/2;
                return;
            }
            // Example: lowest sample at (100, 200), highest at (140, 230): xab 40, yab 30, alphaR
            // = atan2(30, 40) = 0.6435 radians.
            alphaR = Math.Atan2(yab, xab);
        }


        /// <summary>
        /// Least-squares slope of Y on X, returned in AA.
        /// </summary>
        private void regress( Point[]poly2, ref float AA, int ist)
        {
            int count = poly2.Length;
            float S4 = 0;
            float S5 = 0;
            for (int i = 0; i < count; i++)
            {
                S4 += poly2[i].X;
                S5 += poly2[i].Y;
            }

            float S6 = 0;
            int i1 = 0;
            for (i1 = 0; i1 < count; i1++)
            {
                S6 += poly2[i1].X * poly2[i1].X;
            }

            float S7 = 0;
            for (int i = 0; i < count; i++)
            {
                S7 += poly2[i].X * poly2[i].Y;
            }

            // AA = (n * Sxy - Sx * Sy) / (n * Sxx - Sx * Sx). Example: (0,1), (1,3), (2,5) give
            // (39 - 27) / (15 - 9) = 2. If all points share one X the denominator is 0 and the
            // float result is infinite or NaN.
            AA = (count * S7 - S4 * S5) / (count * S6 - S4 * S4);
        }




        /// <summary>
        /// Dashed rows over shape ist at a fixed angle, cutting around part 1 as its only hole. The
        /// outline is mapped with the view or print transform, thinned, rotated so rows become
        /// horizontal, scanned, and each dash rotated back. A span crossed by the hole twice loses
        /// one gap, four times two gaps; each restart after a hole snaps to a dash grid from 0.
        /// </summary>
        public void roccia22(Graphics dc0, Pen iPen, int nVertices, float dash0, float dash1, float dist_linee, float inclinazione, int ist, int lst)
        {
            char[] delimiterChars = { ',', '/' };
            CultureInfo UScultura = new CultureInfo("en-US", false);
            NumberFormatInfo UsMode = UScultura.NumberFormat;

            int count = ViewQ.vectShapesA[ist].nParts;
            int[] pointer = new int[count + 1];
            if (count > 1)
            {
                string[] words = ViewQ.vectShapesA[ist].Parts_string.Split(delimiterChars);
                for (int i = 0; i < count; i++)
                    pointer[i] = Int32.Parse(words[i]);
            }
            else
                pointer[0] = 0;

            pointer[count] = nVertices;

            int nSim = 0;
            Point[] polyC = new Point[1];
            int[] quote1 = new int[1];

            for (int ih = 0; ih < 1; ih++)
            {
                nSim = ViewQ.vectShapesA[ist].pntPA + pointer[ih];
                int nsim1 = pointer[ih + 1] - pointer[ih];

                polyC = new Point[nsim1];
                quote1 = new int[nsim1];

                for (int ipt = 0; ipt < nsim1; ipt++)
                {
                    polyC[ipt].X = ViewQ.PA[nSim].X;
                    polyC[ipt].Y = ViewQ.PA[nSim].Y;
                    nSim += 1;
                }
            }

            // AA stays 0, so alpha ends as minus inclinazione in radians; example: inclinazione 30
            // gives alpha -0.5236, rows along (0.866, -0.5).
            float AA = 0;
            double alpha = Math.Atan(AA);
            double AlphaDegr = 180 * alpha / Math.PI;

            AlphaDegr -= inclinazione;

            alpha = Math.PI * AlphaDegr / 180;

            // Lettura e riscalatura principale
            int count1 = pointer[1]-pointer[0];
            Point[] poly2 = new Point[count1];

            nSim = ViewQ.vectShapesA[ist].pntPA + pointer[0];

            int Xoff = 0;
            int Yoff = 0;
            float scalaX = 0;
            float scalaY = 0;
            if (lst == 0)
            {
                Xoff = ViewQ.Xoff;
                Yoff = ViewQ.Yoff;
                scalaX = ViewQ.scalaX;
                scalaY = ViewQ.scalaY; 
            }
            else
            {
                Xoff = Print.Xorig;
                Yoff = Print.Yorig;
                scalaX = Print.scalaX;
                scalaY = Print.scalaY; 
            }

            // Outline part 0 is mapped to device coordinates and truncated before rotation, unlike
            // roccia, which rotates before truncating.
            for (int ii = 0; ii < count1; ii++)
            {
                poly2[ii].X = (int)((ViewQ.PA[nSim].X - ViewQ.Xmin) * scalaX) + Xoff;
                poly2[ii].Y = (int)((ViewQ.PA[nSim].Y - ViewQ.Ymin) * scalaY) + Yoff;

                nSim++;
            }

            PointF[] poly = new PointF[1];
            PointF[] poly1 = new PointF[1];

            float resol = 1f;
            // Thinned at 1 unit, then rotated in float into poly1.
            normalize(poly2, ref poly, resol, ist);
            int count2 = poly.Length;
            float sena = (float)Math.Sin(alpha);
            float cosa = (float)Math.Cos(alpha);

            poly1 = new PointF[count2];
            for (int ii = 0; ii < count2; ii++)
            {
                poly1[ii].X = poly[ii].X *cosa + poly[ii].Y * sena;
                poly1[ii].Y = -poly[ii].X * sena + poly[ii].Y * cosa;
            }

            nSim = 0;
            float xx1 = poly1[nSim].X;
            float xx2 = poly1[nSim].X;
            float yy1 = poly1[nSim].Y;
            float yy2 = poly1[nSim].Y;
            for (int i = 1; i < count2; i++)
            {
                if (poly1[i].X < xx1) xx1 = poly1[i].X;
                if (poly1[i].X > xx2) xx2 = poly1[i].X;
                if (poly1[i].Y < yy1) yy1 = poly1[i].Y;
                if (poly1[i].Y > yy2) yy2 = poly1[i].Y;
            }

            // Only areaAA[0] is filled; the single hole stays in poly with count3 points instead
            // of in areaAA.
            int[] nvert = new int[count + 1];
            areaInt[] areaAA = new areaInt[count + 1];

            areaAA[0].ipnt = 0;
            areaAA[0].nPoints = count2;
            areaAA[0].Xmin = xx1;
            areaAA[0].Xmax = xx2;
            areaAA[0].Ymin = yy1;
            areaAA[0].Ymax = yy2;

            // secondo
            int count3 = 0;
            Point[] poly8 = new Point[1];
            // The hole outline uses the same transform as the outline. The filtered hole is left
            // in poly, rotated like the outline.
            if (count>1)
            {
                // Only part 1 is read, even for shapes with more parts.
                for (int ih = 1; ih < 2; ih++)
                {
                    nSim = ViewQ.vectShapesA[ist].pntPA + pointer[ih];
                    int count4 = pointer[ih+1] - pointer[ih];
                    poly8 = new Point[count4];
                    for (int ii = 0; ii < count4; ii++)
                    {
                        poly8[ii].X = (int)((ViewQ.PA[nSim].X - ViewQ.Xmin) * scalaX) + Xoff;
                        poly8[ii].Y = (int)((ViewQ.PA[nSim].Y - ViewQ.Ymin) * scalaY) + Yoff;

                        nSim += 1;
                    }
                }

                float resol2 = 2f;
                normalize(poly8, ref poly, resol2, ist);
                count3 = poly.Length;
                for (int ii = 0; ii < count3; ii++)
                {
                    float xv = poly[ii].X;
                    poly[ii].X = xv * cosa + poly[ii].Y * sena;
                    poly[ii].Y = -xv * sena + poly[ii].Y * cosa;
                }
            }

            float ymin = areaAA[0].Ymin;
            float ymax = areaAA[0].Ymax;
            float xmin = areaAA[0].Xmin;
            float xmax = areaAA[0].Xmax;

            float x3 = 0;
            float x4 = 0;
            float y333 = 0;
            float xi = 0;

            float[] vec = new float[20];
            float[] vec1 = new float[20];
            int[] vec2 = new int[20];
            int k = 0;
            int isRow = 0;

            float y33 = ymin;
            float yA = 0;
            // dist_line stays 0, so the restart after a hole snaps to multiples of dash from 0,
            // while the span start itself is not snapped. Example: dash 5 and a hole exit at 12
            // give a restart at 15.
            float dist_line = 0;
            float dash = dash0 + dash1;
            PointF pol1 = new PointF(0, y33) ;
            PointF pol2 = new PointF(0, y33);

            while (true)
            {
                y33 += dist_linee;
                if (y33 >= areaAA[0].Ymax)
                    return;

                k = 0;
                // count now holds the outline's thinned point count and no longer the part count.
                count = areaAA[0].nPoints;
                PointF[] poly9 = poly1;

                for (int j = 0; j < count - 1; j++)
                {
                    if (poly9[j].Y > poly9[j + 1].Y)
                    {
                        if ((y33 < poly9[j].Y) && (y33 >= poly9[j + 1].Y))
                            k += 1;
                    }
                    if (poly9[j].Y < poly9[j + 1].Y)
                    {
                        if ((y33 < poly9[j + 1].Y) && (y33 >= poly9[j].Y))
                            k += 1;
                    }
                }

                int k0 = k / 2;
                if (2 * k0 < k)
                    continue;
                if (k > 18)
                    continue;

                isRow += 1;

                int k1 = 0;

                k1 = 0;
                for (int j = 0; j < count - 1; j++)
                {
                    if (poly9[j].Y > poly9[j + 1].Y)
                    {
                        if ((y33 < poly9[j].Y) && (y33 >= poly9[j + 1].Y))
                        {
                            x3 = poly9[j].X;
                            x4 = poly9[j + 1].X;
                            y333 = poly9[j + 1].Y;
                            yA = poly9[j].Y;

                            xi = (y33 - y333) * (x3 - x4) / (yA - y333) + x4;

                            vec[k1] = xi;
                            k1++;
                        }
                    }
                    else
                    {
                        if ((poly9[j].Y < poly9[j + 1].Y) && (y33 < poly9[j + 1].Y) && (y33 >= poly9[j].Y))
                        {
                            x3 = poly9[j].X;
                            x4 = poly9[j + 1].X;
                            y333 = poly9[j + 1].Y;
                            yA = poly9[j].Y;

                            xi = (y33 - y333) * (x3 - x4) / (yA - y333) + x4;

                            vec[k1] = xi;
                            k1++;
                        }
                        if (k1 >= 13) break;
                    }
                }

                for (int j = 0; j < k1; j++) vec2[j] = 0;

                for (int j = 0; j < k1; j++)
                {
                    int l1 = 0;
                    l1 = 0;
                    for (; l1 < k1; l1++)
                        if (vec2[l1] == 0) { xmin = vec[l1]; break; }

                    int l2 = 0;
                    for (int l = 0; l < k1; l++)
                    {
                        if (l != l1 && xmin > vec[l] && vec2[l] == 0)
                        {
                            xmin = vec[l];
                            l2 = l;
                        }
                        if (l == l1) l2 = l;
                    }

                    vec1[j] = vec[l2];
                    vec2[l2] = 1;
                }

                int j3 = (k1 + 1) / 2;

                float xa = 0;
                float xb = 0;
                float xc = 0;

                for (int j = 0; j < j3; j++)
                {
                    int j1 = 2 * j;
                    xa = vec1[j1];
                    xb = vec1[j1 + 1];
                    if (xa > xb) continue;

                    // k counts the hole's crossings on this row, then those within this span. Zero
                    // means the span is drawn whole.
                    k = 0;
                    int i2 = 0;
                    for (i2 = 0; i2 < count3 - 1; i2++)
                    {
                        if (poly[i2].Y > poly[i2 + 1].Y)
                        {
                            if ((y33 < poly[i2].Y) && (y33 >= poly[i2 + 1].Y))
                                k += 1;
                        }
                        if (poly[i2].Y < poly[i2 + 1].Y)
                        {
                            if ((y33 < poly[i2 + 1].Y) && (y33 >= poly[i2].Y))
                                k += 1;
                        }
                    }

                    // Keeps only hole crossings inside xa to xb, sorted. Two draw from xa to the
                    // entry and from the snapped exit to xb; four do so twice. Any other nonzero
                    // count leaves this span undrawn, and zero falls through to the whole-span run
                    // below.
                    if (k != 0)
                    {
                        k1 = 0;
                        float[] polyC4 = new float[20];
                        float[] polyC5 = new float[20];
                        int[] polyC6 = new int[20];
                        for (i2 = 0; i2 < count3 - 1; i2++)
                        {
                            if (poly[i2].Y > poly[i2 + 1].Y)
                            {
                                if ((y33 < poly[i2].Y) && (y33 >= poly[i2 + 1].Y))
                                {
                                    x3 = poly[i2].X;
                                    x4 = poly[i2 + 1].X;
                                    y333 = poly[i2 + 1].Y;

                                    xi = (y33 - y333) * (x3 - x4) / (poly[i2].Y - y333) + x4;
                                    // Crossings outside the span are left out, so a hole crossed
                                    // beside this span does not cut it.
                                    if (xi < xa || xi > xb) continue;
                                    polyC4[k1] = xi;
                                    k1++;
                                }
                            }
                            else
                            {
                                if ((poly[i2].Y < poly[i2 + 1].Y) && (y33 < poly[i2 + 1].Y) && (y33 >= poly[i2].Y))
                                {
                                    x3 = poly[i2].X;
                                    x4 = poly[i2 + 1].X;
                                    y333 = poly[i2 + 1].Y;

                                    xi = (y33 - y333) * (x3 - x4) / (poly[i2].Y - y333) + x4;
                                    if (xi < xa || xi > xb) continue;
                                    polyC4[k1] = xi;
                                    k1++;
                                }
                                if (k1 >= 17) break;
                            }
                        }
                        k = k1;

                        // sorting
                        for (i2 = 0; i2 < k1; i2++)
                            polyC6[i2] = 0;

                        for (i2 = 0; i2 < k1; i2++)
                        {
                            int l1 = 0;
                            l1 = 0;
                            for (; l1 < k1; l1++)
                                if (polyC6[l1] == 0) { xmin = polyC4[l1]; break; }

                            int l2 = 0;
                            for (int l = 0; l < k1; l++)
                            {
                                if (l != l1 && xmin > polyC4[l] && polyC6[l] == 0)
                                {
                                    xmin = polyC4[l];
                                    l2 = l;
                                }
                                if (l == l1) l2 = l;
                            }

                            polyC5[i2] = polyC4[l2];
                            polyC6[l2] = 1;
                        }
                        // end     
                        if (k1 == 2)
                        {
                            // Two crossings: dashes from xa to the hole entry, then from the
                            // snapped exit to xb.
                            float xi1 = polyC5[0];
                            do
                            {
                                xc = xa + dash0;
                                if (xc > xi1) xc = xi1;
                                pol1.X = xa * cosa - y33 * sena; pol1.Y = xa * sena + y33 * cosa;
                                pol2.X = xc * cosa - y33 * sena; pol2.Y = xc * sena + y33 * cosa;
                                dc0.DrawLine(iPen, pol1, pol2);
                                xa = xc + dash1;
                            }
                            while (xa < xi1);

                            xa = polyC5[1];
                            if (dist_line < xa)
                            {
                                for (int j5 = 0; j5 < 1000; j5 += 1)
                                    if (dist_line + j5 * dash >= xa)
                                    {
                                        xa = dist_line + j5 * dash;
                                        break;
                                    }
                            }

                            if (dist_line > xa)
                            {
                                for (int j5 = 0; j5 < 1000; j5 += 1)
                                    if (dist_line - j5 * dash <= xa)
                                    {
                                        xa = dist_line - (j5 - 1) * dash;
                                        break;
                                    }
                            }

                            do
                            {
                                xc = xa + dash0;
                                if (xc > xb) xc = xb;

                                pol1.X = xa * cosa - y33 * sena; pol1.Y = xa * sena + y33 * cosa;
                                pol2.X = xc * cosa - y33 * sena; pol2.Y = xc * sena + y33 * cosa;
                                dc0.DrawLine(iPen, pol1, pol2);
                                xa = xc + dash1;
                            }
                            while (xa < xb);
                        }

                        // Four crossings: the span is cut at polyC5[0] to polyC5[1] and at
                        // polyC5[2] to polyC5[3], each exit snapped as in the two-crossing case.
                        if (k1 == 4)
                        {
                            float xi1 = polyC5[0];
                            do
                            {
                                xc = xa + dash0;
                                if (xc > xi1) xc = xi1;
                                pol1.X = xa * cosa - y33 * sena; pol1.Y = xa * sena + y33 * cosa;
                                pol2.X = xc * cosa - y33 * sena; pol2.Y = xc * sena + y33 * cosa;
                                dc0.DrawLine(iPen, pol1, pol2);
                                xa = xc + dash1;
                            }
                            while (xa < xi1);

                            xa = polyC5[1];
                            if (dist_line < xa)
                            {
                                for (int j5 = 0; j5 < 1000; j5 += 1)
                                    if (dist_line + j5 * dash >= xa)
                                    {
                                        xa = dist_line + j5 * dash;
                                        break;
                                    }
                            }

                            if (dist_line > xa)
                            {
                                for (int j5 = 0; j5 < 1000; j5 += 1)
                                    if (dist_line - j5 * dash <= xa)
                                    {
                                        xa = dist_line - (j5 - 1) * dash;
                                        break;
                                    }
                            }

                            xi1 = polyC5[2];

                            do
                            {
                                xc = xa + dash0;
                                if (xc > xi1) xc = xi1;
                                pol1.X = xa * cosa - y33 * sena;
                                pol1.Y = xa * sena + y33 * cosa;
                                pol2.X = xc * cosa - y33 * sena;
                                pol2.Y = xc * sena + y33 * cosa;
                                dc0.DrawLine(iPen, pol1, pol2);
                                xa = xc + dash1;
                            }
                            while (xa < xi1); // secondo

                            xa = polyC5[3];
                            if (dist_line < xa)
                            {
                                for (int j5 = 0; j5 < 1000; j5 += 1)
                                    if (dist_line + j5 * dash >= xa)
                                    {
                                        xa = dist_line + j5 * dash;
                                        break;
                                    }
                            }

                            if (dist_line > xa)
                            {
                                for (int j5 = 0; j5 < 1000; j5 += 1)
                                    if (dist_line - j5 * dash <= xa)
                                    {
                                        xa = dist_line - (j5 - 1) * dash;
                                        break;
                                    }
                            }

                            xi1 = polyC5[2];
                            do
                            {
                                xc = xa + dash0;
                                if (xc > xb) xc = xb;
                                pol1.X = xa * cosa - y33 * sena;
                                pol1.Y = xa * sena + y33 * cosa;
                                pol2.X = xc * cosa - y33 * sena;
                                pol2.Y = xc * sena + y33 * cosa;
                                dc0.DrawLine(iPen, pol1, pol2);
                                xa = xc + dash1;
                            }
                            while (xa < xb);
                        } // close 4 vertices
                    }
                    // Whole span when the row misses the hole or none of its crossings lie in the
                    // span, since k was set to k1 above.
                    if (k == 0)
                    {
                        do
                        {
                            xc = xa + dash0;
                            if (xc > xb) xc = xb;
                            pol1.X = xa * cosa - y33 * sena;
                            pol1.Y = xa * sena + y33 * cosa;
                            pol2.X = xc * cosa - y33 * sena;
                            pol2.Y = xc * sena + y33 * cosa;
                            dc0.DrawLine(iPen, pol1, pol2);
                            xa = xc + dash1;
                        }
                        while (xa < xb);
                    }
                }
            }
        }

        /// <summary>
        /// PDF version of the circle symbol: the same length check, thinning at a tenth of interp
        /// and resampling as the GDI limiteDiBosco, with one oval per sample.
        /// </summary>
        public void limiteDiBosco(PdfFileWriter.PdfContents Contents, PointF[] polyD, double width, double dash0, double dash1,
            double interp, double diam, int ist)
        {
            int count = polyD.Length;
            if (count < 3) return;

             float len = polyLength(polyD, count);
            if (len < 3 * interp)
                return;

            int maxIpt = 2 * count;
            int kount = 3 * (int)(len / interp);
            if (kount > maxIpt)
                maxIpt = kount;

            PointF[] poly1 = new PointF[maxIpt];

            PointF[] poly = new PointF[1];
            float resol =0.1f*(float)interp;
            normalize(polyD, ref poly, resol, ist);

            kount = poly.Length;
            if (kount < 3)
                return;

            int nn = newPoint(poly, ref poly1, (float)interp, maxIpt, ist);

            for (int i = 0; i < nn; i++)
            {
                double X = poly1[i].X;
                double Y = poly1[i].Y;
                // The sample is passed as the oval's origin with diam as width and height;
                // CloseStroke closes and strokes each oval.
                Contents.DrawOval(X, Y, diam, diam, PaintOp.CloseStroke);
            }
        }

        /// <summary>
        /// PDF version of scarpata: the same checks, thinning at a fifth of interp, resampling and
        /// tick geometry; each tick is one DrawLine, and type 13 adds straight segments through the
        /// samples by way of drawLines.
        /// </summary>
        public void scarpata(PdfFileWriter.PdfContents Contents, PointF[] polyD, double width, double dash0, double dash1,
            double interp, int ist, int type)
        {
            PointF[] poly = new PointF[1];
            PointF[] poly2 = new PointF[1];

            int count = polyD.Length;
            if (count < 3) return;

            float len = polyLength(polyD, count);
            if (len < 3 * interp)
                return;

            int maxIpt = 2 * count;
            int kount = 3 * (int)(len / interp);
            if (kount > maxIpt)
                maxIpt = kount;

            PointF[] poly1 = new PointF[maxIpt];

            float resol = 0.2f * (float)interp;

            normalize(polyD, ref poly, resol, ist);

            kount = poly.Length;
            if (kount < 3)
                return;

            int nn = newPoint(poly, ref poly1, (float)interp, maxIpt, ist);

            // poly is reused as the tick end array, one entry per sample.
            poly = new PointF[nn];

            double d0 = dash0;
            double d1 = dash1;
            // The halving follows the screen scale ViewQ.scalaXY here too.
            if (ViewQ.scalaXY < 2.0f)
            {
                d0 = dash0 / 2.0;
                d1 = dash1 / 2.0;
            }

            // Punto adiacente
            if ((type == 11) || (type == 13))
                puntoAdiacente(poly1, ref poly, nn, (float)d0, (float)d1, ist);

            if (type == 12)
                puntoAdiacente1(ref poly1, ref poly, nn, (float)d0, (float)d1, ist); // righe e punti

            // Each tick is a separate line from poly1[i] to poly[i]; for type 12 poly1 holds the
            // shifted starts.
            for (int i = 0; i < nn; i++)
            {
                double x1 = poly1[i].X;
                double y1 = poly1[i].Y;
                double x2 = poly[i].X;
                double y2 = poly[i].Y;

                Contents.DrawLine(x1, y1, x2, y2);
            }

            // Disegna le righe solo per il contenuto
            if (type == 13)
                drawLines(Contents, poly1);
        }

        /// <summary>
        /// Strokes the straight segments between consecutive points, count - 1 of them, so fewer
        /// than two points draw nothing. Sets the Stroke paint operation before adding them.
        /// </summary>
        private void drawLines(PdfFileWriter.PdfContents Contents, PointF[] polyD)
        {
            int count = polyD.Length;
            int k1 = 0;
            Contents.SetPaintOp(PaintOp.Stroke);
            for (int i = 0; i < count - 1; i++)
            {
                double x1 = polyD[k1].X;
                double y1 = polyD[k1].Y;
                k1 += 1;
                double x2 = polyD[k1].X;
                double y2 = polyD[k1].Y;
                Contents.DrawLine(x1, y1, x2, y2);
            }
        }

        /// <summary>
        /// PDF version of arenile: the same thinning at 2 units, half-open crossing count,
        /// 14-crossing limit, sort and staggered dash grid, with each dash written by
        /// Contents.DrawLine. Double arguments are narrowed to float.
        /// </summary>
        public void arenile(PdfFileWriter.PdfContents Contents, PointF[] polygon, double dash0, double dash1, double dist_linee, double offset, int ist)
        {
            PointF[] poly = new PointF[1];
            PointF[] poly2 = new PointF[1];

            float resol = 2.0f;
            float inclinazione = 0;

            normalize(polygon, ref poly, resol, ist);
            int count = poly.Length;
            PointF[] poly1 = new PointF[count + 1];

           for (int i = 0; i < count; i++) poly1[i] = poly[i];

            float ymin = poly1[0].Y;
            float ymax = poly1[0].Y;
            float xmin = poly1[0].X;
            float xmax = poly1[0].X;
            for (int i = 1; i < count; i++)
            {
                if (poly1[i].X < xmin) xmin = poly1[i].X;
                if (poly1[i].X > xmax) xmax = poly1[i].X;
                if (poly1[i].Y < ymin) ymin = poly1[i].Y;
                if (poly1[i].Y > ymax) ymax = poly1[i].Y;
            }

            float x1 = 0;
            float x2 = 0;
            float y1 = 0;
            float y2 = 0;
            float xi = 0;
            float[] vec = new float[16];
            float[] vec1 = new float[16];
            int[] vec2 = new int[16];
            int k = 0;
            int isRow = 0;

            float y3 = ymin;
            float offset_line = 0;

            while (true)
            {
                y3 += (float)dist_linee;
                offset_line += (float)offset;

                if (y3 >= ymax) return;

                k = 0;
                for (int j = 0; j < count - 1; j++)
                {
                    if (poly1[j].Y > poly1[j + 1].Y)
                    {
                        if ((y3 < poly1[j].Y) && (y3 >= poly1[j + 1].Y))
                            k += 1;
                    }
                    if (poly1[j].Y < poly1[j + 1].Y)
                    {
                        if ((y3 < poly1[j + 1].Y) && (y3 >= poly1[j].Y))
                            k += 1;
                    }
                }

                int k0 = k / 2;
                if (2 * k0 < k)
                    continue;
                if (k > 14)
                    continue;

                isRow += 1;

                int k1 = 0;

                k1 = 0;
                for (int j = 0; j < count - 1; j++)
                {
                    if (poly1[j].Y > poly1[j + 1].Y)
                    {
                        if ((y3 < poly1[j].Y) && (y3 >= poly1[j + 1].Y))
                        {
                            x1 = poly1[j].X;
                            x2 = poly1[j + 1].X;
                            y1 = poly1[j + 1].Y;
                            y2 = poly1[j].Y;
                            xi = (y3 - y1) * (x1 - x2) / (y2 - y1) + x2;
                            vec[k1] = xi;
                            k1++;
                        }
                    }
                    else
                    {
                        if ((poly1[j].Y < poly1[j + 1].Y) && (y3 < poly1[j + 1].Y) && (y3 >= poly1[j].Y))
                        {
                            x1 = poly1[j].X;
                            x2 = poly1[j + 1].X;
                            y1 = poly1[j + 1].Y;
                            y2 = poly1[j].Y;
                            xi = (y3 - y1) * (x1 - x2) / (y2 - y1) + x2;
                            vec[k1] = xi;
                            k1++;
                        }
                        if (k1 >= 13) break;
                    }
                }

                // sorting

                for (int j = 0; j < k1; j++) vec2[j] = 0;
                for (int j = 0; j < k1; j++)
                {
                    int l1 = 0;
                    l1 = 0;
                    for (; l1 < k1; l1++)
                        if (vec2[l1] == 0) { x1 = vec[l1]; break; }

                    int l2 = 0;
                    for (int l = 0; l < k1; l++)
                    {
                        if (l != l1 && x1 > vec[l] && vec2[l] == 0)
                        {
                            x1 = vec[l];
                            l2 = l;
                        }
                        if (l == l1) l2 = l;
                    }

                    vec1[j] = vec[l2];
                    vec2[l2] = 1;
                }

                int j3 = (k1 + 1) / 2;

                float xa = 0;
                float xb = 0;

                float dash = (float)(dash0 + dash1);
                PointF pol1 = new PointF(xa, y3);
                PointF pol2 = new PointF(xb, y3);

                for (int j = 0; j < j3; j++)
                {
                    int j1 = 2 * j;
                    xa = vec1[j1];
                    float x5 = offset_line;
                    // offset

                    if (x5 < xa)
                    {
                        for (int j5 = 0; j5 < 1000; j5 += 1)
                            if (x5 + j5 * dash >= xa)
                            {
                                xa = x5 + j5 * dash;
                                break;
                            }
                    }

                    if (x5 > xa)
                    {
                        for (int j5 = 0; j5 < 1000; j5++)
                            if (x5 - j5 * dash <= xa)
                            {
                                xa = x5 - (j5 - 1) * dash;
                                break;
                            }
                    }

                    xb = vec1[j1 + 1];
                    if (xa > xb)
                        continue;

                    do
                    {
                        xb = xa + (float)dash0;
                        if (xb > vec1[j1 + 1]) xb = vec1[j1 + 1];

                        pol1.X = xa; pol2.X = xb;
                        double x11=pol1.X;
                        double y11 = pol1.Y;
                        double x12 = pol2.X;
                        double y12 = pol2.Y;

                        Contents.DrawLine(x11,y11,x12,y12);
                        xa = xb + (float)dash1;
                    }
                    while (xa < vec1[j1 + 1]);
                }
            }
        }

        /// <summary>
        /// Draws a patterned dashed polyline only for types 33, 43, 44 and 60; other types return
        /// at once. dashValues[0] is the dash length and dashValues[1] the gap; newPoint1 lays out
        /// dash ends along the thinned path, and each pair of points becomes one line.
        /// </summary>
        public void dashLine(PdfFileWriter.PdfContents Contents, PointF[] polyD, double width, double[] dashValues, int type,
             int ist)
        {
            bool flag = false;

            switch (type)
            {
                case 33:
                case 43:
                case 44:
                case 60:
                    flag = true;
                    break;
                default:
                    break;
            }

            if (!flag) return;

            int count = polyD.Length;
            float len = polyLength(polyD, count);
            // The first pattern value sets both the minimum path length, 3 times it, and the
            // capacity below.
            float dash1 = (float)dashValues[0];

            if (len < 3 * dash1)
                return;

            // Capacity is the larger of 5 per vertex and 8 per dash length; example: 20 vertices,
            // len 50, dashValues[0] 2 give max(100, 200) = 200.
            int maxIpt = 5 * count;
            int kount = 8 * (int)(len / dash1);
            if (kount > maxIpt)
                maxIpt = kount;

            PointF[] poly = new PointF[1];
            // Vertices within 0.35 units of the last kept one are dropped.
            float resol = 0.35f;
            normalize(polyD, ref poly, resol, ist);
            PointF[] poly1 = new PointF[maxIpt];

            // newPoint1 writes dash ends in order start, end, start, end, and returns how many.
            int nn = newPoint1(poly, ref poly1, dashValues, ist);

            int k1 = 0;
            // Points are drawn in pairs, one dash each; an odd last point is left undrawn.
            for (int i = 0; i < nn / 2; i++)
            {
                double x1 = poly1[k1].X;
                double y1 = poly1[k1].Y;
                double x2 = poly1[k1 + 1].X;
                double y2 = poly1[k1 + 1].Y;
                Contents.DrawLine(x1, y1, x2, y2);
                k1 += 2;
            }


            return;
        }

        /// <summary>
        /// Lays out dash ends along the path: poly2[0] starts a dash, then points alternate after
        /// dash[0] (dash end) and dash[1] (next start), bending dashes around corners. Returns the
        /// count written, stopping at poly2's length. Example: dash 4, gap 2 on (0,0), (10,0),
        /// (10,10) gives (0,0), (4,0), (6,0), (10,0), (10,2), (10,6), (10,8), (10,10), four dashes.
        /// </summary>
        private int newPoint1(PointF[] poly1, ref PointF[] poly2,
                 double[] dash, int ist)
        {
            int count = poly1.Length;
            int count2 = poly2.Length;

            poly2[0] = poly1[0];
            int nn = 1;
            bool flag = true;

            double d0 = dash[0];

            double disa = 0;

            double ddx = 0, ddy = 0;
            bool isColab = false; // flag per il disegno del segmento interpolato all'inizio
            for (int i = 1; i < count; i++)
            {
                double dx = poly1[i].X - poly1[i - 1].X;
                double dy = poly1[i].Y - poly1[i - 1].Y;
                double len = Math.Sqrt(dx * dx + dy * dy);
                double cosph = dx / len;
                double senph = dy / len;
                double disa1 = 0;
                double disl1 = 0;

                isColab = false;

                // Utilizzare il complemento disa
                if (disa != 0)
                {
                    // A carry from the previous segment places this segment's first point disa
                    // units in, with no new step length added.
                    ddx = disa * cosph;
                    ddy = disa * senph;
                    isColab = true;
                }

                double d3;
                while (true)
                {
                    if (flag)
                        d0 = dash[0];
                    else
                        d0 = dash[1];

                    // For a carried point only the carry must fit in the segment; otherwise the
                    // full step d0 after disa must fit.
                    d3 = len - disa;
                    if (!isColab) d3 -= d0;
                    if (d3 < 0) break;

                    if (isColab)
                    {
                        disa1 = ddx;
                        disl1 = ddy;
                    }
                    else
                    {
                        disa1 += d0 * cosph;
                        disl1 += d0 * senph;
                    }
                    poly2[nn].X = poly1[i - 1].X + (float)disa1;
                    poly2[nn].Y = poly1[i - 1].Y + (float)disl1;
                    nn++;
                    if (flag)
                        flag = false;
                    else
                        flag = true;

                    if (nn >= count2) return nn;

                    if (!isColab) disa += d0;
                    isColab = false;
                }

                if (d3 < 0)
                {
                    // Running out of segment mid-dash (flag true) adds the vertex as the end of
                    // one dash piece and, unless it is the last vertex, again as the start of the
                    // next, so the dash bends while points stay paired. Mid-gap nothing is added.
                    if (flag)
                    {
                        poly2[nn].X = poly1[i].X;
                        poly2[nn].Y = poly1[i].Y;
                        nn += 1;
                        if (i < count - 1)
                        {
                            poly2[nn].X = poly1[i].X;
                            poly2[nn].Y = poly1[i].Y;
                            nn += 1;
                        }
                    }

                    if (nn >= count2) return nn;
                    // -d3 is the part of the step left over, carried as disa into the next
                    // segment.
                    disa = -d3;
                }
            }

            return nn;
        }

        /// <summary>
        /// One record per shape part after thinning: where its points start in a packed array, how
        /// many there are, and their box. The extra entry at index nParts gets only ipnt, the end
        /// of the last hole.
        /// </summary>
        public struct areaInt
        {
            /// <summary>
            /// Point count of the part after normalize.
            /// </summary>
            public int nPoints;
            /// <summary>
            /// Start index of the part's points; for holes, an offset into the packed array.
            /// </summary>
            public int ipnt;
            /// <summary>
            /// Xmin to Ymax form the part's box in the coordinates being scanned, used to skip
            /// holes that miss a row or span.
            /// </summary>
            public float Xmin;
            public float Xmax;
            public float Ymin;
            public float Ymax;

        }
    }
}
