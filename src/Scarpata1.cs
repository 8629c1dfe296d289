/*
 * Draws line and area patterns into a caller's BufferedGraphics. Line patterns thin a path with
 * normalize, resample it at a fixed step with newPoint, and then draw one of two things: ticks
 * from each sample to a perpendicular partner set by puntoAdiacente or puntoAdiacente1, or a
 * circle per sample. arenile hatches a given ring with dashed horizontal rows. arenile1, roccia
 * and roccia22 read an area's parts from ViewQ.vectShapesA, map them to screen with the ViewQ or
 * Print offsets and scales, keep part extents in areaInt records, and leave gaps in each row where
 * later parts cross it. roccia and roccia22 hatch in a rotated frame and rotate each dash back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace TorbeVia
{
    /// <summary>
    /// The class has no fields, so calls don't affect one another. Inputs are the arguments plus
    /// static members of ViewQ and Print, which are only read here. The one caller-owned object
    /// that is changed is the Pen, whose Width scarpata sets.
    /// </summary>
    public class Scarpata1
    {
        public Scarpata1()
        {
        }

        /// <summary>
        /// Per-part record used by the area fills. ipnt is where the part's thinned points start in
        /// its packed array, nPoints is how many there are, and the min/max fields give the part's
        /// bounding box. A row or span outside that box can skip the part's edge scan entirely.
        /// Because this is a struct, each array element is written in place, and fields that aren't
        /// set stay 0.
        /// </summary>
        public struct areaInt
        {
            public Int32 nPoints;
            /// <summary>
            /// In arenile1 and roccia, the slot after the last part holds only ipnt, set to the end
            /// of the packed hole points. Part k's count can then be read as ipnt of slot k+1 minus
            /// ipnt of slot k.
            /// </summary>
            public Int32 ipnt;
            public Single Xmin;
            public Single Xmax;
            public Single Ymin;
            public Single Ymax;
        }

        /// <summary>
        /// Integer overload. It copies each vertex into a PointF array and forwards every other
        /// argument unchanged, itype included, to the PointF overload. An input with fewer than
        /// three vertices returns before anything is copied.
        /// </summary>
        public void scarpata(Pen iPen, Point[] polygon, Single width,
        Single dash0, Single dash1, Single interp, BufferedGraphics buffer, Int32 ist, Int32 itype)
        {
            int npp = polygon.Length;
            if (npp < 3)
            {
                return;
            }
            PointF[] poly = new PointF[npp];
            for (int i = 0; i < npp; i++)
            {
                poly[i].X = polygon[i].X;
                poly[i].Y = polygon[i].Y;
            }
            scarpata(iPen, poly, width, dash0, dash1, interp, buffer, ist, itype);
        }

        /// <summary>
        /// Resamples the line at a fixed step, interp, then builds an offset copy at dash0/dash1
        /// (type 11 or 13 alternate the two, type 12 uses a fixed offset) and draws a tick from
        /// every resampled point to its offset partner. Type 13 also strokes the resampled centre
        /// line.
        /// </summary>
        public void scarpata(Pen iPen, PointF[] polygon, Single width,
        Single dash0, Single dash1, Single interp, BufferedGraphics buffer, Int32 ist, Int32 type)
        {
            // Paths of fewer than three points draw nothing. The same floor is checked again after
            // thinning, because normalize can drop points.
            int npp = polygon.Length;
            if (npp < 3)
            {
                return;
            }
            // tlen is the summed length of the segments. A path shorter than three resample steps
            // returns without drawing, so with interp 5 the path must be at least 15 long.
            Single tlen = polyLength(polygon, npp);
            if (tlen < 3 * interp)
            {
                return;
            }
            // npt sizes the resample buffer as the larger of twice the input count and three slots
            // per interp step of length. With 10 points, tlen 100 and interp 5 this is max(20, 3 *
            // 20) = 60. newPoint stops writing at npt, so a longer resample is cut short rather
            // than run past the array.
            int npt = 2 * npp;
            // The cast truncates: tlen 99 with interp 5 gives 3 * 19 = 57.
            int ipt1 = 3 * (int)(tlen / interp);
            if (ipt1 > npt)
            {
                npt = ipt1;
            }
            // Only a placeholder. normalize replaces poly1 through ref with a new array sized to
            // the points it keeps.
            PointF[] poly1 = new PointF[1];
            // The thinning distance is a fifth of the step. With interp 5, any point closer than 1
            // to the last kept point is dropped, which removes clustered vertices before
            // resampling.
            Single sca = 0.2F * interp;
            normalize(polygon, ref poly1, sca, ist);
            // Thinning a short, dense path can leave fewer than three points, and the call then
            // returns without drawing.
            if (poly1.Length < 3)
            {
                return;
            }
            PointF[] poly = new PointF[npt];
            // imax is the number of samples newPoint wrote, from 1 up to npt. Slots past it keep
            // their default (0,0), so only the first imax are copied to poly0 and every later
            // array is sized imax.
            int imax = newPoint(poly1, ref poly, interp, npt, ist);
            PointF[] poly0 = new PointF[imax];
            for (int ip = 0; ip < imax; ip++)
            {
                poly0[ip] = poly[ip];
            }
            // poly2 gets one partner point per sample. Its elements start at (0,0) and are filled
            // by the offset routine that the type selects.
            PointF[] poly2 = new PointF[imax];
            Single d0 = dash0;
            Single d1 = dash1;
            // Below a ViewQ.scalaXY of 2 both tick distances are halved, so dash0 8 and dash1 4
            // become 4 and 2.
            if (ViewQ.scalaXY < 2)
            {
                d0 = d0 / 2;
                d1 = d1 / 2;
            }
            // Types 11 and 13 alternate the tick length by sample: odd samples get d0 and even
            // samples get d1. Each end sample copies the tick of its neighbour.
            if (type == 11 || type == 13)
            {   //distanza variabile
                puntoAdiacente(poly0, ref poly2, imax, d0, d1, ist);
            }
            // Type 12 puts every tip at distance d0. Through the ref to poly0 it then moves every
            // even sample from index 2 toward its tip, so the ticks drawn below start from those
            // moved points.
            if (type == 12)
            {   //distanza fissa
                puntoAdiacente1(ref poly0, ref poly2, imax, d0, d1, ist);
            }
            // Width is set on the caller's Pen object, so the new width remains after the call and
            // applies to any later drawing with that pen.
            iPen.Width = width;
            // One straight segment per sample, from the sample to its partner in poly2, drawn in
            // sample order.
            for (int i = 0; i < imax; i++)
            {
                buffer.Graphics.DrawLine(iPen, poly0[i], poly2[i]);
            }
            // Type 13 adds the centre line as a cardinal spline through every sample. It is drawn
            // after the ticks, so it lies over their bases. Only type 12 moves samples, so poly0
            // is still the plain resample here.
            if (type == 13)
            {   //linea normale
                buffer.Graphics.DrawCurve(iPen, poly0);
            }
        }

        /// <summary>
        /// Total length of the first count points taken as a polyline. Each gap is computed in
        /// double, rounded to Single and added. A count of 0 or 1 gives 0, and no edge from the
        /// last point back to the first is included.
        /// </summary>
        private Single polyLength(Point[] polygon, Int32 count)
        {
            Single length = 0;
            for (Int32 i = 0; i < (count - 1); i++)
            {
                double dx = polygon[i + 1].X - polygon[i].X;
                double dy = polygon[i + 1].Y - polygon[i].Y;
                Single dist = (Single)(Math.Sqrt(dx * dx + dy * dy));

                length += dist;
            }
            return length;
        }

        /// <summary>
        /// Thins the path. The first point is always kept, and each later point is kept only if it
        /// is at least interp away from the last kept point. Example with interp 2: (0,0), (1,0),
        /// (3,0), (4,0) keeps only (0,0) and (3,0), so the final vertex can be lost. poly is
        /// replaced with a new array of at least one point. An empty input throws when index 0 is
        /// read.
        /// </summary>
        private void normalize(Point[] polygon, ref PointF[] poly, Single interp, Int32 ist)
        {
            int ipt = polygon.Length;
            // Sized for the case where every point is kept, since the kept count is unknown until
            // the loop ends.
            PointF[] poly1 = new PointF[ipt];
            poly1[0] = polygon[0];
            int j = 1;
            double int1 = interp;
            for (int i = 1; i < ipt; i++)
            {
                double dx = polygon[i].X - poly1[j - 1].X;
                double dy = polygon[i].Y - poly1[j - 1].Y;
                double dist = Math.Sqrt(dx * dx + dy * dy);
                // The test is against the last kept point, not against the point's own
                // predecessor. A run of short steps is therefore kept again once the straight-line
                // distance back to the last kept point reaches interp.
                if (dist >= int1)
                {
                    poly1[j] = polygon[i];
                    j++;
                }
            }
            // Trims the worst-case buffer to the kept count. Callers read Length to learn how many
            // points survived.
            poly = new PointF[j];
            for (int i = 0; i < j; i++)
            {
                poly[i] = poly1[i];
            }
        }

        /// <summary>
        /// PointF twin of the Point overload. scarpata and limiteDiBosco compare its result with 3
        /// * interp to decide whether to draw at all.
        /// </summary>
        private Single polyLength(PointF[] polygon, Int32 count)
        {
            Single length = 0;
            for (Int32 i = 0; i < (count - 1); i++)
            {
                double dx = polygon[i + 1].X - polygon[i].X;
                double dy = polygon[i + 1].Y - polygon[i].Y;
                Single dist = (Single)(Math.Sqrt(dx * dx + dy * dy));

                length += dist;
            }
            return length;
        }
        /// <summary>
        /// PointF twin of the Point normalize, with resol as the minimum gap from the last kept
        /// point. scarpata passes 0.2 * interp and limiteDiBosco passes 0.1 * interp. The caller's
        /// array is only read, and the result always begins with polygon[0].
        /// </summary>
        private void normalize(PointF[] polygon, ref PointF[] poly, Single resol, Int32 ist)
        {
            int ipt = polygon.Length;

            PointF[] poly1 = new PointF[ipt];
            poly1[0] = polygon[0];
            int j = 1;
            double int1 = resol;
            for (int i = 1; i < ipt; i++)
            {
                double dx = polygon[i].X - poly1[j - 1].X;
                double dy = polygon[i].Y - poly1[j - 1].Y;
                double dist = Math.Sqrt(dx * dx + dy * dy);
                if (dist >= int1)
                {
                    poly1[j] = polygon[i];
                    j++;
                }
            }
            poly = new PointF[j];
            for (int i = 0; i < j; i++)
            {
                poly[i] = poly1[i];
            }
        }

        /// <summary>
        /// For each sample i from 1, sets poly2[i] to poly1[i] moved perpendicular to the segment
        /// from sample i-1 to sample i. The move goes to the right of travel on a y-down screen, so
        /// a rightward segment moves its point down. Odd i move by dash0 and even i by dash1. The
        /// two end partners are then rebuilt from their neighbours. count must be at least 2, since
        /// indices 1 and count-2 are read.
        /// </summary>
        private void puntoAdiacente(PointF[] poly1, ref PointF[]
        poly2, Int32 count, Single dash0, Single dash1, Int32 ist)
        {
            // A zero dash0 returns without writing poly2, whatever dash1 is.
            if (dash0==0)
            {
                return;
            }
            // ex flips before it is used. So i = 1 sees false and takes dash0, i = 2 takes dash1,
            // and the pattern repeats.
            bool ex = true;
            for (Int32 i = 1; i < count; i++)
            {
                if (ex == true)
                {
                    ex = false;
                }
                else
                {
                    ex = true;
                }
                double dx = poly1[i].X - poly1[i - 1].X;
                double dy = poly1[i].Y - poly1[i - 1].Y;
                double dist = Math.Sqrt(dx * dx + dy * dy);
                // A vertical segment has no finite perpendicular slope, so the move is purely
                // horizontal. Moving down (dy > 0) subtracts ddd from X, and moving up adds it.
                // Coincident samples also land here and use the dy < 0 test on a zero dy, so they
                // shift by -ddd in X.
                if (dx == 0)
                {
                    float ddd;
                    if (ex == true)
                    {
                        ddd = dash1;
                    }
                    else
                    {
                        ddd = dash0;
                    }
                    if (dy < 0)
                    {
                        ddd = -ddd;
                    }
                    poly2[i].X = poly1[i].X - ddd;
                    poly2[i].Y = poly1[i].Y;
                }
                else if (dy == 0)
                {
                    // A horizontal segment moves the point only in Y: ddd is added when moving
                    // right (dx > 0) and subtracted when moving left.
                    float ddd;
                    if (ex == true)
                    {
                        ddd = dash1;
                    }
                    else
                    {
                        ddd = dash0;
                    }
                    if (dx > 0)
                    {
                        ddd = -ddd;
                    }
                    poly2[i].X = poly1[i].X;
                    poly2[i].Y = poly1[i].Y - ddd;
                }
                else
                {
                    double ddd;
                    if (ex == true)
                    {
                        ddd = dash1;
                    }
                    else
                    {
                        ddd = dash0;
                    }
                    // slope is that of the perpendicular. cost and sint1 are the absolute parts of
                    // its unit vector, equal to |dy|/L and |dx|/L for segment length L. Example:
                    // segment (0,0) to (3,4) gives slope -0.75, dr 1.25, cost 0.8 and sint1 0.6.
                    double slope = -dx / dy;
                    double dr = Math.Sqrt(1 + slope * slope);
                    double cost = 1 / dr;
                    double sint1;
                    sint1 = Math.Abs(slope / dr);
                    double dx1 = ddd * cost;
                    // dx1 is negated when dy < 0, and dy1 when dx > 0. With the subtraction below,
                    // the net move is ddd * (-dy, dx) / L, which is the right-hand perpendicular.
                    if (dx < 0 && dy < 0)
                    {
                        dx1 = -dx1;
                    }
                    if (dx > 0 && dy < 0)
                    {
                        dx1 = -dx1;
                    }
                    double dy1 = ddd * sint1;
                    if (dx > 0 && dy > 0)
                    {
                        dy1 = -dy1;
                    }
                    if (dx > 0 && dy < 0)
                    {
                        dy1 = -dy1;
                    }
                    // Example: for the segment (0,0) to (3,4) with ddd 5, dx1 is 4 and dy1 becomes
                    // -3, so the partner is (3 - 4, 4 + 3) = (-1, 7).
                    poly2[i].X = poly1[i].X - (Single)dx1;
                    poly2[i].Y = poly1[i].Y - (Single)dy1;
                }
            }
            // Sample 0 has no incoming segment, so it reuses the offset vector of sample 1. The
            // last sample is given the vector of sample count-2, which replaces the one the loop
            // computed for it.
            PointF d = new PointF(0, 0);
            d.X = poly1[1].X - poly2[1].X;
            d.Y = poly1[1].Y - poly2[1].Y;
            poly2[0].X = poly1[0].X - d.X;
            poly2[0].Y = poly1[0].Y - d.Y;
            d.X = poly1[count - 2].X - poly2[count - 2].X;
            d.Y = poly1[count - 2].Y - poly2[count - 2].Y;
            poly2[count - 1].X = poly1[count - 1].X - d.X;
            poly2[count - 1].Y = poly1[count - 1].Y - d.Y;
        }

        /// <summary>
        /// Variant with a fixed distance. The first pass places every partner at dash0 to the right
        /// of travel, using the same perpendicular as puntoAdiacente, and patches the ends the same
        /// way. The second pass moves each even sample from index 2 in poly1 itself by dash0 -
        /// dash1 toward its partner. Those ticks become dash1 long while every tip stays on the
        /// dash0 line. Example moving right, dash0 6, dash1 2: odd ticks run from y to y+6, even
        /// ticks from y+4 to y+6.
        /// </summary>
        private void puntoAdiacente1(ref PointF[] poly1, ref PointF[] poly2, Int32 count
        , Single dash0, Single dash1, Int32 ist)
        {
            if (dash0==0)
            {
                return;
            }
            // A double copy of dash0, used for the sloped case. The vertical and horizontal cases
            // use the float ddd.
            double d0;
            d0 = dash0;
            for (Int32 i = 1; i < count; i++)
            {
                double dx = poly1[i].X - poly1[i - 1].X;
                double dy = poly1[i].Y - poly1[i - 1].Y;
                double dist = Math.Sqrt(dx * dx + dy * dy);
                float ddd = dash0;
                if (dx == 0)
                {
                    if (dy < 0)
                    {
                        ddd = -ddd;
                    }
                    poly2[i].X = poly1[i].X - ddd;
                    poly2[i].Y = poly1[i].Y;
                }
                else if (dy == 0)
                {
                    if (dx > 0)
                    {
                        ddd = -ddd;
                    }
                    poly2[i].X = poly1[i].X;
                    poly2[i].Y = poly1[i].Y - ddd;
                }
                else
                {
                    double slope = -dx / dy;
                    double dr = Math.Sqrt(1 + slope * slope);
                    double cost = 1 / dr;
                    double sint1;
                    sint1 = Math.Abs(slope / dr);
                    double dx1 = d0 * cost;
                    if (dx < 0 && dy < 0)
                    {
                        dx1 = -dx1;
                    }
                    if (dx > 0 && dy < 0)
                    {
                        dx1 = -dx1;
                    }
                    double dy1 = d0 * sint1;
                    if (dx > 0 && dy > 0)
                    {
                        dy1 = -dy1;
                    }
                    if (dx > 0 && dy < 0)
                    {
                        dy1 = -dy1;
                    }
                    poly2[i].X = poly1[i].X - (Single)dx1;
                    poly2[i].Y = poly1[i].Y - (Single)dy1;
                }
            }
            PointF d = new PointF(0, 0);
            d.X = poly1[1].X - poly2[1].X;
            d.Y = poly1[1].Y - poly2[1].Y;
            poly2[0].X = poly1[0].X - d.X;
            poly2[0].Y = poly1[0].Y - d.Y;
            d.X = poly1[count - 2].X - poly2[count - 2].X;
            d.Y = poly1[count - 2].Y - poly2[count - 2].Y;
            poly2[count - 1].X = poly1[count - 1].X - d.X;
            poly2[count - 1].Y = poly1[count - 1].Y - d.Y;
            // The move at even i reads poly1[i-1], an odd index this pass never moves, and reads
            // poly1[i] before moving it. Each direction is therefore that of the unmoved samples.
            bool ex = true;
            for (Int32 i = 1; i < count; i++)
            {
                if (ex == true)
                {
                    ex = false;
                }
                else
                {
                    ex = true;
                }
                if (ex == true)
                {
                    double dx = poly1[i].X - poly1[i - 1].X;
                    double dy = poly1[i].Y - poly1[i - 1].Y;
                    double dist = Math.Sqrt(dx * dx + dy * dy);
                    // When dash1 is larger than dash0 this is negative, so the base moves away
                    // from the tip. The tick still ends up dash1 long: dash0 - (dash0 - dash1) =
                    // dash1.
                    float ddd = dash0 - dash1;
                    if (dx == 0)
                    {
                        if (dy < 0)
                        {
                            ddd = -ddd;
                        }
                        poly1[i].X = poly1[i].X - ddd;
                        poly1[i].Y = poly1[i].Y;
                    }
                    else if (dy == 0)
                    {
                        if (dx > 0)
                        {
                            ddd = -ddd;
                        }
                        poly1[i].X = poly1[i].X;
                        poly1[i].Y = poly1[i].Y - ddd;
                    }
                    else
                    {
                        // Same perpendicular and sign rules as the first pass, applied to the
                        // point itself with the distance dash0 - dash1.
                        double dddd = dash0 - dash1;
                        double slope = -dx / dy;
                        double dr = Math.Sqrt(1 + slope * slope);
                        double cost = 1 / dr;
                        double sint1;
                        sint1 = Math.Abs(slope / dr);
                        double dx1 = dddd * cost;
                        if (dx < 0 && dy < 0)
                        {
                            dx1 = -dx1;
                        }
                        if (dx > 0 && dy < 0)
                        {
                            dx1 = -dx1;
                        }
                        double dy1 = dddd * sint1;
                        if (dx > 0 && dy > 0)
                        {
                            dy1 = -dy1;
                        }
                        if (dx > 0 && dy < 0)
                        {
                            dy1 = -dy1;
                        }
                        poly1[i].X = poly1[i].X - (Single)dx1;
                        poly1[i].Y = poly1[i].Y - (Single)dy1;
                    }
                }
            }
        }

        /// <summary>
        /// Resamples poly1 at equal arc-length steps of interp. It writes poly1[0] first, then one
        /// point each time the distance walked along the path reaches the next multiple of interp.
        /// intr is the distance still needed to reach the next sample, and dpart is the distance
        /// already used on the current segment. Returns the number of points written, stopping at
        /// maxIpt. The last vertex appears only if it falls exactly on a step.
        /// </summary>
        private Int32 newPoint(PointF[] poly1, ref PointF[] poly2, Single interp
        , Int32 maxIpt, Int32 ist)
        {
            int ipt = poly1.Length;
            poly2[0] = poly1[0];
            Int32 jj = 1;
            double int1 = interp;
            double intr = int1;
            double dpart = 0.0;

            for (int ip = 1; ip < ipt; ip++)
            {
                double dx = poly1[ip].X - poly1[ip - 1].X;
                double dy = poly1[ip].Y - poly1[ip - 1].Y;
                double dist = Math.Sqrt(dx * dx + dy * dy);
                double x = 0.0;
                double y = 0.0;
                double d0;
                // Places as many samples as fit on this segment. d0 is what would remain of the
                // segment after the next sample, and x and y hold the offset of the newest sample
                // from the segment's start.
                for (;;)
                {
                    d0 = dist - dpart - intr;

                    // Example with vertices (0,0), (7,0), (7,6) and interp 5. The first segment
                    // yields (5,0), leaving 2, and the next try gives d0 = -3. The carried 3 then
                    // yields (7,3) on the second segment, and the next would need 8 of its 6. The
                    // result is three points: (0,0), (5,0), (7,3).
                    if (d0 >= 0)
                    {
                        // dist is positive here. A zero-length segment with a positive interp
                        // gives d0 = -intr, and the loop breaks before this division.
                        double cost = dx / dist;
                        double sint = dy / dist;
                        x = x + intr * cost;
                        y = y + intr * sint;
                        poly2[jj].X = poly1[ip - 1].X + (Single)x;
                        poly2[jj].Y = poly1[ip - 1].Y + (Single)y;
                        jj++;
                        // Stopping at maxIpt keeps the write inside poly2, whose length the
                        // callers set to maxIpt.
                        if (jj == maxIpt)
                        {
                            return jj;
                        }
                        dpart = dpart + intr;
                        intr = int1;
                    }
                    else
                    {
                        break;
                    }
                }
                // Carries the unused part forward: the next sample lies intr - (dist - dpart) into
                // the following segment, which starts with dpart 0. With 7 - 5 = 2 left and intr
                // 5, the next segment needs 3.
                if (d0 < 0)
                {
                    intr = intr - dist + dpart;
                    dpart = 0.0;
                }
            }
            return jj;
        }

        /// <summary>
        /// Fills a ring with horizontal dashed rows spaced dist_linee apart. For each row it finds
        /// where the row crosses the ring's edges, sorts the crossings, and dashes each inside
        /// span: the first crossing to the second, the third to the fourth, and so on. The dash
        /// grid starts at offs, which grows by offset each row, so the dashes are staggered between
        /// rows. Only edges between consecutive stored points are used, and no edge from the last
        /// point back to the first is added.
        /// </summary>
        public void arenile(Graphics dc0, Pen iPen, Point[] polygon, Single dash0
        , Single dash1, Single dist_linee, Single offset, Int32 ist, BufferedGraphics buffer)
        {
            PointF[] poly1 = new PointF[1];
            Single sca = 2F;
            // Thinning step 2 drops vertices closer than 2 to the last kept one. A closing vertex
            // that close to its predecessor is dropped as well.
            normalize(polygon, ref poly1, sca, ist);
            Int32 ipt = poly1.Length;
            PointF[] poly = new PointF[ipt + 1];
            for (Int32 i = 0; i < ipt; i++)
            {
                poly[i] = poly1[i];
            }
            // Ymin and Ymax bound the rows. Xmin is later reused as the running minimum in the
            // crossing sort.
            Single Ymin = poly[0].Y;
            Single Ymax = poly[0].Y;
            Single Xmin = poly[0].X;
            Single Xmax = poly[0].X;
            for (Int32 i = 1; i < ipt; i++)
            {
                if (poly[i].X < Xmin)
                {
                    Xmin = poly[i].X;
                }
                if (poly[i].X > Xmax)
                {
                    Xmax = poly[i].X;
                }
                if (poly[i].Y < Ymin)
                {
                    Ymin = poly[i].Y;
                }
                if (poly[i].Y > Ymax)
                {
                    Ymax = poly[i].Y;
                }
            }
            // x2 holds the crossings of the current row in edge order, x3 holds the same values
            // sorted, and nrecu marks the entries the sort has already taken.
            Int32 maxinters = 16;
            Single[] x2 = new Single[maxinters];
            Single[] x3 = new Single[maxinters];
            Int32[] nrecu = new Int32[maxinters];
            Int32 inters = 0;
            float Y = Ymin;
            Single offs = 0;

            // Rows start one dist_linee past Ymin and stop once Y reaches Ymax. With Ymin 0, Ymax
            // 25 and dist_linee 10, rows are drawn at 10 and 20, and the step to 30 returns.
            for (;;)
            {
                Y = Y + dist_linee;
                offs = offs + offset;
                if (Y >= Ymax)
                {
                    return;
                }
                inters = 0;
                // An edge counts when Y lies in the half-open range from its lower end up to, but
                // not including, its upper end. A vertex shared by a falling and a rising edge is
                // therefore counted once, and level edges never count.
                for (Int32 i = 0; i < ipt - 1; i++)
                {
                    if (poly[i].Y > poly[i + 1].Y && Y >= poly[i + 1].Y && Y < poly[i].Y)
                    {
                        inters = inters + 1;
                    }
                    if (poly[i].Y < poly[i + 1].Y && Y < poly[i + 1].Y && Y >= poly[i].Y)
                    {
                        inters = inters + 1;
                    }
                }
                // An odd count can't be split into inside spans, so the row is skipped. A count
                // over 14 is skipped too, keeping the crossings within the 16-slot buffers.
                if (inters % 2 != 0)
                {
                    continue;
                }
                if (inters > 14)
                {
                    continue;
                }
                Int32 ipr = 0;
                for (Int32 i = 0; i < ipt - 1; i++)
                {
                    // Linear interpolation along the edge. For the edge (0,0) to (10,20) at Y 5:
                    // (5 - 20) * (0 - 10) / (0 - 20) + 10 = 2.5.
                    if (poly[i].Y > poly[i + 1].Y)
                    {
                        if (Y >= poly[i + 1].Y && Y < poly[i].Y)
                        {
                            Single x0 = poly[i].X;
                            Single x_1 = poly[i + 1].X;
                            Single y_1 = poly[i + 1].Y;
                            Single y0 = poly[i].Y;
                            Single xi = (Y - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                            x2[ipr] = xi;
                            ipr = ipr + 1;
                        }
                    }
                    else
                    {
                        if (poly[i].Y < poly[i + 1].Y && Y < poly[i + 1].Y && Y >= poly[i].Y)
                        {
                            Single x0 = poly[i].X;
                            Single x_1 = poly[i + 1].X;
                            Single y_1 = poly[i + 1].Y;
                            Single y0 = poly[i].Y;
                            Single xi = (Y - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                            x2[ipr] = xi;
                            ipr = ipr + 1;
                        }
                        // Caps the stored crossings below the 16 slots. The check runs only after
                        // a rising or level edge.
                        if (ipr >= maxinters - 3)
                        {
                            break;
                        }
                    }
                }
                // Selection sort into x3: each pass takes the smallest value not yet used, marks
                // it and appends it. For example, x2 = 7, 2, 9, 4 gives x3 = 2, 4, 7, 9.
                for (Int32 i = 0; i < ipr; i++)
                {
                    nrecu[i] = 0;
                }
                for (Int32 ii = 0; ii < ipr; ii++)
                {
                    Int32 i2 = 0;
                    for (i2 = 0; i2 < ipr; i2++)
                    {
                        // i2 is the first untaken entry, so every index before it is already
                        // taken. jj becomes i2 when the scan reaches it, and it moves only to a
                        // later untaken entry with a smaller value.
                        if (nrecu[i2] == 0)
                        {
                            Xmin = x2[i2];
                            break;
                        }
                    }
                    Int32 jj = 0;
                    for (Int32 j = 0; j < ipr; j++)
                    {
                        if (j != i2 && Xmin > x2[j] && nrecu[j] == 0)
                        {
                            Xmin = x2[j];
                            jj = j;
                        }
                        if (j == i2)
                        {
                            jj = j;
                        }
                    }
                    x3[ii] = x2[jj];
                    nrecu[jj] = 1;
                }
                // By the even-odd rule the pairs (x3[0], x3[1]), (x3[2], x3[3]) and so on bound
                // the inside spans. ipiu is the number of such pairs.
                Int32 ipiu = (ipr + 1) / 2;
                Single xx = 0;
                Single xfin = 0;
                // sp is one dash plus one gap, the period of the dash grid offs + k * sp.
                Single sp = dash0 + dash1;
                PointF pd = new PointF(xx, Y);
                PointF pa = new PointF(xfin, Y);
                for (Int32 i = 0; i < ipiu; i++)
                {
                    Int32 ipai = 2 * i;
                    xx = x3[ipai];
                    // Moves the span start to the first grid point at or after it. With offs 0, sp
                    // 4 and a start of 5, k = 2 gives 8. The search covers at most 1000 periods,
                    // and xx stays as it is if none reaches it.
                    if (offs < xx)
                    {
                        for (Int32 k = 0; k < 1000; k++)
                        {
                            if (offs + k * sp >= xx)
                            {
                                xx = offs + k * sp;
                                break;
                            }
                        }
                    }
                    // Runs only when the first branch didn't, because afterwards xx is at least
                    // offs. k is the first step at or below xx, and xx becomes one period higher.
                    // With offs 10, sp 4 and a start of 3, k = 2 reaches 2, so xx = 6.
                    if (offs > xx)
                    {
                        for (Int32 k = 0; k < 1000; k++)
                        {
                            if (offs - k * sp <= xx)
                            {
                                xx = offs - (k - 1) * sp;
                                break;
                            }
                        }
                    }
                    Single x1 = x3[ipai + 1];
                    // Snapping can carry the start past the span's end. A span shorter than the
                    // distance to the next grid point then gets no dash.
                    if (xx > x1)
                    {
                        continue;
                    }
                    // Draws dash0-long dashes separated by dash1 gaps, clipping the last one at
                    // x1. With xx 8, x1 20, dash0 3 and dash1 1 the dashes are 8-11, 12-15 and
                    // 16-19, and xx = 20 ends the loop. The do-while draws at least once.
                    do
                    {
                        xfin = xx + dash0;
                        if (xfin > x1)
                        {
                            xfin = x1;
                        }
                        pd.X = xx;
                        pa.X = xfin;
                        buffer.Graphics.DrawLine(iPen, pd, pa);
                        xx = xfin + dash1;
                    } while (xx < x1);
                }
            }
        }

        /// <summary>
        /// Same row hatching as arenile, but the area is read from shape ist in ViewQ.vectShapesA.
        /// Part 0 is the ring that is filled, and every later part cuts gaps into the spans that it
        /// crosses. lst 0 maps through the ViewQ offsets and scales and any other value through
        /// Print's. lst 1 also thins with step 0.5 instead of 2. nVertices closes the last part.
        /// </summary>
        public void arenile1(BufferedGraphics buffer, Pen iPen, Int32 nVertices, Single dash0
        , Single dash1, Single dist_linee, Single offset, Int32 ist, Int32 lst)
        {
            char[] delim0 = new char[] { ',', '/' };
            string[] words = new string[5];
            // Parts[k] is where part k starts among the shape's vertices, and Parts[ipo] =
            // nVertices closes the last part. Part k therefore has Parts[k+1] - Parts[k] vertices.
            // Example: Parts_string "0,120,150" with three parts and 180 vertices gives sizes 120,
            // 30 and 30. Int32.Parse throws FormatException on an entry that isn't an integer.
            Int32 ipo = ViewQ.vectShapesA[ist].nParts;
            int[] Parts = new Int32[ipo + 1];
            if (ipo > 1)
            {
                words = ViewQ.vectShapesA[ist].Parts_string.Split(delim0);
                for (Int32 i = 0; i < ipo; i++)
                {
                    Parts[i] = Int32.Parse(words[i]);
                }
            }
            else
            {
                Parts[0] = 0;
            }
            Parts[ipo] = nVertices;
            areaInt[] vArea = new areaInt[ipo + 1];
            int numv0 = 0;

            Point[] KK = new Point[1];
            PointF[] poly1 = new PointF[1];
            PointF[] poly = new PointF[1];
            Single Ymin = 0;
            Single Ymax = 0;
            Single Xmin = 0;
            Single Xmax = 0;
            Int32 xoff;
            Int32 yoff;
            float scalaX;
            float scalaY;
            // lst picks the coordinate mapping: 0 uses the ViewQ offsets and scales, and any other
            // value uses those in Print.
            if (lst == 0)
            {
                xoff = ViewQ.Xoff;
                yoff = ViewQ.Yoff;
                scalaX = ViewQ.scalaX;
                scalaY = ViewQ.scalaY;
            }
            else
            {
                xoff = Print.Xorig;
                yoff = Print.Yorig;
                scalaX = Print.scalaX;
                scalaY = Print.scalaY;
            }
            // Thinning step in screen units: 2 normally, and 0.5 when lst is 1.
            Single sca = 2F;
            if (lst == 1)
            {
                sca = 0.5F;
            }
            // The loop runs only for ij = 0, the filled ring. Its thinned points go into poly and
            // its extent into vArea[0].
            for (Int32 ij = 0; ij < 1; ij++)
            {
                Int32 ipr = ViewQ.vectShapesA[ist].pntPA + Parts[ij];
                Int32 nrr = Parts[ij + 1] - Parts[ij];
                KK = new Point[nrr];
                for (Int32 m = 0; m < nrr; m++)
                {
                    // Screen X is the offset from ViewQ.Xmin times the scale, truncated to int,
                    // plus the pixel offset. With PA.X - Xmin = 101, scalaX 0.5 and xoff 10:
                    // (int)50.5 + 10 = 60.
                    KK[m].X = (Int32)((ViewQ.PA[ipr].X - ViewQ.Xmin) * scalaX) + xoff;
                    KK[m].Y = (Int32)((ViewQ.PA[ipr].Y - ViewQ.Ymin) * scalaY) + yoff;
                    ipr++;
                }
                normalize(KK, ref poly1, sca, ist);
                numv0 = poly1.Length;
                poly = new PointF[numv0];
                // ipr is reused as the part's start, Parts[0]. poly is sized to the thinned count
                // and indexed from that start, and the single-part branch sets it to 0.
                ipr = Parts[ij];
                vArea[ij].ipnt = ipr;
                vArea[ij].nPoints = numv0;
                for (Int32 i = 0; i < numv0; i++)
                {
                    poly[i + ipr] = poly1[i];
                }
                Ymin = poly[ipr].Y;
                Ymax = poly[ipr].Y;
                Xmin = poly[ipr].X;
                Xmax = poly[ipr].X;
                for (Int32 i = 1; i < numv0; i++)
                {
                    Int32 nn = i + ipr;
                    if (poly[nn].X < Xmin)
                    {
                        Xmin = poly[nn].X;
                    }
                    if (poly[nn].X > Xmax)
                    {
                        Xmax = poly[nn].X;
                    }
                    if (poly[nn].Y < Ymin)
                    {
                        Ymin = poly[nn].Y;
                    }
                    if (poly[nn].Y > Ymax)
                    {
                        Ymax = poly[nn].Y;
                    }
                }
                vArea[ij].Xmin = Xmin;
                vArea[ij].Xmax = Xmax;
                vArea[ij].Ymin = Ymin;
                vArea[ij].Ymax = Ymax;
            }
            PointF[] npoly2 = new PointF[1];
            // npoly packs the thinned later parts end to end. nVertices slots are enough, since
            // thinning never adds points.
            PointF[] npoly = new PointF[nVertices];
            if (ipo != 1)
            {
                // iii is the running write position in npoly. Each part's start is stored in its
                // ipnt before the position advances by its thinned count.
                Int32 iii = 0;
                for (Int32 ij = 1; ij < ipo; ij++)
                {
                    Int32 ipr = ViewQ.vectShapesA[ist].pntPA + Parts[ij];
                    Int32 nrr = Parts[ij + 1] - Parts[ij];
                    KK = new Point[nrr];
                    for (Int32 m = 0; m < nrr; m++)
                    {
                        KK[m].X = (Int32)((ViewQ.PA[ipr].X - ViewQ.Xmin) * scalaX) + xoff;
                        KK[m].Y = (Int32)((ViewQ.PA[ipr].Y - ViewQ.Ymin) * scalaY) + yoff;
                        ipr++;
                    }
                    normalize(KK, ref poly1, sca, ist);
                    numv0 = poly1.Length;
                    vArea[ij].ipnt = iii;
                    vArea[ij].nPoints = numv0;
                    for (Int32 i = 0; i < numv0; i++)
                    {
                        npoly[i + iii] = poly1[i];
                    }
                    Ymin = npoly[iii].Y;
                    Ymax = npoly[iii].Y;
                    Xmin = npoly[iii].X;
                    Xmax = npoly[iii].X;
                    for (Int32 i = 1; i < numv0; i++)
                    {
                        Int32 nn = i + iii;
                        if (npoly[nn].X < Xmin)
                        {
                            Xmin = npoly[nn].X;
                        }
                        if (npoly[nn].X > Xmax)
                        {
                            Xmax = npoly[nn].X;
                        }
                        if (npoly[nn].Y < Ymin)
                        {
                            Ymin = npoly[nn].Y;
                        }
                        if (npoly[nn].Y > Ymax)
                        {
                            Ymax = npoly[nn].Y;
                        }
                    }
                    vArea[ij].Xmin = Xmin;
                    vArea[ij].Xmax = Xmax;
                    vArea[ij].Ymin = Ymin;
                    vArea[ij].Ymax = Ymax;
                    iii += numv0;
                }
                // Sentinel: the end of the packed points, so the count of the last part can be
                // taken by subtraction.
                vArea[ipo].ipnt = iii;
            }
            Int32 inters = 0;
            Int32 maxinters = 20;
            float[] x2 = new float[maxinters];
            float[] x3 = new float[maxinters];
            int[] nrecu = new int[maxinters];
            // Rows run in screen Y from the filled ring's top edge, one dist_linee apart.
            float Y = vArea[0].Ymin;
            Single offs = 0;
            // Hole crossing buffers get one slot per vertex, as many as the crossings can be.
            int maxTot = nVertices;
            float[] x2i = new float[maxTot];
            float[] x3i = new float[maxTot];
            int[] nrecui = new int[maxTot];
            for (; ; )
            {
                Y += dist_linee;
                // The dash grid shifts by offset each row. With offset 1 and sp 4, the first row's
                // dashes can start at 1, 5, 9 and the next row's at 2, 6, 10.
                offs = offs + offset;
                if (Y >= vArea[0].Ymax)
                {
                    return;
                }
                inters = 0;
                // Only the filled ring's edges decide the spans; the later parts are handled per
                // span below.
                numv0 = vArea[0].nPoints;
                for (Int32 i = 0; i < numv0 - 1; i++)
                {
                    if (poly[i].Y > poly[i + 1].Y && Y >= poly[i + 1].Y && Y < poly[i].Y)
                    {
                        inters = inters + 1;
                    }
                    if (poly[i].Y < poly[i + 1].Y && Y < poly[i + 1].Y && Y >= poly[i].Y)
                    {
                        inters = inters + 1;
                    }
                }
                // Odd counts are skipped as in arenile. Here the limit is 18, within the 20-slot
                // buffers.
                if (inters % 2 != 0)
                {
                    continue;
                }
                if (inters > 18)
                {
                    continue;
                }
                int ipr = 0;
                for (Int32 i = 0; i < numv0 - 1; i++)
                {
                    if (poly[i].Y > poly[i + 1].Y)
                    {
                        if (Y >= poly[i + 1].Y && Y < poly[i].Y)
                        {
                            Single x0 = poly[i].X;
                            Single x_1 = poly[i + 1].X;
                            Single y_1 = poly[i + 1].Y;
                            Single y0 = poly[i].Y;
                            Single xi = (Y - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                            x2[ipr] = xi;
                            ipr = ipr + 1;
                        }
                    }
                    else
                    {
                        if (poly[i].Y < poly[i + 1].Y && Y < poly[i + 1].Y && Y >= poly[i].Y)
                        {
                            Single x0 = poly[i].X;
                            Single x_1 = poly[i + 1].X;
                            Single y_1 = poly[i + 1].Y;
                            Single y0 = poly[i].Y;
                            Single xi = (Y - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                            x2[ipr] = xi;
                            ipr = ipr + 1;
                        }
                        // Stops collecting at 18 crossings. The check runs only after a rising or
                        // level edge.
                        if (ipr >= 18)
                        {
                            break;
                        }
                    }
                }
                for (Int32 i = 0; i < ipr; i++)
                {
                    nrecu[i] = 0;
                }
                for (int ii = 0; ii < ipr; ii++)
                {
                    int i2 = 0;
                    for (i2 = 0; i2 < ipr; i2++)
                    {
                        if (nrecu[i2] == 0)
                        {
                            Xmin = x2[i2];
                            break;
                        }
                    }
                    int jj = 0;
                    for (int j = 0; j < ipr; j++)
                    {
                        if (j != i2 && Xmin > x2[j] && nrecu[j] == 0)
                        {
                            Xmin = x2[j];
                            jj = j;
                        }
                        if (j == i2)
                        {
                            jj = j;
                        }
                    }
                    x3[ii] = x2[jj];
                    nrecu[jj] = 1;
                }
                Int32 ipiu = (ipr + 1) / 2;
                Single xx = 0;
                Single xfin = 0;
                Single sp = dash0 + dash1;
                PointF pd = new PointF(xx, Y);
                PointF pa = new PointF(xfin, Y);
                // For each inside span the start is snapped onto the row's dash grid, exactly as
                // in arenile, before any gaps are cut.
                for (Int32 i = 0; i < ipiu; i++)
                {
                    Int32 ipai = 2 * i;
                    xx = x3[ipai];
                    if (offs < xx)
                    {
                        for (Int32 k = 0; k < 1000; k++)
                        {
                            if (offs + k * sp >= xx)
                            {
                                xx = offs + k * sp;
                                break;
                            }
                        }
                    }
                    if (offs > xx)
                    {
                        for (Int32 k = 0; k < 1000; k++)
                        {
                            if (offs - k * sp <= xx)
                            {
                                xx = offs - (k - 1) * sp;
                                break;
                            }
                        }
                    }
                    Single x1 = x3[ipai + 1];
                    if (xx > x1)
                    {
                        continue;
                    }
                    // Only parts whose bounding box spans row Y and overlaps the span in X are
                    // scanned. ipr is reused here as the count of crossings gathered from all such
                    // parts. ipiu is already fixed, so this reuse doesn't change the span loop.
                    if (ipo != 1)
                    {
                        ipr = 0;
                        for (int iii = 1; iii < ipo; iii++)
                        {
                            if (vArea[iii].Ymin > Y || vArea[iii].Ymax < Y
                                || xx > vArea[iii].Xmax || x1 < vArea[iii].Xmin)
                            {
                                continue;
                            }
                            Int32 numv = vArea[iii + 1].ipnt - vArea[iii].ipnt;
                            Int32 ipnt = vArea[iii].ipnt;
                            // Copies one part out of the packed array so its edges can be scanned
                            // with local indices.
                            npoly2 = new PointF[numv];
                            for (Int32 m = 0; m < numv; m++)
                            {
                                npoly2[m] = npoly[m + ipnt];
                            }
                            inters = 0;
                            for (Int32 i92 = 0; i92 < numv - 1; i92++)
                            {
                                if (npoly2[i92].Y > npoly2[i92 + 1].Y && Y >= npoly2[i92 + 1].Y && Y < npoly2[i92].Y)
                                {
                                    inters = inters + 1;
                                }
                                if (npoly2[i92].Y < npoly2[i92 + 1].Y && Y < npoly2[i92 + 1].Y && Y >= npoly2[i92].Y)
                                {
                                    inters = inters + 1;
                                }
                            }
                            // The row misses this part's edges even though the boxes overlap, so
                            // the part adds no crossings.
                            if (inters == 0)
                            {
                                continue;
                            }
                            for (Int32 i92 = 0; i92 < numv - 1; i92++)
                            {
                                if (npoly2[i92].Y > npoly2[i92 + 1].Y)
                                {
                                    if (Y >= npoly2[i92 + 1].Y && Y < npoly2[i92].Y)
                                    {
                                        Single x0 = npoly2[i92].X;
                                        Single x_1 = npoly2[i92 + 1].X;
                                        Single y_1 = npoly2[i92 + 1].Y;
                                        Single y0 = npoly2[i92].Y;
                                        Single xi = (Y - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                                        x2i[ipr] = xi;
                                        ipr = ipr + 1;
                                    }
                                }
                                else
                                {
                                    if (npoly2[i92].Y < npoly2[i92 + 1].Y && Y < npoly2[i92 + 1].Y && Y >= npoly2[i92].Y)
                                    {
                                        Single x0 = npoly2[i92].X;
                                        Single x_1 = npoly2[i92 + 1].X;
                                        Single y_1 = npoly2[i92 + 1].Y;
                                        Single y0 = npoly2[i92].Y;
                                        Single xi = (Y - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                                        x2i[ipr] = xi;
                                        ipr = ipr + 1;
                                    }
                                    if (ipr >= maxTot)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        // With crossings present, the span is drawn in pieces. Dashes run from xx
                        // to each part's left crossing, xx jumps to the right crossing snapped
                        // onto the grid, and the last piece runs on to x1. Example with offs 0, sp
                        // 4, dash0 3 and dash1 1, span 0-40 and crossings at 15 and 25: dashes
                        // 0-3, 4-7, 8-11 and 12-15, then 28-31, 32-35 and 36-39.
                        if (ipr != 0)
                        {
                            for (Int32 i92 = 0; i92 < ipr; i92++)
                            {
                                nrecui[i92] = 0;
                            }
                            for (Int32 i92 = 0; i92 < ipr; i92++)
                            {
                                int i93 = 0;
                                for (i93 = 0; i93 < ipr; i93++)
                                {
                                    if (nrecui[i93] == 0)
                                    {
                                        Xmin = x2i[i93];
                                        break;
                                    }
                                }
                                int jj = 0;
                                for (int j = 0; j < ipr; j++)
                                {
                                    if (j != i93 && Xmin > x2i[j] && nrecui[j] == 0)
                                    {
                                        Xmin = x2i[j];
                                        jj = j;
                                    }
                                    if (j == i93)
                                    {
                                        jj = j;
                                    }
                                }
                                x3i[i92] = x2i[jj];
                                nrecui[jj] = 1;
                            }
                            // Sorted crossings pair up as left and right edges of each gap. An odd
                            // total leaves the last crossing unused.
                            Int32 ipiu92 = ipr / 2;
                            Int32 ipai92 = 0;
                            for (Int32 i92 = 0; i92 < ipiu92; i92++)
                            {
                                Single x11 = x3i[ipai92];
                                // Dashes up to the gap's left edge, clipped there.
                                do
                                {
                                    xfin = xx + dash0;
                                    if (xfin > x11)
                                    {
                                        xfin = x11;
                                    }
                                    pd.X = xx;
                                    pa.X = xfin;
                                    buffer.Graphics.DrawLine(iPen, pd, pa);
                                    xx = xfin + dash1;
                                } while (xx < x11);
                                xx = x3i[ipai92 + 1];
                                // Snaps the restart after the gap onto the same dash grid as the
                                // span start, so dashes on both sides of a gap line up with
                                // neighbouring rows.
                                if (offs < xx)
                                {
                                    for (Int32 k = 0; k < 1000; k++)
                                    {
                                        if (offs + k * sp >= xx)
                                        {
                                            xx = offs + k * sp;
                                            break;
                                        }
                                    }
                                }
                                else if (offs > xx)
                                {
                                    for (Int32 k = 0; k < 1000; k++)
                                    {
                                        if (offs - k * sp <= xx)
                                        {
                                            xx = offs - (k - 1) * sp;
                                            break;
                                        }
                                    }
                                }
                                ipai92 = ipai92 + 2;
                            }
                            // Final piece, from after the last gap to the span's end.
                            do
                            {
                                xfin = xx + dash0;
                                if (xfin > x1)
                                {
                                    xfin = x1;
                                }
                                pd.X = xx;
                                pa.X = xfin;
                                buffer.Graphics.DrawLine(iPen, pd, pa);
                                xx = xfin + dash1;
                            } while (xx < x1);
                            // Skips the whole-span drawing below, since this span has already been
                            // drawn in pieces.
                            continue;
                        }
                    }
                    // Reached when the area has one part, or when no later part crosses this
                    // span's row.
                    do
                    {
                        xfin = xx + dash0;
                        if (xfin > x1)
                        {
                            xfin = x1;
                        }
                        pd.X = xx;
                        pa.X = xfin;
                        buffer.Graphics.DrawLine(iPen, pd, pa);
                        xx = xfin + dash1;
                    } while (xx < x1);
                }
            }
        }

        /// <summary>
        /// Integer overload. It copies each vertex into a PointF array and forwards all the other
        /// arguments unchanged.
        /// </summary>
        public void limiteDiBosco(Pen iPen, Point[] polygon, Single width,
Single dash0, Single dash1, Single interp, Single diam, BufferedGraphics buffer, Int32 ist)
        {
            int npp = polygon.Length;
            if (npp < 3)
            {
                return;
            }
            PointF[] poly = new PointF[npp];
            for (int i = 0; i < npp; i++)
            {
                poly[i].X = polygon[i].X;
                poly[i].Y = polygon[i].Y;
            }
            limiteDiBosco(iPen, poly, width, dash0, dash1, interp, diam, buffer, ist);
        }

        /// <summary>
        /// Draws a circle of diameter diam at each point of the path resampled every interp, after
        /// thinning out points closer than a tenth of interp. The length checks match scarpata: a
        /// path of 95 with interp 10 gives samples at 0, 10, ..., 90, which is ten circles.
        /// </summary>
        public void limiteDiBosco(Pen iPen, PointF[] polygon, Single width,
        Single dash0, Single dash1, Single interp, Single diam, BufferedGraphics buffer, Int32 ist)
        {
            int npp = polygon.Length;
            if (npp < 3)
            {
                return;
            }
            Single tlen = polyLength(polygon, npp);
            if (tlen < 3 * interp)
            {
                return;
            }
            int npt = 2 * npp;
            int ipt1 = 3 * (int)(tlen / interp);
            if (ipt1 > npt)
            {
                npt = ipt1;
            }
            PointF[] poly1 = new PointF[1];
            Single sca = 0.1F * interp;
            normalize(polygon, ref poly1, sca, ist);
            if (poly1.Length < 3)
            {
                return;
            }

            PointF[] poly = new PointF[npt];
            int imax = newPoint(poly1, ref poly, interp, npt, ist);
            for (int i = 0; i < imax; i++)
            {
                Single x1 = poly[i].X;
                Single y1 = poly[i].Y;
                // DrawEllipse takes x and y as the top-left corner of the bounding square, so each
                // circle spans from the sample down and right by diam.
                buffer.Graphics.DrawEllipse(iPen, x1, y1, diam, diam);
            }
        }

        /// <summary>
        /// Same as arenile1, but hatches along a direction. The outer ring and the later parts are
        /// rotated by the hatch angle, rows are scanned horizontally in that frame, and each dash
        /// is rotated back before drawing. The angle is the result of calcolo_inclinazione plus
        /// inclinazione degrees. Dashes start at each span's left crossing and at each gap's right
        /// crossing, with no row-shifted grid.
        /// </summary>
        public void roccia(BufferedGraphics buffer, Pen iPen, Int32 nVertices, Single dash0
        , Single dash1, Single dist_linee, Single inclinazione, Int32 ist, Int32 lst)
        {
            char[] delim0 = new char[] { ',', '/' };
            string[] words = new string[5];
            Int32 ipo = ViewQ.vectShapesA[ist].nParts;
            int[] Parts = new Int32[ipo + 1];
            double alphaR;
            double alpha;
            if (ipo > 1)
            {
                words = ViewQ.vectShapesA[ist].Parts_string.Split(delim0);
                for (Int32 i = 0; i < ipo; i++)
                {
                    Parts[i] = Int32.Parse(words[i]);
                }
            }
            else
            {
                Parts[0] = 0;
            }
            Parts[ipo] = nVertices;
            // alphaR starts at 0 and stays 0 if calcolo_inclinazione returns early, leaving
            // inclinazione alone to set the angle. The conversion to degrees lets inclinazione be
            // added in degrees: π/4 plus 10 gives 55°, so alphaR ≈ 0.9599.
            alphaR = 0;
            calcolo_inclinazione(ist, ref alphaR);
            alpha = 180 * alphaR / Math.PI;
            alpha = alpha + inclinazione;
            alphaR = Math.PI * alpha / 180;
            areaInt[] vArea = new areaInt[ipo + 1];
            int numv0 = 0;

            Point[] KK = new Point[1];
            PointF[] poly1 = new PointF[1];
            PointF[] poly = new PointF[1];
            float Ymin = 0;
            float Ymax = 0;
            float Xmin = 0;
            float Xmax = 0;
            Int32 xoff;
            Int32 yoff;
            float scalaX;
            float scalaY;
            if (lst == 0)
            {
                xoff = ViewQ.Xoff;
                yoff = ViewQ.Yoff;
                scalaX = ViewQ.scalaX;
                scalaY = ViewQ.scalaY;
            }
            else
            {
                xoff = Print.Xorig;
                yoff = Print.Yorig;
                scalaX = Print.scalaX;
                scalaY = Print.scalaY;
            }
            // si and co are used for the rotation into the hatching frame here and for the
            // rotation back in the drawing code.
            Single si = (Single)(Math.Sin(alphaR));
            Single co = (Single)(Math.Cos(alphaR));
            Single sca = 2F;
            if (lst == 1)
            {
                sca = 0.5F;
            }
            for (Int32 ij = 0; ij < 1; ij++)
            {
                Int32 ipr = ViewQ.vectShapesA[ist].pntPA + Parts[ij];
                Int32 nrr = Parts[ij + 1] - Parts[ij];
                KK = new Point[nrr];
                for (Int32 m = 0; m < nrr; m++)
                {
                    Single xs = (ViewQ.PA[ipr].X - ViewQ.Xmin) * scalaX + xoff;
                    Single ys = (ViewQ.PA[ipr].Y - ViewQ.Ymin) * scalaY + yoff;
                    // Rotates each screen point by -alpha, mapping (x, y) to (x cos + y sin, -x
                    // sin + y cos), then truncates to int. The drawing code applies the inverse.
                    // At 90°, (3, 7) becomes (7, -3) and comes back as (3, 7).
                    KK[m].X = (Int32)(xs * co + ys * si);
                    KK[m].Y = (Int32)(-xs * si + ys * co);
                    ipr++;
                }
                // Thinning after the rotation gives the same result as thinning before it, since
                // rotation keeps distances, apart from the truncation.
                normalize(KK, ref poly1, sca, ist);
                numv0 = poly1.Length;
                poly = new PointF[numv0];
                ipr = Parts[ij];
                vArea[ij].ipnt = ipr;
                vArea[ij].nPoints = numv0;
                for (Int32 i = 0; i < numv0; i++)
                {
                    poly[i + ipr] = poly1[i];
                }
                Ymin = poly[ipr].Y;
                Ymax = poly[ipr].Y;
                Xmin = poly[ipr].X;
                Xmax = poly[ipr].X;
                for (Int32 i = 1; i < numv0; i++)
                {
                    Int32 nn = i + ipr;
                    if (poly[nn].X < Xmin)
                    {
                        Xmin = poly[nn].X;
                    }
                    if (poly[nn].X > Xmax)
                    {
                        Xmax = poly[nn].X;
                    }
                    if (poly[nn].Y < Ymin)
                    {
                        Ymin = poly[nn].Y;
                    }
                    if (poly[nn].Y > Ymax)
                    {
                        Ymax = poly[nn].Y;
                    }
                }
                vArea[ij].Xmin = Xmin;
                vArea[ij].Xmax = Xmax;
                vArea[ij].Ymin = Ymin;
                vArea[ij].Ymax = Ymax;
            }
            PointF[] npoly2 = new PointF[1];
            PointF[] npoly = new PointF[nVertices];
            if (ipo != 1)
            {
                Int32 iii = 0;
                for (Int32 ij = 1; ij < ipo; ij++)
                {
                    Int32 ipr = ViewQ.vectShapesA[ist].pntPA + Parts[ij];
                    Int32 nrr = Parts[ij + 1] - Parts[ij];
                    KK = new Point[nrr];
                    for (Int32 ij93 = 0; ij93 < nrr; ij93++)
                    {
                        Single xs = (ViewQ.PA[ipr].X - ViewQ.Xmin) * scalaX + xoff;
                        Single ys = (ViewQ.PA[ipr].Y - ViewQ.Ymin) * scalaY + yoff;
                        // Later parts get the same mapping and rotation as the outer ring, so
                        // their crossings share the rows' frame.
                        KK[ij93].X = (Int32)(xs * co + ys * si);
                        KK[ij93].Y = (Int32)(-xs * si + ys * co);
                        ipr++;
                    }
                    normalize(KK, ref poly1, sca, ist);
                    numv0 = poly1.Length;
                    vArea[ij].ipnt = iii;
                    vArea[ij].nPoints = numv0;
                    for (Int32 i9 = 0; i9 < numv0; i9++)
                    {
                        npoly[i9 + iii] = poly1[i9];
                    }
                    Ymin = npoly[iii].Y;
                    Ymax = npoly[iii].Y;
                    Xmin = npoly[iii].X;
                    Xmax = npoly[iii].X;
                    for (Int32 i9 = 1; i9 < numv0; i9++)
                    {
                        Int32 nn = i9 + iii;
                        if (npoly[nn].X < Xmin)
                        {
                            Xmin = npoly[nn].X;
                        }
                        if (npoly[nn].X > Xmax)
                        {
                            Xmax = npoly[nn].X;
                        }
                        if (npoly[nn].Y < Ymin)
                        {
                            Ymin = npoly[nn].Y;
                        }
                        if (npoly[nn].Y > Ymax)
                        {
                            Ymax = npoly[nn].Y;
                        }
                    }
                    vArea[ij].Xmin = Xmin;
                    vArea[ij].Xmax = Xmax;
                    vArea[ij].Ymin = Ymin;
                    vArea[ij].Ymax = Ymax;
                    iii = iii + numv0;
                }
                vArea[ipo].ipnt = iii;
            }
            Int32 inters = 0;
            Int32 maxinters = 20;
            Single[] x2 = new Single[maxinters];
            Single[] x3 = new Single[maxinters];
            Int32[] nrecu = new Int32[maxinters];
            // Rows step through Y of the rotated frame, so in screen space they run along the
            // hatch angle.
            float Y = vArea[0].Ymin;
            Int32 maxTot = nVertices;
            Single[] x2i = new Single[maxTot];
            Single[] x3i = new Single[maxTot];
            Int32[] nrecui = new Int32[maxTot];

            for (; ; )
            {
                Y = Y + dist_linee;
                if (Y >= vArea[0].Ymax)
                {
                    return;
                }
                inters = 0;
                Int32 numv = vArea[0].nPoints;
                for (Int32 i = 0; i < numv - 1; i++)
                {
                    if (poly[i].Y > poly[i + 1].Y && Y >= poly[i + 1].Y && Y < poly[i].Y)
                    {
                        inters = inters + 1;
                    }
                    if (poly[i].Y < poly[i + 1].Y && Y < poly[i + 1].Y && Y >= poly[i].Y)
                    {
                        inters = inters + 1;
                    }
                }
                if (inters % 2 != 0)
                {
                    continue;
                }
                if (inters > 18)
                {
                    continue;
                }
                int ipr9 = 0;
                for (Int32 i9 = 0; i9 < numv - 1; i9++)
                {
                    if (poly[i9].Y > poly[i9 + 1].Y)
                    {
                        if (Y >= poly[i9 + 1].Y && Y < poly[i9].Y)
                        {
                            Single x0 = poly[i9].X;
                            Single x_1 = poly[i9 + 1].X;
                            Single y_1 = poly[i9 + 1].Y;
                            Single y0 = poly[i9].Y;
                            Single xi = (Y - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                            x2[ipr9] = xi;
                            ipr9 = ipr9 + 1;
                        }
                    }
                    else
                    {
                        if (poly[i9].Y < poly[i9 + 1].Y && Y < poly[i9 + 1].Y && Y >= poly[i9].Y)
                        {
                            Single x0 = poly[i9].X;
                            Single x_1 = poly[i9 + 1].X;
                            Single y_1 = poly[i9 + 1].Y;
                            Single y0 = poly[i9].Y;
                            Single xi = (Y - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                            x2[ipr9] = xi;
                            ipr9 = ipr9 + 1;
                        }
                        if (ipr9 >= 18)
                        {
                            break;
                        }
                    }
                }
                for (Int32 i9 = 0; i9 < ipr9; i9++)
                {
                    nrecu[i9] = 0;
                }
                for (int ii = 0; ii < ipr9; ii++)
                {
                    int i2 = 0;
                    for (i2 = 0; i2 < ipr9; i2++)
                    {
                        if (nrecu[i2] == 0)
                        {
                            Xmin = x2[i2];
                            break;
                        }
                    }
                    int jj = 0;
                    for (int j = 0; j < ipr9; j++)
                    {
                        if (j != i2 && Xmin > x2[j] && nrecu[j] == 0)
                        {
                            Xmin = x2[j];
                            jj = j;
                        }
                        if (j == i2)
                        {
                            jj = j;
                        }
                    }
                    x3[ii] = x2[jj];
                    nrecu[jj] = 1;
                }
                Int32 ipiu = (ipr9 + 1) / 2;
                Single xx = 0;
                Single xfin = 0;
                PointF pd = new PointF(xx, Y);
                PointF pa = new PointF(xfin, Y);

                // No grid snapping here: each span's dashes start exactly at its left crossing.
                for (Int32 i = 0; i < ipiu; i++)
                {
                    Int32 ipai = 2 * i;
                    xx = x3[ipai];
                    Single x1 = x3[ipai + 1];
                    if (xx > x1)
                    {
                        continue;
                    }
                    // Cuts gaps for the later parts as arenile1 does, with ipr9 reused as the
                    // count of gathered crossings.
                    if (ipo != 1)
                    {
                        ipr9 = 0;
                        for (int iii = 1; iii < ipo; iii++)
                        {
                            if (vArea[iii].Ymin > Y || vArea[iii].Ymax < Y
                                || xx > vArea[iii].Xmax || x1 < vArea[iii].Xmin)
                            {
                                continue;
                            }
                            Int32 numvh = vArea[iii + 1].ipnt - vArea[iii].ipnt;
                            Int32 ipnt = vArea[iii].ipnt;
                            npoly2 = new PointF[numvh];
                            for (Int32 m93 = 0; m93 < numvh; m93++)
                            {
                                npoly2[m93] = npoly[m93 + ipnt];
                            }
                            inters = 0;
                            for (Int32 i92 = 0; i92 < numvh - 1; i92++)
                            {
                                if (npoly2[i92].Y > npoly2[i92 + 1].Y && Y >= npoly2[i92 + 1].Y && Y < npoly2[i92].Y)
                                {
                                    inters = inters + 1;
                                }
                                if (npoly2[i92].Y < npoly2[i92 + 1].Y && Y < npoly2[i92 + 1].Y && Y >= npoly2[i92].Y)
                                {
                                    inters = inters + 1;
                                }
                            }
                            if (inters == 0)
                            {
                                continue;
                            }
                            for (Int32 i92 = 0; i92 < numvh - 1; i92++)
                            {
                                if (npoly2[i92].Y > npoly2[i92 + 1].Y)
                                {
                                    if (Y >= npoly2[i92 + 1].Y && Y < npoly2[i92].Y)
                                    {
                                        Single x0 = npoly2[i92].X;
                                        Single x_1 = npoly2[i92 + 1].X;
                                        Single y_1 = npoly2[i92 + 1].Y;
                                        Single y0 = npoly2[i92].Y;
                                        Single xi = (Y - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                                        x2i[ipr9] = xi;
                                        ipr9 = ipr9 + 1;
                                    }
                                }
                                else
                                {
                                    if (npoly2[i92].Y < npoly2[i92 + 1].Y && Y < npoly2[i92 + 1].Y && Y >= npoly2[i92].Y)
                                    {
                                        Single x0 = npoly2[i92].X;
                                        Single x_1 = npoly2[i92 + 1].X;
                                        Single y_1 = npoly2[i92 + 1].Y;
                                        Single y0 = npoly2[i92].Y;
                                        Single xi = (Y - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                                        x2i[ipr9] = xi;
                                        ipr9 = ipr9 + 1;
                                    }
                                    if (ipr9 >= maxTot)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        if (ipr9 != 0)
                        {
                            for (Int32 i92 = 0; i92 < ipr9; i92++)
                            {
                                nrecui[i92] = 0;
                            }
                            for (int ii = 0; ii < ipr9; ii++)
                            {
                                int i2 = 0;
                                for (i2 = 0; i2 < ipr9; i2++)
                                {
                                    if (nrecui[i2] == 0)
                                    {
                                        Xmin = x2i[i2];
                                        break;
                                    }
                                }
                                int jj = 0;
                                for (int j = 0; j < ipr9; j++)
                                {
                                    if (j != i2 && Xmin > x2i[j] && nrecui[j] == 0)
                                    {
                                        Xmin = x2i[j];
                                        jj = j;
                                    }
                                    if (j == i2)
                                    {
                                        jj = j;
                                    }
                                }
                                x3i[ii] = x2i[jj];
                                nrecui[jj] = 1;
                            }
                            Int32 ipiu92 = ipr9 / 2;
                            Int32 ipai92 = 0;
                            for (Int32 i92 = 0; i92 < ipiu92; i92++)
                            {
                                Single x11 = x3i[ipai92];
                                do
                                {
                                    xfin = xx + dash0;
                                    if (xfin > x11)
                                    {
                                        xfin = x11;
                                    }
                                    // Rotates both dash ends back by +alpha into screen
                                    // coordinates, the inverse of the mapping used on the
                                    // vertices.
                                    pd.X = xx * co - Y * si;
                                    pd.Y = xx * si + Y * co;
                                    pa.X = xfin * co - Y * si;
                                    pa.Y = xfin * si + Y * co;
                                    buffer.Graphics.DrawLine(iPen, pd, pa);
                                    xx = xfin + dash1;
                                } while (xx < x11);
                                // After a gap the dashes restart exactly at its right crossing,
                                // with no snapping.
                                xx = x3i[ipai92 + 1];
                                ipai92 = ipai92 + 2;
                            }
                            do
                            {
                                xfin = xx + dash0;
                                if (xfin > x1)
                                {
                                    xfin = x1;
                                }
                                pd.X = xx * co - Y * si;
                                pd.Y = xx * si + Y * co;
                                pa.X = xfin * co - Y * si;
                                pa.Y = xfin * si + Y * co;
                                buffer.Graphics.DrawLine(iPen, pd, pa);
                                xx = xfin + dash1;
                            } while (xx < x1);
                            // Skips the whole-span drawing, because the span was drawn in pieces.
                            continue;
                        }
                    }
                    // Whole span, used when no later part crosses it; each dash is rotated back
                    // like the others.
                    do
                    {
                        xfin = xx + dash0;
                        if (xfin > x1)
                        {
                            xfin = x1;
                        }
                        pd.X = xx * co - Y * si;
                        pd.Y = xx * si + Y * co;
                        pa.X = xfin * co - Y * si;
                        pa.Y = xfin * si + Y * co;
                        buffer.Graphics.DrawLine(iPen, pd, pa);
                        xx = xfin + dash1;
                    } while (xx < x1);
                }
            }
        }

        /// <summary>
        /// Derives an angle for area ist from the quota values of nearby lines. It samples up to
        /// 100 vertices of the area's first part, gives each sample the quota of the nearest
        /// qualifying line, and sets alphaR to the direction from the lowest-quota sample to the
        /// highest. It works on the raw ViewQ.PA and ViewQ.PL coordinates, not screen ones. Several
        /// early returns leave alphaR as it was passed in.
        /// </summary>
        private void calcolo_inclinazione(Int32 ist, ref double alphaR)
        {
            char[] delim0 = new char[] { ',', '/' };
            string[] words = new string[5];
            // Parsing with the en-US format reads '.' as the decimal point whatever the current
            // culture is. Single.Parse throws FormatException on a quota string that isn't a
            // number.
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi = new CultureInfo("en-US", false).NumberFormat;
            Int32 ipo = ViewQ.vectShapesA[ist].nParts;
            int numvt = ViewQ.vectShapesA[ist].nVertices;
            int[] Parts = new Int32[ipo + 1];
            if (ipo > 1)
            {
                words = ViewQ.vectShapesA[ist].Parts_string.Split(delim0);
                for (Int32 i = 0; i < ipo; i++)
                {
                    Parts[i] = Int32.Parse(words[i]);
                }
            }
            else
            {
                Parts[0] = 0;
            }
            Parts[ipo] = numvt;
            Int32 ipr = ViewQ.vectShapesA[ist].pntPA + Parts[0];
            Int32 nrr = Parts[1] - Parts[0];
            // A first part with fewer than ten vertices returns with alphaR unchanged.
            if (nrr < 10)
            {
                return;
            }
            // NP is the smallest stride that keeps the sample count at 100 or fewer. For 250
            // vertices NP is 3, giving 83 samples at indices 0, 3, ..., 246. For 100 vertices NP
            // is 1.
            Int32 NP = 1;
            for (;;)
            {
                if (nrr - 100 * NP <= 0)
                {
                    break ;
                }
                NP++;
            }
            nrr = nrr / NP;
            Point[] XY = new Point[nrr];
            for (Int32 m = 0; m < nrr; m++)
            {
                XY[m].X = ViewQ.PA[ipr].X;
                XY[m].Y = ViewQ.PA[ipr].Y;
                ipr = ipr + NP;
            }
            int[] quota = new int[nrr];
            Point NEWPoint = new Point(0, 0);
            Int32 MM = 300;
            // linee holds the indices of candidate shapes for the current sample, at most 300 of
            // them.
            Int32[] linee = new Int32[MM];
            for (Int32 m = 0; m < nrr; m++)
            {
                NEWPoint.X = XY[m].X;
                NEWPoint.Y = XY[m].Y;
                Int32 iii = 0;
                for (Int32 i = 0; i < ViewQ.nShapes; i++)
                {
                    int ipSimb = ViewQ.vectShapes[i].pntSimb;
                    // Candidates are shapes whose symbol code contains any of four fixed
                    // substrings and whose PointA-PointB box contains the sample.
                    if (ViewQ.vectS[ipSimb].codice.Contains("1L000CD")
                        || ViewQ.vectS[ipSimb].codice.Contains("1L000CI")
                        || ViewQ.vectS[ipSimb].codice.Contains("1L000DI")
                        || ViewQ.vectS[ipSimb].codice.Contains("1L000II"))
                    {
                        // X is accepted only in the order PointA.X ≤ X ≤ PointB.X, while Y is
                        // accepted between the two Y values in either order.
                        if (NEWPoint.X < ViewQ.vectShapes[i].PointA.X
                            || NEWPoint.X > ViewQ.vectShapes[i].PointB.X)
                        {
                            continue;
                        }
                        if (ViewQ.vectShapes[i].PointA.Y < ViewQ.vectShapes[i].PointB.Y)
                        {
                            if (NEWPoint.Y < ViewQ.vectShapes[i].PointA.Y
                                || NEWPoint.Y > ViewQ.vectShapes[i].PointB.Y)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (NEWPoint.Y > ViewQ.vectShapes[i].PointA.Y
                                || NEWPoint.Y < ViewQ.vectShapes[i].PointB.Y)
                            {
                                continue;
                            }
                        }
                        linee[iii] = i;
                        iii++;
                        // On the 300th candidate a message box reports the limit and collection
                        // stops. The check after the loop then returns with alphaR unchanged.
                        if (iii == MM)
                        {
                            string pp1 = "superato limite vettore ipt :" + MM.ToString()
                             +" per area " + ist.ToString();
                            System.Windows.Forms.MessageBox.Show(pp1);
                            break;
                        }
                    }
                }
                if (iii == MM)
                {
                    return;
                }
                // A candidate survives only if it has a vertex within 30 units on both axes of the
                // sample. Rejected candidates are marked as -index - 1, negative for index 0 too.
                Int32 dist = 30;
                Int32 xmi = NEWPoint.X - dist;
                Int32 ymi = NEWPoint.Y - dist;
                Int32 xma = NEWPoint.X + dist;
                Int32 yma = NEWPoint.Y + dist;
                Int32 iii0 = 0;
                Int32 ipunt;

                for (Int32 i = 0; i < iii; i++)
                {
                    ipunt = linee[i];
                    Int32 numv1 = ViewQ.vectShapes[ipunt].nVertices;
                    Int32 pp = ViewQ.vectShapes[ipunt].pntpL;
                    Int32 ii0 = 0;
                    for (ii0 = 0; ii0 < numv1; ii0++)
                    {
                        Int32 iii1 = 0;
                        if (ViewQ.PL[pp].X > xmi
                            && ViewQ.PL[pp].X < xma)
                        {
                            iii1++;
                        }
                        if (ViewQ.PL[pp].Y > ymi
                            && ViewQ.PL[pp].Y < yma)
                        {
                            iii1++;
                        }
                        if (iii1 == 2)
                        {
                            break;
                        }
                        pp++;
                    }
                    if (ii0 < numv1)
                    {
                        iii0++;
                    }
                    else
                    {
                        linee[i] = -ipunt - 1;
                    }
                }
                // When no candidate has a vertex near the sample, the method returns with alphaR
                // unchanged.
                if (iii0 == 0)
                {
                    return;
                }
                // distLinea holds each candidate's nearest squared vertex distance and qq1 its
                // parsed quota. Rejected candidates keep quota 0 and the largest distance.
                Int32[] distLinea = new Int32[iii];
                Int32[] qq1 = new Int32[iii];
                for (Int32 i = 0; i < iii; i++)
                {
                    Int32 ipuntL = linee[i];
                    qq1[i] = 0;
                    distLinea[i] = Int32.MaxValue;
                    if (ipuntL >= 0)
                    {
                        // A parsed elevation of 0 leaves distLinea at the largest Int32, so the
                        // nearest-line search below picks such a line only when no line with an
                        // elevation is near.
                        qq1[i] = (Int32)(Single.Parse(ViewQ.vectShapes[ipuntL].quota, nfi));
                        if (qq1[i] != 0)
                        {

                            Int32 numv = ViewQ.vectShapes[ipuntL].nVertices;
                            Int32 pntpL = ViewQ.vectShapes[ipuntL].pntpL;
                            Int32[] dist1 = new Int32[numv];
                            for (Int32 mm = 0; mm < numv; mm++)
                            {

                                // Squared distance in Int32: an offset of (3, 4) gives 25. Only
                                // the order of distances matters, so no square root is taken.
                                Int32 mmx = ViewQ.PL[pntpL].X - NEWPoint.X;
                                Int32 mmy = ViewQ.PL[pntpL].Y - NEWPoint.Y;
                                dist1[mm] = mmx * mmx + mmy * mmy;
                                pntpL++;
                            }
                            // A line's distance is that of its nearest vertex, not of its
                            // segments. Vertices at offsets giving 25 and 100 yield 25.
                            Int32 distq = dist1[0];
                            for (Int32 mm = 1; mm < numv; mm++)
                            {
                                if (distq > dist1[mm])
                                {
                                    distq = dist1[mm];
                                }
                            }
                            distLinea[i] = distq;
                        }
                    }
                }
                Int32 iisx = 0;
                for (iisx = 0; iisx < iii; iisx++)
                {
                    // The first candidate not rejected seeds the minimum search.
                    if (linee[iisx] >= 0)
                    {
                        break;
                    }
                }
                if (iisx == iii)
                {
                    string ppp = "area " + ist.ToString() + " anomala " + m.ToString()
                     + " " + iii0.ToString() + " " + nrr.ToString() +" "+numvt.ToString();
                    System.Windows.Forms.MessageBox.Show(ppp);
                    return;
                }
                // Strict comparison keeps the first of equal distances, so among ties the earlier
                // candidate's quota wins.
                Int32 distMin = distLinea[iisx];
                Int32 iidis = iisx;
                for (Int32 i = iisx; i < iii; i++)
                {
                    if (linee[i] < 0)
                    {
                        continue;
                    }
                    if (distMin > distLinea[i])
                    {
                        distMin = distLinea[i];
                        iidis = i;
                    }
                }
                quota[m] = qq1[iidis];
            }
            // i1 is the first sample with the lowest quota and i2 the first with the highest. If
            // every quota is equal both stay 0, DX is 0, and the result is π/2.
            Int32 q0 = quota[0];
            Int32 i1 = 0;
            Int32 nn = quota[0];
            Int32 i2 = 0;
            for (Int32 i = 0; i < nrr; i++)
            {
                if (q0 > quota[i])
                {
                    q0 = quota[i];
                    i1 = i;
                }
                if (nn < quota[i])
                {
                    nn = quota[i];
                    i2 = i;
                }
            }
            Int32 XM1 = XY[i1].X;
            Int32 YM1 = XY[i1].Y;
            Int32 XM2 = XY[i2].X;
            Int32 YM2 = XY[i2].Y;
            Int32 DX = XM2 - XM1;
            Int32 DY = YM2 - YM1;
            Int32 DX1 = DX;
            if (DX < 0)
            {
                DX1 = -DX;
            }
            // An absolute DX below 5 gives exactly π/2 instead of calling atan2, so near-vertical
            // pairs all map to one angle.
            if (DX1 < 5)
            {
                alphaR = Math.PI / 2;
                return;
            }
            // atan2 gives the full-circle direction in (-π, π]. With the lowest sample at (100,
            // 200) and the highest at (400, 600), DX = 300 and DY = 400, giving about 0.927 rad
            // (53.13°).
            alphaR = Math.Atan2(DY, DX);
        }
        /// <summary>
        /// Least-squares slope of Y on X: (n Σxy - Σx Σy) / (n Σx² - (Σx)²). For (0,1), (1,3),
        /// (2,5) this is (39 - 27) / (15 - 9) = 2. Points all at one X make the denominator 0, and
        /// Single division then yields infinity or NaN instead of throwing.
        /// </summary>
        private void regress(Point[] poly2, ref Single AA , Int32 ist)
        {
            Int32 iptt = poly2.Length;
            Single xsomm = 0;
            Single ysomm = 0;
            for (Int32 i = 0; i < iptt; i++)
            {
                xsomm = xsomm + poly2[i].X;
                ysomm = ysomm + poly2[i].Y;
            }
            Single xq = 0;
            for (Int32 i = 0; i < iptt; i++)
            {
                xq = xq + poly2[i].X * poly2[i].X;
            }
            Single xy = 0;
            for (Int32 i = 0; i < iptt; i++)
            {
                xy = xy + poly2[i].X * poly2[i].Y;
            }
            AA = (iptt * xy - xsomm * ysomm) / (iptt * xq - xsomm * xsomm);
        }
        /// <summary>
        /// Hatches the outer ring along a fixed angle and cuts gaps only for the second part, if
        /// there is one. It maps through ViewQ or Print as lst selects, thins with step 1 for the
        /// ring and 2 for the second part, then rotates both into the hatching frame in float.
        /// Crossings of the second part are kept only inside the current span, and the span is
        /// drawn in pieces around them.
        /// </summary>
        public void roccia22(BufferedGraphics buffer, Pen iPen, Int32 nVertices, Single dash0
        , Single dash1, Single dist_linee, Single inclinazione, Int32 ist, Int32 lst)
        {
            char[] delim0 = new char[] { ',', '/' };
            
            string[] words = new string[5];
            Int32 ipo = ViewQ.vectShapesA[ist].nParts;
            int[] Parts = new Int32[ipo + 1];
            if (ipo > 1)
            {
                words = ViewQ.vectShapesA[ist].Parts_string.Split(delim0);
                for (Int32 i = 0; i < ipo; i++)
                {
                    Parts[i] = Int32.Parse(words[i]);
                }
            }
            else
            {
                Parts[0] = 0;
            }
            Parts[ipo] = nVertices;
            // AA is 0 here, so atan gives 0 and the angle is just -inclinazione degrees. With
            // inclinazione 30 that is -30°, and alphaR ≈ -0.5236.
            Single AA = 0;
            double alpha = 0;
            alpha = Math.Atan(AA);
            alpha = 180 * alpha / Math.PI;
            alpha = alpha - inclinazione;
            double alphaR = Math.PI * alpha / 180;
            PointF[] poly1 = new PointF[1];
            PointF[] poly = new PointF[1];
            areaInt[] mArea = new areaInt[ipo];
            int iout = 0;
            // Vertex count of part 0; with a single part, Parts[1] is nVertices.
            int numv0 = Parts[1] - Parts[0];
            Point[] KK = new Point[numv0];
            Int32 ipr = ViewQ.vectShapesA[ist].pntPA + Parts[0];
            Int32 xoff;
            Int32 yoff;
            float scalaX;
            float scalaY;
            if (lst == 0)
            {
                xoff = ViewQ.Xoff;
                yoff = ViewQ.Yoff;
                scalaX = ViewQ.scalaX;
                scalaY = ViewQ.scalaY;
            }
            else
            {
                xoff = Print.Xorig;
                yoff = Print.Yorig;
                scalaX = Print.scalaX;
                scalaY = Print.scalaY;
            }
            for (Int32 i = 0; i < numv0; i++)
            {
                KK[i].X = (Int32)((ViewQ.PA[ipr].X - ViewQ.Xmin) * scalaX) + xoff;
                KK[i].Y = (Int32)((ViewQ.PA[ipr].Y - ViewQ.Ymin) * scalaY) + yoff;
                ipr++;
            }
            Single sca = 1;
            normalize(KK, ref poly1, sca, ist);
            numv0 = poly1.Length;
            Single si = (Single)(Math.Sin(alphaR));
            Single co = (Single)(Math.Cos(alphaR));
            poly = new PointF[numv0];
            // Rotation into the hatching frame after thinning. With alphaR -30° (co ≈ 0.866, si =
            // -0.5), (10, 0) becomes (8.66, 5), and the drawing code maps it back to (10, 0).
            for (Int32 i = 0; i < numv0; i++)
            {
                poly[i].X = poly1[i].X * co + poly1[i].Y * si;
                poly[i].Y = -poly1[i].X * si + poly1[i].Y * co;
            }
            ipr = 0;
            Single Xmin9 = poly[ipr].X;
            Single Xmax9 = poly[ipr].X;
            Single Ymin9 = poly[ipr].Y;
            Single Ymax9 = poly[ipr].Y;
            for (Int32 i = 1; i < numv0; i++)
            {
                if (poly[i].X < Xmin9)
                {
                    Xmin9 = poly[i].X;
                }
                if (poly[i].X > Xmax9)
                {
                    Xmax9 = poly[i].X;
                }
                if (poly[i].Y < Ymin9)
                {
                    Ymin9 = poly[i].Y;
                }
                if (poly[i].Y > Ymax9)
                {
                    Ymax9 = poly[i].Y;
                }
            }
            // Only mArea[0] is filled and read; it holds the rotated outer ring's count and
            // extent.
            mArea[iout].ipnt = 0;
            mArea[iout].nPoints = numv0;
            mArea[iout].Xmin = Xmin9;
            mArea[iout].Xmax = Xmax9;
            mArea[iout].Ymin = Ymin9;
            mArea[iout].Ymax = Ymax9;
            Int32 ninterno = 0;
            PointF[] npoly1 = new PointF[1];

            if (ipo > 1)
            {
                // The loop runs only for ij = 1, so only the second part is read.
                for (Int32 ij = 1; ij < 2; ij++)
                {
                    ipr = ViewQ.vectShapesA[ist].pntPA + Parts[ij];
                    Int32 nrr = Parts[ij + 1] - Parts[ij];
                    KK = new Point[nrr];
                    for (Int32 ij93 = 0; ij93 < nrr; ij93++)
                    {
                        // The hole uses the transform of the outer ring, and it is rotated into the
                        // hatching frame after normalize, like the outer ring.
                        KK[ij93].X = (Int32)((ViewQ.PA[ipr].X - ViewQ.Xmin) * scalaX) + xoff;
                        KK[ij93].Y = (Int32)((ViewQ.PA[ipr].Y - ViewQ.Ymin) * scalaY) + yoff;
                        ipr++;
                    }
                }
                Single scai = 2F;
                normalize(KK, ref npoly1, scai, ist);
                ninterno = npoly1.Length;
                // Same rotation as the outer ring, so its crossings share the rows' frame.
                for (Int32 i = 0; i < ninterno; i++)
                {
                    Single xs = npoly1[i].X;
                    npoly1[i].X = xs * co + npoly1[i].Y * si;
                    npoly1[i].Y = -xs * si + npoly1[i].Y * co;
                }
            }

            // Twenty-slot buffers for the outer ring's crossings in edge order, sorted, and the
            // marks the sort uses.
            Single[] xR2 = new Single[20];
            Single[] xR3 = new Single[20];
            Int32[] nrecuR = new Int32[20];
            Single ymini = mArea[0].Ymin;
            // offs stays 0, so the grid that restarts after a gap is the set of multiples of sp.
            Single offs = 0;
            for (; ; )
            {
                // Rows start one dist_linee past the rotated ring's lowest Y and stop once they
                // reach its highest Y.
                ymini = ymini + dist_linee;
                if (ymini >= mArea[0].Ymax)
                {
                    return;
                }
                int inters1 = 0;
                numv0 = mArea[0].nPoints;
                for (Int32 i = 0; i < numv0 - 1; i++)
                {
                    if (poly[i].Y > poly[i + 1].Y && ymini >= poly[i + 1].Y && ymini < poly[i].Y)
                    {
                        inters1 = inters1 + 1;
                    }
                    if (poly[i].Y < poly[i + 1].Y && ymini < poly[i + 1].Y && ymini >= poly[i].Y)
                    {
                        inters1 = inters1 + 1;
                    }
                }
                // Odd counts are skipped, and so are counts over 18.
                if (inters1 % 2 != 0)
                {
                    continue;
                }
                if (inters1 > 18)
                {
                    continue;
                }
                int ipr11 = 0;
                for (Int32 i = 0; i < numv0 - 1; i++)
                {
                    if (poly[i].Y > poly[i + 1].Y)
                    {
                        if (ymini >= poly[i + 1].Y && ymini < poly[i].Y)
                        {
                            Single x0 = poly[i].X;
                            Single x_1 = poly[i + 1].X;
                            Single y_1 = poly[i + 1].Y;
                            Single y0 = poly[i].Y;
                            Single xi = (ymini - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                            xR2[ipr11] = xi;
                            ipr11 = ipr11 + 1;
                        }
                    }
                    else
                    {
                        if (poly[i].Y < poly[i + 1].Y && ymini < poly[i + 1].Y && ymini >= poly[i].Y)
                        {
                            Single x0 = poly[i].X;
                            Single x_1 = poly[i + 1].X;
                            Single y_1 = poly[i + 1].Y;
                            Single y0 = poly[i].Y;
                            Single xi = (ymini - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                            xR2[ipr11] = xi;
                            ipr11 = ipr11 + 1;
                        }
                        // Stops collecting at 13 crossings. The check runs only after a rising or
                        // level edge.
                        if (ipr11 >= 13)
                        {
                            break;
                        }
                    }
                }
                for (Int32 i = 0; i < ipr11; i++)
                {
                    nrecuR[i] = 0;
                }
                for (int ii = 0; ii < ipr11; ii++)
                {
                    int i2 = 0;
                    for (i2 = 0; i2 < ipr11; i2++)
                    {
                        if (nrecuR[i2] == 0)
                        {
                            Xmin9 = xR2[i2];
                            break;
                        }
                    }
                    int jj = 0;
                    for (int j = 0; j < ipr11; j++)
                    {
                        if (j != i2 && Xmin9 > xR2[j] && nrecuR[j] == 0)
                        {
                            Xmin9 = xR2[j];
                            jj = j;
                        }
                        if (j == i2)
                        {
                            jj = j;
                        }
                    }
                    xR3[ii] = xR2[jj];
                    nrecuR[jj] = 1;
                }
                Int32 ipiu = (ipr11 + 1) / 2;
                Single xx = 0;
                Single xfin = 0;
                Single sp = dash0 + dash1;
                PointF pd = new PointF(xx, ymini);
                PointF pa = new PointF(xfin, ymini);

                for (Int32 i = 0; i < ipiu; i++)
                {
                    Int32 ipai = 2 * i;
                    xx = xR3[ipai];
                    Single x1 = xR3[ipai + 1];
                    // Spans start at the left crossing itself, with no grid snapping.
                    if (xx > x1)
                    {
                        continue;
                    }
                    // Counts crossings of the second part along the whole row. Only a nonzero
                    // count leads to the in-span collection below.
                    inters1 = 0;
                    for (Int32 ij = 0; ij < ninterno - 1; ij++)
                    {
                        if (npoly1[ij].Y > npoly1[ij + 1].Y && ymini >= npoly1[ij + 1].Y && ymini < npoly1[ij].Y)
                        {
                            inters1 = inters1 + 1;
                        }
                        if (npoly1[ij].Y < npoly1[ij + 1].Y && ymini < npoly1[ij + 1].Y && ymini >= npoly1[ij].Y)
                        {
                            inters1 = inters1 + 1;
                        }
                    }
                    if (inters1 != 0)
                    {
                        ipr11 = 0;
                        Single[] xI2 = new Single[20];
                        Single[] xI3 = new Single[20];
                        Int32[] nrecuI = new Int32[20];
                        for (Int32 ij = 0; ij < ninterno - 1; ij++)
                        {
                            if (npoly1[ij].Y > npoly1[ij + 1].Y)
                            {
                                if (ymini >= npoly1[ij + 1].Y && ymini < npoly1[ij].Y)
                                {
                                    Single x0 = npoly1[ij].X;
                                    Single x_1 = npoly1[ij + 1].X;
                                    Single y_1 = npoly1[ij + 1].Y;
                                    Single y0 = npoly1[ij].Y;
                                    Single xi = (ymini - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                                    // Crossings outside the current span are dropped, so only gaps
                                    // that lie inside it are cut.
                                    if (xi < xx || xi > x1) continue;
                                    xI2[ipr11] = xi;
                                    ipr11 = ipr11 + 1;
                                }
                            }
                            else
                            {
                                if (npoly1[ij].Y < npoly1[ij + 1].Y && ymini < npoly1[ij + 1].Y && ymini >= npoly1[ij].Y)
                                {
                                    Single x0 = npoly1[ij].X;
                                    Single x_1 = npoly1[ij + 1].X;
                                    Single y_1 = npoly1[ij + 1].Y;
                                    Single y0 = npoly1[ij].Y;
                                    Single xi = (ymini - y_1) * (x0 - x_1) / (y0 - y_1) + x_1;
                                    if (xi < xx || xi > x1) continue;
                                    xI2[ipr11] = xi;
                                    ipr11 = ipr11 + 1;
                                }
                                if (ipr11 >= 17)
                                {
                                    break;
                                }
                            }
                        }
                        // inters1 becomes the in-span count. A count of 0 means the whole-span
                        // drawing below runs after all.
                        inters1 = ipr11;
                        for (Int32 iL = 0; iL < ipr11; iL++)
                        {
                            nrecuI[iL] = 0;
                        }
                        for (int ii = 0; ii < ipr11; ii++)
                        {
                            int i2 = 0;
                            for (i2 = 0; i2 < ipr11; i2++)
                            {
                                if (nrecuI[i2] == 0)
                                {
                                    Xmin9 = xI2[i2];
                                    break;
                                }
                            }
                            int jj = 0;
                            for (int j = 0; j < ipr11; j++)
                            {
                                if (j != i2 && Xmin9 > xI2[j] && nrecuI[j] == 0)
                                {
                                    Xmin9 = xI2[j];
                                    jj = j;
                                }
                                if (j == i2)
                                {
                                    jj = j;
                                }
                            }
                            xI3[ii] = xI2[jj];
                            nrecuI[jj] = 1;
                        }
                        // With one hole crossing pair in the span, dashes run to the hole's left
                        // edge, restart on the dash grid after its right edge, and continue to x1.
                        // With two pairs the same is done around each. With none the span is
                        // drawn whole below. Any other count draws nothing on this span.
                        if (ipr11 == 2)
                        {
                            Single xh = xI3[0];
                            do
                            {
                                xfin = xx + dash0;
                                if (xfin > xh)
                                {
                                    xfin = xh;
                                }
                                pd.X = xx * co - ymini * si;
                                pd.Y = xx * si + ymini * co;
                                pa.X = xfin * co - ymini * si;
                                pa.Y = xfin * si + ymini * co;
                                buffer.Graphics.DrawLine(iPen, pd, pa);
                                xx = xfin + dash1;
                            } while (xx < xh);
                            // Snaps the restart onto multiples of sp. With sp 4, a right crossing
                            // of 5 gives 8 and one of -5 gives -4.
                            xx = xI3[1];
                            if (offs < xx)
                            {
                                for (Int32 k = 0; k < 1000; k++)
                                {
                                    if (offs + k * sp >= xx)
                                    {
                                        xx = offs + k * sp;
                                        break;
                                    }
                                }
                            }
                            if (offs > xx)
                            {
                                for (Int32 k = 0; k < 1000; k++)
                                {
                                    if (offs - k * sp <= xx)
                                    {
                                        xx = offs - (k - 1) * sp;
                                        break;
                                    }
                                }
                            }
                            do
                            {
                                xfin = xx + dash0;
                                if (xfin > x1)
                                {
                                    xfin = x1;
                                }
                                pd.X = xx * co - ymini * si;
                                pd.Y = xx * si + ymini * co;
                                pa.X = xfin * co - ymini * si;
                                pa.Y = xfin * si + ymini * co;
                                buffer.Graphics.DrawLine(iPen, pd, pa);
                                xx = xfin + dash1;
                            } while (xx < x1);
                        }
                        // Two gaps: dashes run to the first gap's left edge, restart after its
                        // right edge, run to the second gap's left edge, restart after it, and
                        // continue to x1.
                        if (ipr11 == 4)
                        {
                            Single xh = xI3[0];
                            do
                            {
                                xfin = xx + dash0;
                                if (xfin > xh)
                                {
                                    xfin = xh;
                                }
                                pd.X = xx * co - ymini * si;
                                pd.Y = xx * si + ymini * co;
                                pa.X = xfin * co - ymini * si;
                                pa.Y = xfin * si + ymini * co;
                                buffer.Graphics.DrawLine(iPen, pd, pa);
                                xx = xfin + dash1;
                            } while (xx < xh);
                            xx = xI3[1];
                            if (offs < xx)
                            {
                                for (Int32 k = 0; k < 1000; k++)
                                {
                                    if (offs + k * sp >= xx)
                                    {
                                        xx = offs + k * sp;
                                        break;
                                    }
                                }
                            }
                            if (offs > xx)
                            {
                                for (Int32 k = 0; k < 1000; k++)
                                {
                                    if (offs - k * sp <= xx)
                                    {
                                        xx = offs - (k - 1) * sp;
                                        break;
                                    }
                                }
                            }
                            // Left edge of the second gap, so the dashes of the middle piece stop
                            // there.
                            xh = xI3[2];
                            do
                            {
                                xfin = xx + dash0;
                                if (xfin > xh)
                                {
                                    xfin = xh;
                                }
                                pd.X = xx * co - ymini * si;
                                pd.Y = xx * si + ymini * co;
                                pa.X = xfin * co - ymini * si;
                                pa.Y = xfin * si + ymini * co;
                                buffer.Graphics.DrawLine(iPen, pd, pa);
                                xx = xfin + dash1;
                            } while (xx < xh);
                            xx = xI3[3];
                            if (offs < xx)
                            {
                                for (Int32 k = 0; k < 1000; k++)
                                {
                                    if (offs + k * sp >= xx)
                                    {
                                        xx = offs + k * sp;
                                        break;
                                    }
                                }
                            }
                            if (offs > xx)
                            {
                                for (Int32 k = 0; k < 1000; k++)
                                {
                                    if (offs - k * sp <= xx)
                                    {
                                        xx = offs - (k - 1) * sp;
                                        break;
                                    }
                                }
                            }
                            do
                            {
                                xfin = xx + dash0;
                                if (xfin > x1)
                                {
                                    xfin = x1;
                                }
                                pd.X = xx * co - ymini * si;
                                pd.Y = xx * si + ymini * co;
                                pa.X = xfin * co - ymini * si;
                                pa.Y = xfin * si + ymini * co;
                                buffer.Graphics.DrawLine(iPen, pd, pa);
                                xx = xfin + dash1;
                            } while (xx < x1);
                        }
                    }
                    // Drawn when the row misses the second part or none of its crossings fall
                    // inside the span; each dash is rotated back into screen coordinates.
                    if (inters1 == 0)
                    {
                        do
                        {
                            xfin = xx + dash0;
                            if (xfin > x1)
                            {
                                xfin = x1;
                            }
                            pd.X = xx * co - ymini * si;
                            pd.Y = xx * si + ymini * co;
                            pa.X = xfin * co - ymini * si;
                            pa.Y = xfin * si + ymini * co;
                            buffer.Graphics.DrawLine(iPen, pd, pa);
                            xx = xfin + dash1;
                        } while (xx < x1);
                    }
                }
            }
        }
    }
}
