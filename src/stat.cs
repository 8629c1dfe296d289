/*
 * Counts the lines, line vertices, texts, points and areas of the open sheet, skipping every item
 * whose modifica marks it as deleted. It then shows these counts in one message box, together with
 * the waypoint and trail-note totals that ViewQ keeps.
 */
using System.Windows.Forms;

namespace TorbeVia
{
    /// <summary>
    /// Info &gt; statistiche: the counts of the open sheet, without the deleted items.
    /// </summary>
    public class stat
    {
        public void load()
        {
            // Counting runs only when a view is open and noFilesSelected is exactly 1; otherwise
            // only the notice is shown.
            if (MainWindow.formViewQQ == null || ViewQ.noFilesSelected != 1)
            {
                MessageBox.Show("nessun elemento aperto", "statistiche");
                return;
            }
            int linee = 0, vertici = 0, testi = 0, punti = 0, aree = 0;
            for (int i = 0; i < ViewQ.nShapes; i++)
            {
                // A deleted line adds neither to the line count nor to the vertex total. For
                // example, lines of 4 and 6 vertices, with the second deleted, show 1 line and 4
                // vertices.
                if (cancellato(ViewQ.vectShapes[i].modifica)) continue;
                linee++;
                vertici += ViewQ.vectShapes[i].nVertices;
            }
            for (int i = 0; i < ViewQ.nShapesT; i++)
                if (!cancellato(ViewQ.vectShapesT[i].modifica)) testi++;
            for (int i = 0; i < ViewQ.nShapesP; i++)
                if (!cancellato(ViewQ.vectShapesP[i].modifica)) punti++;
            for (int i = 0; i < ViewQ.nShapesA; i++)
                if (!cancellato(ViewQ.vectShapesA[i].modifica)) aree++;

            // Waypoints and trail notes are not scanned like the other items: their totals are
            // ViewQ's own counters, read as they stand.
            MessageBox.Show("elemento " + FormIniz.nameElement + "  " + ViewQ.IDtavol +
                "\nlinee: " + linee + "\nvertici delle linee: " + vertici +
                "\ntesti: " + testi + "\npunti: " + punti + "\naree: " + aree +
                "\nwaypoints: " + ViewQ.no_Waypoints + "\nnote sentieri: " + ViewQ.no_noteSentieri, "statistiche");
        }

        // 2 deleted, 5 newItemAndDeleted, 7 old_deleted (Save.statusMod): not drawn
        private static bool cancellato(int modifica)
        {
            return modifica == 2 || modifica == 5 || modifica == 7;
        }
    }
}
