/*
 * Edits trail polylines kept in shared static arrays: each vectShapes record points into the
 * shared point array PL through an offset (pntpL) and a vertex count (nVertices). Splitting,
 * joining and text import each copy points into the free space after the last shape's points, fill
 * a new record at index nShapes, run the bounding-box, altitude and length helpers on it, and only
 * then raise nShapes. The shapes they replace are not removed; they are flagged through modifica.
 * Trail altitude is built per vertex by looking up the nearest contour line through a shrinking
 * search window; the values are then clamped and smoothed, and give a 3D length and a mean
 * altitude. openUnione restores the chosen zipped map sheets into a working folder and reloads
 * every layer from it.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;

namespace TorbeVia
{
  public partial class ViewQ : Form, IDisposable
  {
    /* 
    routine di suddivisione sentiero su due sentieri
     */
    private int suddivisione_linea()
    {
      // verifica spazio

      int sel_sen = nShapes - 1;

      // Splits the shape at selected_linea at the vertex indices split_points[0..splitNodo-1] into
      // splitNodo+1 new shapes. It returns -1 after a message when a space or piece-size check
      // fails, and 0 otherwise. This check compares the last used index nShapes-1 plus splitNodo
      // against max_nShapes.
      if (sel_sen + splitNodo > max_nShapes)
      {
        MessageBox.Show("eccessivo numero di linee: ");
        return (-1);
      }

      int nVert = vectShapes[sel_sen].nVertices;
      // Free space in PL starts just after the points of the last shape, at its pntpL plus its
      // vertex count. indp keeps that start, because every new piece is addressed relative to it.
      int ipL = vectShapes[sel_sen].pntpL + nVert;
      // verifica numero di nuovi vertici
      int indp = ipL;
      nVert = vectShapes[selected_linea].nVertices;

      // The selected line's vertex count is what must fit between the free start and max_nPoints.
      if (ipL + nVert > max_nPoints)
      {
        int difp = max_nPoints - ipL;
        int nv = vectShapes[selected_linea].nVertices + vectShapes[isel_selected].nVertices;
        MessageBox.Show("eccessivo numero di nuovi punti  " + nv.ToString() + " / " + difp.ToString());
        return (-1);
      }

      // All vertices are copied once. The pieces below are overlapping ranges inside this single
      // copy, so each cut vertex ends one piece and starts the next without being duplicated.
      int j = vectShapes[selected_linea].pntpL;

      for (int i = 0; i < nVert; i++)
      {
        PL[ipL] = PL[j];
        j++;
        ipL++;
      }

      int itype = vectShapes[selected_linea].tipo;

      // riordino i punti di taglio
      if (splitNodo > 1 && (split_points[0] > split_points[1]))
      {
        // When the first two cut points are descending, the first splitNodo entries are reversed,
        // so {7,3} becomes {3,7}. Only the first pair is compared, and the temporary array holds
        // at most 10 entries.
        int[] sp1 = new int[10];
        int is1 = splitNodo - 1;
        for (int i1 = 0; i1 < splitNodo; i1++)
        {
          sp1[i1] = split_points[is1];
          is1--;
        }
        for (int i1 = 0; i1 < splitNodo; i1++)
        {
          split_points[i1] = sp1[i1];
        }
      }

      // New pieces get consecutive IDs continuing from the numID of the last shape.
      int nid = vectShapes[nShapes - 1].numID;
      nid++;

      // Every piece is checked for at least two vertices before any record is written. Example:
      // with 10 vertices and cuts {3,7}, the pieces are 0..3 (4 vertices), 3..7 (7-3+1 = 5) and
      // 7..9 (10-7 = 3). A cut at 0 or at index 9 would give a one-vertex piece and is rejected.
      nVert = split_points[0] + 1;
      if (nVert <= 1)
      {
        MessageBox.Show("linea con 1 vertice - 0");
        return (-1);
      }

      if (splitNodo == 1)
      {
        nVert = vectShapes[selected_linea].nVertices - split_points[0];
      }
      else
      {
        nVert = split_points[1] - split_points[0] + 1;
      }
      if (nVert <= 1)
      {
        MessageBox.Show("linea con 1 vertice - 1");
        return (-1);
      }

      if (splitNodo > 1)
      {
        for (int is1 = 1; is1 < splitNodo; is1++)
        {
          if (is1 < (splitNodo - 1))
          {
            nVert = split_points[is1 + 1] - split_points[is1] + 1;
          }
          else
          {
            nVert = vectShapes[selected_linea].nVertices - split_points[is1];
          }
          if (nVert <= 1)
          {
            MessageBox.Show("linea con 1 vertice - 2");
            return (-1);
          }
        }
      }

      // Each record gets pntpL and nVertices before the helpers run, because the bounding-box and
      // length routines read both fields.
      int ii = nShapes;

      vectShapes[ii].numID = nid;
      vectShapes[ii].nVertices = split_points[0] + 1;
      vectShapes[ii].pntSimb = vectShapes[selected_linea].pntSimb;
      vectShapes[ii].pntpL = indp;
      vectShapes[ii].modifica = 3;
      vectShapes[ii].edizione = "3";
      vectShapes[ii].tipo = itype;
      // Bounding box, placeholder altitude and plan length are filled in this order for every new
      // piece.
      vectShapesPointAB(ii);
      vectShapesQuota(ii);
      vectShapesLunghezza(ii);
      ii++;
      nid++;

      vectShapes[ii].numID = nid;
      if (splitNodo == 1)
      {
        vectShapes[ii].nVertices = vectShapes[selected_linea].nVertices - split_points[0];
      }
      else
      {
        vectShapes[ii].nVertices = split_points[1] - split_points[0] + 1;
      }
      // The second piece starts at the first cut vertex inside the copy, so it shares that vertex
      // with the first piece.
      vectShapes[ii].pntpL = indp + split_points[0];
      vectShapes[ii].pntSimb = vectShapes[selected_linea].pntSimb;
      vectShapes[ii].modifica = 3;
      vectShapes[ii].edizione = "3";
      vectShapes[ii].tipo = itype;
      vectShapesPointAB(ii);
      vectShapesQuota(ii);
      vectShapesLunghezza(ii);
      ii++;
      nid++;

      if (splitNodo > 1)
      {
        int ik = splitNodo - 1;
        for (int is1 = 1; is1 < splitNodo; is1++)
        {
          vectShapes[ii].numID = nid;
          // Later pieces start at their own cut point; the last one runs to the end of the copy.
          vectShapes[ii].pntpL = indp + split_points[is1];
          vectShapes[ii].pntSimb = vectShapes[selected_linea].pntSimb;
          if (is1 < ik)
          {
            vectShapes[ii].nVertices = split_points[is1 + 1] - split_points[is1] + 1;
          }
          else
          {
            vectShapes[ii].nVertices = vectShapes[selected_linea].nVertices - split_points[is1];
          }
          vectShapes[ii].modifica = 3;
          vectShapes[ii].edizione = "3";
          vectShapes[ii].tipo = itype;
          vectShapesPointAB(ii);
          vectShapesQuota(ii);
          vectShapesLunghezza(ii);
          ii++;
          nid++;
        }
      }

      // Marks the line data as modified.
      Save.modificaLinea = 1;

      int nn = splitNodo + 1;

      // nShapes is raised only here, after all splitNodo+1 records are complete.
      nShapes = nShapes + nn;

      int nidd = vectShapes[selected_linea].numID;

      // ii is reused as a flag holding the index of the first note attached to the original numID,
      // or -1 when none exists; it only adds a warning to the question.
      ii = (-1);
      for (int i = 0; i < no_noteSentieri; i++)
      {
        if (vectNote[i].numID == nidd)
        {
          ii = i;
          break;
        }
      }

      string numSel = vectShapes[selected_linea].numID.ToString();

      string smsg1 = "sentiero " + numSel + " suddiviso in " + nn.ToString() + " nuovi sentieri, si vuole cancellare il sentiero " + numSel + " ?";
      if (ii >= 0)
      {
        smsg1 +=    "  sono presenti delle note sul sentiero";
      }

      string stitle1 = "suddivisione sentiero";
      // Yes only flags the original: a shape already marked 3, as new shapes here are, becomes 5,
      // and any other becomes 2. compute_Alt skips both values. No leaves the original and the
      // pieces all active.
      if (MessageBox.Show(smsg1, stitle1,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
      {
        if (vectShapes[selected_linea].modifica == 3)
        {
          vectShapes[selected_linea].modifica = 5;
        }
        else
        {
          vectShapes[selected_linea].modifica = 2;
        }
      }
      return (0);
    }
    // routine determinazione punti A eP B
    public static void vectShapesPointAB(int ipt)
    {

      // Computes the axis-aligned bounding box of a shape's vertices: PointA holds the minimum X
      // and Y, PointB the maximum. For example, (5,9),(2,4),(7,1) gives A(2,1) and B(7,9). At
      // least one vertex is required. compute_Alt uses these boxes as its first filter.
      int nVert = vectShapes[ipt].nVertices;
      int ipL = vectShapes[ipt].pntpL;
      int xmin = PL[ipL].X;
      int xmax = PL[ipL].X;
      int ymin = PL[ipL].Y;
      int ymax = PL[ipL].Y;

      for (int i = 1; i < nVert; i++)
      {
        ipL++;
        if (xmin > PL[ipL].X)
        {
          xmin = PL[ipL].X;
        }
        if (xmax < PL[ipL].X)
        {
          xmax = PL[ipL].X;
        }
        if (ymin > PL[ipL].Y)
        {
          ymin = PL[ipL].Y;
        }
        if (ymax < PL[ipL].Y)
        {
          ymax = PL[ipL].Y;
        }

      }
      vectShapes[ipt].PointA.X = xmin;
      vectShapes[ipt].PointA.Y = ymin;
      vectShapes[ipt].PointB.X = xmax;
      vectShapes[ipt].PointB.Y = ymax;
    }
    /* 
    unione dei sentieri
     */
    public static void unione_linee()
    {

      // Joins the shapes listed in ElencoSentieri.numSelez[0..inum-1, 0], in list order, into one
      // new shape at nShapes. Its points are written into the free space after the last shape's
      // points.
      int sel_sen = nShapes - 1;

      int nVert = vectShapes[sel_sen].nVertices;
      int ipL = vectShapes[sel_sen].pntpL + nVert;
      // check line verify
      //
      int nSenSel = ElencoSentieri.inum;
      nVert = 0;
      // The joined line keeps every source vertex, including both touching endpoints at each
      // joint, so its size is the plain sum of the source counts.
      for (int i = 0; i < nSenSel; i++)
      {
        int ipt = ElencoSentieri.numSelez[i, 0];
        nVert += vectShapes[ipt].nVertices;
      }

      if (ipL + nVert > max_nPoints)
      {
        int difp = max_nPoints - ipL;
        int nv = vectShapes[selected_linea].nVertices + vectShapes[isel_selected].nVertices;
        MessageBox.Show("eccessivo numero di nuovi punti  " + nv.ToString() + " / " + difp.ToString());
        return;
      }
      //      
      // verifica congruenza dei sentieri
      //
      int nVerTot = nVert;
      // For each consecutive pair, squared distances between the four endpoint pairings decide the
      // direction in which each line is copied. The names do not match what is measured: len_i1_f0
      // is end(i+1) to start(i), and len_f0_i1 is end(i) to start(i+1).
      for (int i = 0; i < (nSenSel - 1); i++)
      {
        int iptA = ElencoSentieri.numSelez[i, 0];
        int ipt1 = ElencoSentieri.numSelez[i + 1, 0];
        int ipL0 = vectShapes[iptA].pntpL;
        int ipL1 = vectShapes[ipt1].pntpL;
        int idis = 1;

        // distanza inizio 1  - inizio 0
        double x = (double)PL[ipL1].X - (double)PL[ipL0].X;
        double y = (double)PL[ipL1].Y - (double)PL[ipL0].Y;
        double len_i1_i0 = (x * x) + (y * y);
        // distanza fine 1 - inizio 0
        nVert = vectShapes[ipt1].nVertices;
        ipL1 = ipL1 + nVert - 1;
        x = (double)PL[ipL1].X - (double)PL[ipL0].X;
        y = (double)PL[ipL1].Y - (double)PL[ipL0].Y;
        double len_i1_f0 = (x * x) + (y * y);
        // distanza fine 0 -- inizio 1
        nVert = vectShapes[iptA].nVertices;
        ipL0 = ipL0 + nVert - 1;
        ipL1 = vectShapes[ipt1].pntpL;
        x = (double)PL[ipL1].X - (double)PL[ipL0].X;
        y = (double)PL[ipL1].Y - (double)PL[ipL0].Y;
        double len_f0_i1 = (x * x) + (y * y);
        // distanza fine 0 -- fine 1
        nVert = vectShapes[ipt1].nVertices;
        ipL1 = ipL1 + nVert - 1;
        x = (double)PL[ipL1].X - (double)PL[ipL0].X;
        y = (double)PL[ipL1].Y - (double)PL[ipL0].Y;
        double len_f0_f1 = (x * x) + (y * y);

        // verifica congruenza
        idis = 0;
        // The tests run in sequence, so a later true test overrides an earlier one. 1: end(i)
        // nearest start(i+1), both forward. 2: end(i) nearest end(i+1), i+1 reversed. 3: start(i)
        // nearest start(i+1), i reversed. 4: start(i) nearest end(i+1), both reversed. Example: i
        // (0,0)->(10,0) and i+1 (20,0)->(11,0) give 400, 121, 100 and 1; only test 2 holds,
        // producing (0,0)..(10,0),(11,0)..(20,0).
        if (len_f0_i1 < len_i1_i0 && len_f0_i1 < len_f0_f1)
        {
          idis = 1;
        }
        if (len_f0_f1 < len_i1_f0 && len_f0_i1 > len_f0_f1)
        {
          idis = 2;
        }
        if (len_f0_i1 > len_i1_i0 && len_i1_i0 < len_i1_f0)
        {
          idis = 3;
        }
        if (len_f0_f1 > len_i1_f0 && len_i1_i0 > len_i1_f0)
        {
          idis = 4;
        }

        // prima riga
        if (i == 0)
        {
          // Only the first line is written on its own, in the direction its pair chose. Every
          // later line is written as the second member of a pair, so its orientation comes from
          // the pair before it.
          int ipt = ElencoSentieri.numSelez[i, 0];
          nVert = vectShapes[ipt].nVertices;
          if (idis == 1 || idis == 2)
          {
            ipL0 = vectShapes[ipt].pntpL;
            for (int ip1 = 0; ip1 < nVert; ip1++)
            {
              PL[ipL] = PL[ipL0];
              ipL++;
              ipL0++;
            }
          }
          if (idis == 3 || idis == 4)
          {
            ipL0 = vectShapes[ipt].pntpL + nVert - 1;
            for (int ip1 = 0; ip1 < nVert; ip1++)
            {
              PL[ipL] = PL[ipL0];
              ipL++;
              ipL0--;
            }
          }
        }
        // riga successiva modifica riga 1
        //

        // in stessa direzione riga 0
        if (idis == 1 || idis == 3)
        {
          // Copies line i+1 from its first vertex to its last, right after what is already
          // written.
          int ipt = ElencoSentieri.numSelez[i + 1, 0];
          nVert = vectShapes[ipt].nVertices;
          ipL0 = vectShapes[ipt].pntpL;
          for (int ip1 = 0; ip1 < nVert; ip1++)
          {
            PL[ipL] = PL[ipL0];
            ipL++;
            ipL0++;
          }
        }
        // in direzione opposta
        if (idis == 2 || idis == 4)
        {
          // Copies line i+1 from its last vertex back to its first.
          int ipt = ElencoSentieri.numSelez[i + 1, 0];
          nVert = vectShapes[ipt].nVertices;
          ipL0 = vectShapes[ipt].pntpL + nVert - 1;
          for (int ip1 = 0; ip1 < nVert; ip1++)
          {
            PL[ipL] = PL[ipL0];
            ipL++;
            ipL0--;
          }
        }

      }

      int ii = nShapes;
      nVert = vectShapes[ii - 1].nVertices;
      // The previous last shape ends exactly where copying began, so this offset matches the start
      // of the joined points.
      vectShapes[ii].pntpL = vectShapes[ii - 1].pntpL + nVert;
      vectShapes[ii].nVertices = nVerTot;
      vectShapes[ii].modifica = 3;

      // Helpers run after pntpL and nVertices are set, as in the split routine.
      vectShapesPointAB(ii);
      vectShapesQuota(ii);
      vectShapesLunghezza(ii);

      Save.modificaLinea = 1;

      // The joined shape takes the symbol of the first selected line.
      int ipt0 = ElencoSentieri.numSelez[0, 0];
      vectShapes[ii].pntSimb = vectShapes[ipt0].pntSimb;

      vectShapes[ii].edizione = "3";
      // The new ID follows the numID of the previous last shape.
      int nid = vectShapes[ii - 1].numID;
      nid++;
      vectShapes[ii].numID = nid;
      nShapes++;

      // costruzione stringa interrogazione
      string scl = string.Empty;
      // Builds the source list for the question, for example "12 + 15 + 20".
      for (int i = 0; i < nSenSel; i++)
      {
        int ipt = ElencoSentieri.numSelez[i, 0];
        scl += vectShapes[ipt].numID.ToString();
        if (i < (nSenSel - 1))
        {
          scl = scl + " + ";
        }
      }

      // ipt0 is reused as a flag: it holds the first note found on any source line and stops the
      // search at the first hit.
      ipt0 = -1;
      for (int i = 0; i < nSenSel; i++)
      {
        int ipt = ElencoSentieri.numSelez[i, 0];
        int numID_src = vectShapes[ipt].numID;
        for (int i1 = 0; i1 < no_noteSentieri; i1++)
        {
          if (vectNote[i1].numID == numID_src)
          {
            ipt0 = i1;
            break;
          }
        }
        if (ipt0 >= 0)
        {
          break;
        }
      }

      scl = "creato il nuovo sentiero " + nid.ToString() + " = " + scl;
      scl = scl + ", si vuole cancellare i sentieri originari ?";

      if (ipt0 >= 0)
      {
        // verifica se presenti note attinenti alla mappa
        scl = scl + "  sono presenti delle note su questi sentieri";
      }

      string stitle = "unione sentieri";


      if (MessageBox.Show(scl, stitle,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
      {
        // Same flagging as in the split: 3 becomes 5, anything else becomes 2.
        for (int i = 0; i < nSenSel; i++)
        {
          int ipt = ElencoSentieri.numSelez[i, 0];
          if (vectShapes[ipt].modifica == 3)
          {
            vectShapes[ipt].modifica = 5;
          }
          else
          {
            vectShapes[ipt].modifica = 2;
          }
        }
      }
    }
    public static void vectShapesQuota(int ipt)
    {
      // New shapes get the placeholder altitude "0"; a real value is set only by
      // lunghezza_sentiero.
      vectShapes[ipt].quota = "0";
    }
    public static void vectShapesLunghezza(int ipt)
    {

      // Sums the plan length of each segment. For example, (0,0),(3,4),(6,8) gives 5+5 = 10,
      // written with "F" as 10.00 using the current culture's decimal separator.
      int nVert = vectShapes[ipt].nVertices;
      int ipL = vectShapes[ipt].pntpL;
      double perc = 0;
      int ip = ipL;
      int ip1 = ipL + 1;
      for (int i = 1; i < nVert; i++)
      {
        double x = (double)PL[ip1].X - PL[ip].X;
        double y = (double)PL[ip1].Y - PL[ip].Y;
        double d1 = Math.Sqrt((x * x) + (y * y));
        perc = perc + d1;
        ip++;
        ip1++;
      }
      vectShapes[ipt].lunghezza = perc.ToString("F");

    }

    /* 
    routina riordinamento primo nodo
     */
    private void riordino_nodi()
    {
      // Only a two-cut selection is reordered, by swapping the cuts when they are descending;
      // other counts return unchanged.
      if (splitNodo == 1)
      {
        return;
      }
      if (splitNodo == 2)
      {
        int i0 = split_points[0];
        int i1 = split_points[1];

        if (i1 > i0)
        {
          return;
        }

        split_points[0] = i1;
        split_points[1] = i0;
      }
    }
    public static void esportazione_txt()
    {
      // The default name is the GPS folder plus the element name, an underscore and the selected
      // shape index, for example "<folder>name_7.txt".
      string sfile = FormIniz.cartellaGPS + FormIniz.nameElement;
      sfile = sfile + "_" + selected_linea.ToString() + ".txt";

      SaveFileDialog fg = new SaveFileDialog();
      fg.Filter = "Text Files | *.txt";
      fg.DefaultExt = "txt";
      fg.FileName = sfile;
      fg.InitialDirectory = FormIniz.cartellaGPS;

      // Determine if the user selected a file name from the saveFileDialog.
      if (DialogResult.OK == fg.ShowDialog())
      {
        // Open the selected file to write.
        StreamWriter objWriter = new StreamWriter(fg.FileName);
        int nVert = vectShapes[selected_linea].nVertices;

        // The header is the element name and the vertex count separated by a space; importa_linee
        // reads the count back from this line.
        string sLine = FormIniz.nameElement;
        sLine = sLine + " " + nVert.ToString();

        objWriter.WriteLine(sLine);

        int j = vectShapes[selected_linea].pntpL;

        for (int i = 0; i < nVert; i++)
        {
          // Each vertex is written as integer X and Y on one line, separated by a space.
          sLine = PL[j].X.ToString() + " " + PL[j].Y.ToString();
          objWriter.WriteLine(sLine);

          j++;
        }

        objWriter.Close();
      }
    }
    public static void importa_linee()
    {

      // leggo il file di descrizione dell' elemento

      OpenFileDialog fd = new OpenFileDialog();
      // Imports one line from a text file in the format esportazione_txt writes, as a new shape
      // appended at nShapes.
      fd.Filter = "Text Files | *.txt";
      fd.DefaultExt = "txt";
      fd.InitialDirectory = FormIniz.cartellaGPS;

      if (DialogResult.OK == fd.ShowDialog())
      {
        char[] delimiterChars = { ' ' };
        string line;
        string[] words;

        // Open the selected file to read.
        StreamReader objReader = File.OpenText(fd.FileName);

        line = objReader.ReadLine();

        words = line.Split(delimiterChars);
        // The count is taken as the second space-separated token. A header whose name contains a
        // space would therefore place a name fragment there and fail to parse.
        int nVert = int.Parse(words[1]);

        // verifica spazio
        int sel_sen = nShapes - 1;
        // The free start in PL is computed as in the split, and the file's vertex count must fit
        // before max_nPoints.
        int nv0 = vectShapes[sel_sen].nVertices;
        int ipL = vectShapes[sel_sen].pntpL + nv0;
        int nv = ipL + nVert;

        if (nv > max_nPoints)
        {
          MessageBox.Show("eccessivo numero di nuovi punti  " + nv.ToString() + " / " + max_nPoints.ToString());
          return;
        }

        int indp = ipL;
        // Reads exactly nVert further lines, each "X Y" in integers.
        for (int i = 0; i < nVert; i++)
        {
          line = objReader.ReadLine();
          words = line.Split(delimiterChars);
          PL[indp].X = int.Parse(words[0]);
          PL[indp].Y = int.Parse(words[1]);
          indp++;
        }
        objReader.Close();

        int i1 = nShapes;

        // The offset is the previous last shape's end, which is where the points were just
        // written.
        vectShapes[i1].pntpL = vectShapes[i1 - 1].pntpL + nv0;
        vectShapes[i1].nVertices = nVert;
        vectShapes[i1].modifica = 3;

        //  assegnazione punti a,b
        vectShapesPointAB(i1);

        // assegnazione altitudine
        vectShapesQuota(i1);

        // lunghezza
        vectShapesLunghezza(i1);

        Save.modificaLinea = 1;

        int ipSim = -1;
        // Looks for the first loaded symbol whose code contains this fixed code. If none is found,
        // its properties are loaded from the SQL Server Compact symbol database.
        string cicli = "5L000SE";
        for (int i = 0; i < nSimb; i++)
        {
          if (vectS[i].codice.Contains(cicli))
          {
            ipSim = i;
            break;
          }
        }

        int irID;

        if (ipSim == -1)
        {
          // se non trovo il codice del simbolo lo aggiungo
          using (SqlCeConnection cn = new SqlCeConnection("Data Source=" + FormIniz.cartellaSimbCE + ";"))
          {
            cn.Open();
            using (SqlCeCommand cmd = cn.CreateCommand())
            {
              // The code is passed as a parameter rather than concatenated into the query text.
              cmd.CommandText = "select * from LINE where codice_linea = @codice";
              cmd.Parameters.AddWithValue("@codice", cicli);
              SqlCeDataReader dr = cmd.ExecuteReader();
              if (dr.HasRows)
              {
                // Each returned row is appended at nSimb, so with several rows ipSim ends on the
                // last one appended.
                while (dr.Read())
                {
                  ipSim = nSimb;
                  vectS[ipSim].codice = dr.GetString(0).ToString();
                  vectS[ipSim].denom = dr.GetString(1).ToString().Trim();
                  // Column 2 holds pen type and dash pattern separated by '#'; column 3 is a
                  // colour string that byteExtract turns into four bytes.
                  string sField = dr.GetString(2).ToString();
                  char[] delimField = { '#' };
                  words = sField.Split(delimField);
                  vectS[ipSim].penType = Int32.Parse(words[0]);
                  vectS[ipSim].tratto = words[1];
                  string sColor = dr.GetString(3).ToString();
                  byte[] argb = new byte[4];
                  // A nonzero return only shows a message; the colour is still built from argb,
                  // read as alpha, red, green, blue.
                  if (byteExtract(sColor, argb) > 0)
                  {
                    MessageBox.Show("errore nel formato dei colori  - " + line);
                  }
                  vectS[ipSim].icolor = Color.FromArgb(argb[0], argb[1], argb[2], argb[3]);
                  vectS[ipSim].visib = 1;
                  vectS[ipSim].selected = 1;
                  nSimb++;
                }
              }
              else
              {
                MessageBox.Show("non si trovano le proprietà per la linea " + cicli);
                // Returning here leaves nShapes unchanged, so the record filled above is not
                // counted, although its points were written and modificaLinea is already set.
                return;
              }
            }
            cn.Close();
          }
        }

        vectShapes[i1].pntSimb = ipSim;
        vectShapes[i1].edizione = "3";

        // calcolo numero id da associare
        irID = vectShapes[i1 - 1].numID;
        irID++;
        vectShapes[i1].numID = irID;
        nShapes++;
      }
    }
    /* 
    routina di identificazione lunghezza di un sentiero
     */
    private void lunghezza_sentiero()
    {
      // Fills altitude and length of the selected shape from the contour-based profile. A nonzero
      // result from altitudine_comp stops before any field changes.
      int ierr = altitudine_comp();
      if (ierr != 0)
      {
        MessageBox.Show("lunghezza_sentiero  errore " + ierr.ToString());
        return;
      }

      // "N0" with the en-US format and no group separator rounds to a whole number without
      // grouping: 1234.6 becomes "1235".
      NumberFormatInfo setpr = new CultureInfo("en-US", false).NumberFormat;
      setpr.NumberGroupSeparator = "";
      int ipt = selected_linea;

      vectShapes[ipt].quota = dquota.ToString("N0", setpr);

      vectShapes[ipt].lunghezza = ddperc.ToString("N0", setpr);

      // Recomputes the bounding box exactly as vectShapesPointAB does.
      int nVert = vectShapes[ipt].nVertices;
      int ipL = vectShapes[ipt].pntpL;
      int xmin = PL[ipL].X;
      int xmax = PL[ipL].X;
      int ymin = PL[ipL].Y;
      int ymax = PL[ipL].Y;
      for (int i = 1; i < nVert; i++)
      {
        ipL++;
        if (xmin > PL[ipL].X)
        {
          xmin = PL[ipL].X;
        }
        if (xmax < PL[ipL].X)
        {
          xmax = PL[ipL].X;
        }
        if (ymin > PL[ipL].Y)
        {
          ymin = PL[ipL].Y;
        }
        if (ymax < PL[ipL].Y)
        {
          ymax = PL[ipL].Y;
        }

      }
      vectShapes[ipt].PointA.X = xmin;
      vectShapes[ipt].PointA.Y = ymin;
      vectShapes[ipt].PointB.X = xmax;
      vectShapes[ipt].PointB.Y = ymax;

    }
    private int altitudine_comp()
    {
      // nVertices, dPL and Alt are shared fields reallocated on each call; media5 reads nVertices
      // and Alt from here.
      int isel = selected_linea;
      nVertices = vectShapes[isel].nVertices;
      int iPL = vectShapes[isel].pntpL;
      dPL = new double[nVertices];
      Alt = new double[nVertices];
      int k = 0;
      double d_Alt = 0;

      // primo punto    calcolo altitudine
      dPL[k] = 0;
      // A zero altitude from compute_Alt moves on to the next vertex; a negative one (-1 on
      // failure) returns 1.
      while (d_Alt == 0)
      {
        d_Alt = compute_Alt(PL[iPL]);
        iPL++;
      }
      if (d_Alt < 0)
      {
        return (1);
      }
      Alt[k] = d_Alt;
      dquota = d_Alt;
      ddperc = 0;
      k++;

      // secondo punto - pnt[last] punto
      int ierr = 0;
      // For the remaining vertices a failure aborts with 1, and a zero altitude repeats the
      // previous value.
      for (int i = 1; i < nVertices; i++)
      {
        d_Alt = compute_Alt(PL[iPL]);
        if (d_Alt < 0)
        {
          ierr = 1;
          break;
        }
        if (ierr > 0)
        {
          return (1);
        }
        else
        {
          if (d_Alt == 0)
          {
            Alt[k] = Alt[k - 1];
          }
          else
          {
            Alt[k] = d_Alt;
          }
        }

        k++;
        iPL++;
      }
      if (ierr > 0)
      {
        return (1);
      }

      // Jumps are clamped first and then smoothed; both change Alt in place.
      limit_Alt(Alt);
      media5();

      dPL[0] = 0;
      iPL = vectShapes[isel].pntpL;
      k = 1;
      iPL++;
      // dPL accumulates plan distance along the line, while ddperc sums 3D segment lengths using
      // the smoothed altitudes. Example: dx=3, dy=4, dz=12 adds 5 to dPL and 13 to ddperc.
      for (int i = 1; i < nVertices; i++)
      {
        double dx = PL[iPL].X - PL[iPL - 1].X;
        double dy = PL[iPL].Y - PL[iPL - 1].Y;
        double dz = Alt[k] - Alt[k - 1];
        double dlen = Math.Sqrt((dx * dx) + (dy * dy));
        dPL[k] = dPL[k - 1] + dlen;
        dlen = Math.Sqrt((dx * dx) + (dy * dy) + (dz * dz));
        ddperc = ddperc + dlen;
        dquota = dquota + Alt[k];
        k++;
        iPL++;
      }
      // dquota becomes the mean altitude over nVertices values.
      dquota = dquota / nVertices;

      return (0);
    }
    private double compute_Alt(Point Hit)
    {
      // Returns the altitude of the contour line nearest Hit, or -1 after a message when none is
      // found.
      double result = -1;
      int isel = 0;
      int i;
      int i1;
      int maxSel = 500;

      int[] ipt = new int[maxSel];

      int idrag = 40;
      int idiff = idrag;

      // The first filter keeps active shapes with nonzero tipo whose bounding box, grown by 40 on
      // each side, contains Hit. Shapes with modifica 2 or 5 are skipped.
      for (i = 0; i < nShapes; i++)
      {
        if (vectShapes[i].tipo != 0)
        {
          if ((vectShapes[i].modifica != 2 && vectShapes[i].modifica != 5) && (Hit.X + idiff >= vectShapes[i].PointA.X &&
             Hit.X - idiff <= vectShapes[i].PointB.X &&
             Hit.Y + idiff >= vectShapes[i].PointA.Y &&
             Hit.Y - idiff <= vectShapes[i].PointB.Y))
          {
            ipt[isel] = i;
            isel++;
            // At most 500 candidates are collected; reaching that limit aborts.
            if (isel == maxSel)
            {
              MessageBox.Show("superato limite vettore ipt : " + maxSel.ToString());
              return result;
            }
          }
        }
      }
      if (isel == 0)
      {
        MessageBox.Show("non trovata nessuna curva di livello");
        return result;
      }

      // The full candidate list is saved so it can be restored if the window shrinks too far.
      int[] ipt1 = new int[isel];
      for (int i2 = 0; i2 < isel; i2++)
      {
        ipt1[i2] = ipt[i2];
      }

      int tSel = 0;

      int maxTmp = 40;


      i1 = 0;
      // Up to 40 rounds: each keeps only candidates with a vertex inside the square ±idiff around
      // Hit, then halves idiff. Because each window lies inside the previous one, a dropped
      // candidate cannot return.
      for (i1 = 0; i1 < maxTmp; i1++)
      {
        tSel = 0;
        int xdapt = Hit.X - idiff;
        int ydapt = Hit.Y - idiff;
        int xapt = Hit.X + idiff;
        int yapt = Hit.Y + idiff;

        for (i = 0; i < isel; i++)
        {
          int ii = ipt[i];
          if (ii >= 0)
          {
            int nVert = vectShapes[ii].nVertices;
            int iPL = vectShapes[ii].pntpL;
            int intp = 0;
            for (int i3 = 0; i3 < nVert; i3++)
            {
              intp = 0;
              if (PL[iPL].X >= xdapt && PL[iPL].X <= xapt)
              {
                intp++;
              }
              if (PL[iPL].Y >= ydapt && PL[iPL].Y <= yapt)
              {
                intp++;
              }
              if (intp == 2)
              {
                break;
              }
              iPL++;
            }
            if (intp == 2)
            {
              tSel++;
            }
            else
            {
              // A dropped index is stored as -ii-1, so index 0 becomes -1 and 5 becomes -6. Every
              // value is negative and the index can be recovered.
              ipt[i] = -ii - 1;
            }
          }
        }
        // Shrinking stops once fewer than 4 candidates remain; with 1 to 3 left, the current idiff
        // goes straight to computeA.
        if (tSel < 4)
        {
          break;
        }
        idiff = idiff / 2;
      }
      // Nothing found even at the initial ±40 window.
      if (tSel == 0 && i1 == 0)
      {
        MessageBox.Show("non trovata nessuna curva di livello vicina al punto selezionato - " + Hit.ToString() + "  " + i1.ToString());
        return result;
      }

      // The window shrank to zero hits, so the previous window is rebuilt by halving 40 (i1-1)
      // times. Example: a miss at i1=2 (window 10) restores the window 20 and rescans all saved
      // candidates.
      if (tSel == 0 && i1 > 0)
      {
        for (int i3 = 0; i3 < isel; i3++)
        {
          ipt[i3] = ipt1[i3];
        }

        idiff = idrag;
        int maxTmp1 = i1 - 1;
        i1 = 0;
        for (i1 = 0; i1 < maxTmp1; i1++)
        {
          idiff = idiff / 2;
        }

        tSel = 0;

        int xdapt = Hit.X - idiff;
        int ydapt = Hit.Y - idiff;
        int xapt = Hit.X + idiff;
        int yapt = Hit.Y + idiff;

        for (i = 0; i < isel; i++)
        {
          int ii = ipt[i];
          if (ii >= 0)
          {
            int nVert = vectShapes[ii].nVertices;
            int iPL = vectShapes[ii].pntpL;

            int intp = 0;
            for (int i1a = 0; i1a < nVert; i1a++)
            {
              intp = 0;
              if (PL[iPL].X >= xdapt && PL[iPL].X <= xapt)
              {
                intp++;
              }
              if (PL[iPL].Y >= ydapt && PL[iPL].Y <= yapt)
              {
                intp++;
              }
              if (intp == 2)
              {
                break;
              }
              iPL++;
            }
            if (intp == 2)
            {
              tSel++;
            }
            else
            {
              ipt[i] = -ii - 1;
            }
          }
        }
        if (tSel == 0)
        {
          MessageBox.Show("non trovata nessuna curva di livello vicina al punto selezionato /1- " + Hit.ToString() + "  " + idiff.ToString());
          return result;
        }
      }

      // The surviving candidates and the final window go to computeA for the nearest-vertex
      // choice.
      return (computeA(isel, ipt, Hit, idiff));
    }
    /* 
    calcola la distanza dal punto Hit per selezionare la quota
     */
    private double computeA(int isel, int[] ipt, Point Hit, int idiff)
    {
      // Picks, among active candidates, the contour whose vertex inside the window lies closest to
      // Hit, and returns that shape's altitudine.
      int nMem = 0;
      for (int i = 0; i < isel; i++)
      {
        if (ipt[i] >= 0)
        {
          nMem++;
        }
      }
      int xdapt = Hit.X - idiff;
      int ydapt = Hit.Y - idiff;
      int xapt = Hit.X + idiff;
      int yapt = Hit.Y + idiff;
      int[] ipt0 = new int[nMem];
      double[] diffMn = new double[nMem];
      int nSel = 0;

      for (int i = 0; i < isel; i++)
      {
        if (ipt[i] >= 0)
        {
          int ii = ipt[i];
          int nVert = vectShapes[ii].nVertices;
          int iPL = vectShapes[ii].pntpL;
          int i1 = 0;
          for (i1 = 0; i1 < nVert; i1++)
          {
            int intp = 0;
            if (PL[iPL].X >= xdapt && PL[iPL].X <= xapt)
            {
              intp++;
            }
            if (PL[iPL].Y >= ydapt && PL[iPL].Y <= yapt)
            {
              intp++;
            }
            if (intp == 2)
            {
              break;
            }
            iPL++;
          }
          // From the first vertex inside the window, the consecutive run of vertices that stay
          // inside it is taken.
          int i1mn = iPL;
          iPL++;
          for (int i2 = i1; i2 < nVert; i2++)
          {
            if (PL[iPL].X < xdapt || PL[iPL].X > xapt || PL[iPL].Y < ydapt || PL[iPL].Y > yapt)
            {
              break;
            }
            iPL++;
          }
          int i1mx = iPL - 1;
          int nMax = i1mx - i1mn + 1;
          double[] diff = new double[nMax];
          iPL = i1mn;
          double mn1 = 0;
          for (int i3 = 0; i3 < nMax; i3++)
          {
            // Squared integer distance to Hit; no square root is needed for comparison.
            mn1 = (PL[iPL].X - Hit.X) * (PL[iPL].X - Hit.X) + (PL[iPL].Y - Hit.Y) * (PL[iPL].Y - Hit.Y);
            diff[i3] = mn1;
            iPL++;
          }
          double mn = diff[0];
          for (int i3 = 1; i3 < nMax; i3++)
          {
            if (mn > diff[i3])
            {
              mn = diff[i3];
            }
          }

          // For each candidate, its altitude and its smallest distance are stored side by side.
          ipt0[nSel] = vectShapes[ii].altitudine;
          diffMn[nSel] = mn;
          nSel++;
        }
      }
      // The smallest distance overall wins, and on a tie the earlier candidate is chosen. Example:
      // A (1200, distance 25) and B (1210, distance 9) return 1210.
      double mn2 = diffMn[0];
      for (int i = 1; i < nSel; i++)
      {
        if (mn2 > diffMn[i])
        {
          mn2 = diffMn[i];
        }
      }
      int iPL4 = 0;

      for (iPL4 = 0; iPL4 < nSel; iPL4++)
      {
        if (mn2 == diffMn[iPL4])
        {
          break;
        }
      }
      return (ipt0[iPL4]);
    }
    private void limit_Alt(double[] Alt)
    {
      // Clamps jumps of 15 or more from the previous, already adjusted value to a step of 5; the
      // first and last values are never changed. Example: {100,130,131,132} becomes
      // {100,105,110,132}.
      int nv = Alt.Length;
      double max = 15;
      double dZero = Alt[0];
      for (int i = 1; i < (nv - 1); i++)
      {
        double dd = Alt[i] - dZero;
        if (dd >= max)
        {
          Alt[i] = Alt[i - 1] + 5;
        }
        if (dd <= (-max))
        {
          Alt[i] = Alt[i - 1] - 5;
        }
        dZero = Alt[i];
      }
    }
    // filtro media media di 5 punti
    // trattamento estremi
    private void media5()
    {
      // the end formulas need at least 4 vertices: shorter trails are left unsmoothed
      if (nVertices < 4) return;
      // punto 0 primo punto
      Alt[0] = (Alt[0] + Alt[1]) / 2;
      // punto 1 secondo punto
      Alt[1] = (Alt[0] + Alt[1] + Alt[2]) / 3;
      // punti intermedi
      for (int i = 2; i < nVertices - 2; i++)
      {
        // Smoothing is in place, so positions i-2 and i-1 already hold smoothed values while i to
        // i+2 are still raw.
        double tMp = Alt[i - 2] + Alt[i - 1] + Alt[i] + Alt[i + 1] + Alt[i + 2];
        Alt[i] = tMp / 5.0;
      }
      // penultimo punto
      int ip = nVertices - 2;
      // With four values {10,20,30,40}, the steps above give 15 and 21.67, then (15+21.67+30+40)/4
      // = 26.67 here.
      Alt[ip] = (Alt[ip - 2] + Alt[ip - 1] + Alt[ip] + Alt[ip + 1]) / 4.0;
      // punto finale
      ip = nVertices - 1;
      // Continuing the example, the last value is (21.67+26.67+40)/3 = 29.44.
      Alt[ip] = (Alt[ip - 2] + Alt[ip - 1] + Alt[ip]) / 3.0;
    }

    /* 
    unione dei quadri
     */
    private int openUnione()
    {
      // elimina i dati dalla cartella quadroUnione
      string dirpathD = FormIniz.quadroUnione5000;
      // Deletes the .txt entries in the working folder so the readers below see only freshly
      // restored data.
      string[] fileEntries = Directory.GetFileSystemEntries(dirpathD, "*.txt");
      foreach (string fileName in fileEntries)
      {
        if (!fileName.Contains("Quadro25000.jpg"))
        {
          File.Delete(fileName);
        }
      }

      // legge tutti i file della cartella
      string[] fEntries = Directory.GetFileSystemEntries(FormIniz.cartellaElementi, "*.zip");

      int ret = 0;
      // One slot per dialog entry; slot i is passed on to the restore routines.
      for (int i = 0; i < UnioneDialog.noFiles; i++)
      {
        string selFile = UnioneDialog.fileUnione[i].Trim();

        // An empty name goes to RestoreFile1 for that slot instead of a zip search.
        if (selFile == string.Empty)
        {
          RestoreFile1(i);
          continue;
        }
        foreach (string fileName in fEntries)
        {
          // Compares the file name without its path and without anything from its first dot:
          // "…\ABC.v1.zip" gives "ABC". Equals is case-sensitive. The *.zip pattern ensures a dot
          // exists.
          int ip = fileName.LastIndexOf(Path.DirectorySeparatorChar);
          ip++;
          int ip1 = fileName.Length;
          string tmp = fileName.Substring(ip, ip1 - ip);
          ip = tmp.IndexOf(".", 0);
          if (tmp.Substring(0, ip).Equals(selFile))
          {
            // Only a positive result stops the search; the value left in ret after the loop
            // decides the early return below.
            ret = FormIniz.RestoreFiles(fileName, i);
            if (ret > 0)
            {
              MessageBox.Show("errore " + selFile);
              break;
            }
          }
        }
        if (ret > 0)
        {
          break;
        }
      }

      // The layer readers then run in a fixed order (lines, texts, areas, points, notes,
      // waypoints), and the first nonzero result is returned at once.
      if (ret != 0)
      {
        return ret;
      }

      // lettura dei linee
      ret = readFileLine4(dirpathD);
      if (ret != 0)
      {
        return ret;
      }

      // scalaXY is set to 1 before the text reader runs and again after symbols are inserted.
      scalaXY = 1;

      // lettura dei testi
      ret = readFileText4(dirpathD);
      if (ret != 0)
      {
        return ret;
      }

      // lettura regions
      ret = readFileArea4(dirpathD);
      if (ret != 0)
      {
        return ret;
      }

      // lettura punti
      ret = readFilePoint4(dirpathD);
      if (ret != 0)
      {
        return ret;
      }

      // lettura notes
      ret = RestoreNoteSentieri4(dirpathD);
      if (ret != 0)
      {
        return ret;
      }

      // lettura waypoints
      ret = RestoreWaypoints4(dirpathD);
      if (ret != 0)
      {
        return ret;
      }

      // inserisce i symboli
      aggiornaSimboli();

      scalaXY = 1;

      // Records that the merge completed.
      UnioneDialog.callOpenUnione = 2;
      return 0;
    }
  }  // End of Class ViewQ
}  // End of namespace TorbeVia
