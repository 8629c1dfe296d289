/*
 * Shows the notes and photos for the segments of the trail in ArchivioSent.elenco whose numID
 * equals ArchivioSent.selected_numID. The constructor fills the list box with the trail's
 * "element/number" segment entries. Picking an entry empties the TempNote folder and extracts
 * notesentieri.txt and Waypoints.txt from that element's zip in FormIniz.cartellaElementi. It
 * loads them into the static vectNote and vectShapesP arrays and shows the note whose numID equals
 * the number. Photo entries go into a hidden two-column grid, which displayfoto turns into the
 * Way1.Files string before calling Foto.display. The all-photos button repeats the load for every
 * segment, with ibutton3 keeping the list handler out of the way.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.IO.Compression;
using System.Drawing.Imaging;

namespace TorbeVia
{
	/// <summary>
	/// Loads every segment's notes into the same static arrays, so the data on hand always belongs
	/// to the archive extracted most recently.
	/// </summary>
	public class NoteForm2 : System.Windows.Forms.Form
	{
		#region Variabili e Proprieta
		/// <summary>
		/// Sized to the trail's segment count, but the constructor only fills index 0, with the
		/// number of the first segment entry.
		/// </summary>
		private static int[] numSelez = null;
		/// <summary>
		/// Element name taken from the text before '/' in a segment entry; it names the zip to
		/// open.
		/// </summary>
		private string elementoFound;
		/// <summary>
		/// Full zip path: FormIniz.cartellaElementi + elementoFound + ".zip".
		/// </summary>
		private string sezioneFound;
		/// <summary>
		/// Next free slot in numSelez.
		/// </summary>
		private int inumSel = 0;
		/// <summary>
		/// Number after '/' in the chosen entry, compared with NoteSentieri.numID to find the note.
		/// </summary>
		private int linea_selected;
		/// <summary>
		/// Extraction folder, ending in a directory separator so file names can be appended
		/// directly; RestoreFiles2 writes here.
		/// </summary>
		private string newpath;
		/// <summary>
		/// Set to 1 while button3_Click selects list items itself, so listBox1_SelectedIndexChanged
		/// returns without loading anything.
		/// </summary>
		int ibutton3 = 0;
		/// <summary>
		/// Marker put in grid column 1 for photo entries that refer to a waypoint instead of a file
		/// path; displayfoto checks for it with Contains.
		/// </summary>
		string waypoint = "*waypoint*";
		/// <summary>
		/// Count of filled entries in vectNote, which is allocated 50 slots larger than that.
		/// </summary>
		int no_noteSentieri = 0;
		static ViewQ.NoteSentieri[] vectNote = null;
		static ViewQ.vShapesP[] vectShapesP = null;
		/// <summary>
		/// Count of waypoints read into vectShapesP; the lookups in button3_Click and displayfoto
		/// stop here, and a search reaching it means the numID is missing.
		/// </summary>
		static int no_Waypoints=0;
		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.DataGridView dataGridView2;

		/// <summary>
		/// Builds and shows the form for the selected trail; the constructor calls Show itself.
		/// </summary>
		public NoteForm2()
		{
			InitializeComponent();

			int j = 0;
			// The scan stops at the first record whose numID matches; j is then used as the
			// trail's index.
			for (j = 0; j < ArchivioSent.numrec; j++)
			{
				if (ArchivioSent.elenco[j].numID == ArchivioSent.selected_numID)
					break;
			}
			textBox1.Text = ArchivioSent.selected_numID.ToString();
			textBox2.Text = ArchivioSent.elenco[j].denom.Trim();


			// The segment string holds no_segmenti entries, each ending in ';'. For example,
			// "A12/3;A12/7;B04/1;" with 3 segments lists "A12/3", "A12/7" and "B04/1".
			int iii = ArchivioSent.elenco[j].no_segmenti;
			numSelez = new int[iii];

			string xSeg = ArchivioSent.elenco[j].segmento;

			// leggi il primo
			{
				// The first entry is trimmed; the later entries are added exactly as they appear
				// between semicolons.
				int posizPunto2PV = xSeg.IndexOf(';', 0);
				string valore = xSeg.Substring(0, posizPunto2PV).Trim();
				listBox1.Items.Add(valore);

				posizPunto2PV = posizPunto2PV + 1;
				for (int ii = 1; ii < iii; ii++)
				{
					int posizPunto2PV2 = xSeg.IndexOf(';', posizPunto2PV);
					int len1 = posizPunto2PV2 - posizPunto2PV;
					valore = xSeg.Substring(posizPunto2PV, len1);
					listBox1.Items.Add(valore);
					posizPunto2PV = posizPunto2PV2 + 1;
				}

				// Re-parses the first entry: for "A12/3;..." elementoFound is "A12" and
				// numSelez[0] is 3.
				posizPunto2PV = xSeg.IndexOf('/', 0);
				elementoFound = xSeg.Substring(0,posizPunto2PV);
				elementoFound = elementoFound.Trim();
				sezioneFound = FormIniz.cartellaElementi + elementoFound + ".zip";
				posizPunto2PV++;
				int posizPunto2PV3 = xSeg.IndexOf(';', posizPunto2PV);
				string valore2 = xSeg.Substring(posizPunto2PV, posizPunto2PV3 - posizPunto2PV);
				valore2 = valore2.Trim();
				numSelez[inumSel] = int.Parse(valore2);
				inumSel++;
			}
			// cartellaNote creates the folder if needed, so enumerating it here cannot fail
			// because it is missing.
			newpath = cartellaNote();
			// svuota la cartella
			foreach (string file in System.IO.Directory.GetFileSystemEntries(newpath, "*.*"))
				System.IO.File.Delete(file);
			// Column 0 holds a display name and column 1 a path or the waypoint marker; the grid
			// stays hidden and serves only as storage for displayfoto.
			dataGridView2.ColumnCount = 2;
			dataGridView2.AllowUserToAddRows = false;
			dataGridView2.AllowUserToDeleteRows = false;
			dataGridView2.Visible = false;
			// aggiunta il 2016-11-29
			this.Show();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Loads and shows the note for the chosen segment entry; an entry "A12/7" opens A12.zip
		/// and looks for note numID 7.
		/// </summary>
		private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignores selections made by button3_Click, which does its own loading.
			if (ibutton3 == 1)
				return;
			string valore = listBox1.SelectedItem.ToString();
			int posizPunto2PV = valore.IndexOf('/', 0);
			elementoFound = valore.Substring(0, posizPunto2PV).Trim();
			sezioneFound = FormIniz.cartellaElementi;
			sezioneFound = sezioneFound + elementoFound + ".zip";
			posizPunto2PV++;

			int len1 = valore.Length;
			string valore2 = valore.Substring(posizPunto2PV, len1 - posizPunto2PV);
			linea_selected = int.Parse(valore2);
			//
			newpath = cartellaNote();

			// svuota la cartella
			foreach (string file in System.IO.Directory.GetFileSystemEntries(newpath, "*.*"))
				System.IO.File.Delete(file);
			// The folder is emptied first because ZipArchiveEntry.ExtractToFile throws when the
			// target file already exists.
			int returncode = RestoreFiles2(sezioneFound);
			if (returncode != 0)
				return;

			// cerca il file notesentieri.txt
			returncode = 0;
			string pathNoteSentieri = newpath + "notesentieri.txt";
			// If the file is missing, returncode stays 0 and no note is looked up, so those of the
			// previous archive are not used.
			no_noteSentieri = 0;
			if (File.Exists(pathNoteSentieri))
				returncode = RestoreNoteSentieri(pathNoteSentieri);
			if (returncode != 0)
			{
				System.Windows.Forms.MessageBox.Show("impossibile leggere il file " + pathNoteSentieri);
				return;
			}
			//
			// cerca il file Waypoints.txt
			string pathWaypoints = newpath + "Waypoints.txt";
			if (File.Exists(pathWaypoints))
				returncode = RestoreWaypoints(pathWaypoints);
			if (returncode != 0)
			{
				System.Windows.Forms.MessageBox.Show("impossibile leggere il file " + pathWaypoints);
				return;
			}

			// cerca le note relative
			textBox3.Text = string.Empty;
			// Cleared before the lookup, so a segment with no note leaves the text box and grid
			// empty.
			dataGridView2.Rows.Clear();
			int indOk = -1;
			for (int jj = 0; jj < no_noteSentieri; jj++)
			{
				if (vectNote[jj].numID == linea_selected)
				{
					indOk = jj;
					break;
				}
			}
			if (indOk == -1)
				return;
			// aggiorna la textbox3
			textBox3.Text = vectNote[indOk].note;
			// legge i nomi dei files fotografici
			valore = vectNote[indOk].foto;
			// A photo field of "0;" means the note has no photos.
			if (valore == "0;")
				return;

			// The photo field is a count followed by the entries, e.g. "2;C:\f\a.jpg;x5x;" gives
			// one file row and one waypoint row.
			char[] separator = new char[] { ';' };
			string[] words;
			words = valore.Split(separator);
			int iii;
			iii = int.Parse(words[0]);
			for (int jjj = 1; jjj <= iii; jjj++)
			{
				string parola1 = words[jjj];
				string parola2 = string.Empty;
				// A photo entry with no directory separator is a waypoint reference, not a path.
				// Column 1 gets the waypoint marker, and displayfoto later expands the entry from
				// vectShapesP.
				posizPunto2PV = parola1.LastIndexOf(Path.DirectorySeparatorChar);
				if (posizPunto2PV == -1)
				{
					parola2 = words[jjj];
					parola1 = waypoint;
				}
				else
				{
					posizPunto2PV++;
					len1 = parola1.Length;
					parola2 = parola1.Substring(posizPunto2PV, len1 - posizPunto2PV);
				}
				// Row layout: file name and full path, or the raw waypoint entry and the marker.
				string[] zz = { parola2, parola1 };
				dataGridView2.Rows.Add(zz);
			}

			return;
		}

		/// <summary>
		/// Reads a '#'-separated file: the first line holds the count, and each following line
		/// holds numID, name, note, waypoints and photos. It always returns 0, so a malformed file
		/// surfaces as an exception instead of a return code.
		/// </summary>
		private int RestoreNoteSentieri(string fileN)
		{
			char[] separator = new char[] { '#' };
			string[] words;
			System.IO.StreamReader filer2 = System.IO.File.OpenText(fileN);
			words = filer2.ReadLine().Split(separator);
			int jj = int.Parse(words[0]);
			// Allocates 50 spare slots, but only the first jj slots are filled and counted by
			// no_noteSentieri.
			vectNote = new ViewQ.NoteSentieri[jj + 50];
			no_noteSentieri = jj;
			//
			for (int jjj = 0; jjj < jj; jjj++)
			{
				words = filer2.ReadLine().Split(separator);
				vectNote[jjj].numID = int.Parse(words[0]);
				vectNote[jjj].denom = words[1];
				vectNote[jjj].note = recuperaCR(words[2]);
				vectNote[jjj].waypoints = words[3];
				vectNote[jjj].foto = words[4];
			}
			filer2.Close();

				return 0;
		}

		/// <summary>
		/// Rebuilds the line breaks of text stored on one line: U+0176 becomes a line feed and
		/// U+0177 a carriage return; all other characters are copied unchanged.
		/// </summary>
		private string recuperaCR(string ss)
		{

			int len = ss.Length;
			char[] sigleChar;
			sigleChar = ss.ToCharArray();

			for (int ii = 0; ii < len; ii++)
			{
				if (sigleChar[ii] == '\u0176')
					sigleChar[ii] = '\n';
				if (sigleChar[ii] == '\u0177')
					sigleChar[ii] = '\r';
			}
			string valore;
			valore = string.Empty;
			for (int ii = 0; ii < len; ii++)
			{
				valore += sigleChar[ii].ToString();
			}
			return valore;
		}

		/// <summary>
		/// Reads a '#'-separated file whose first line gives the count. Each line holds numID,
		/// data, text and link, plus an optional image field. The result replaces vectShapesP and
		/// the static no_Waypoints.
		/// </summary>
		private int RestoreWaypoints(string fileN)
		{
			char[] separator = new char[] { '#' };
			string[] words;
			System.IO.StreamReader filer;

			filer = System.IO.File.OpenText(fileN);
			words = filer.ReadLine().Split(separator);
			int jj = int.Parse(words[0]);
			vectShapesP = new ViewQ.vShapesP[jj];
			int no_Punti = 0;
			// This local shadows the static field, which is only updated once the whole file has
			// been read.
			int no_Waypoints=0;

			//
			for (int jjj = 0; jjj < jj; jjj++)
			{
				words = filer.ReadLine().Split(separator);
				int numID = int.Parse(words[0]);
				int bbb;
				// The number of fields decides whether an image is present: 5 means none, and 6
				// means words[4] is the image. With any other count, immagine is not assigned
				// here.
				bbb = words.GetLength(0);
				no_Waypoints++;

				vectShapesP[no_Punti].numID = numID;
				vectShapesP[no_Punti].data = words[1];
				
				vectShapesP[no_Punti].testo = recuperaCR(words[2]);
				// A single blank link is stored as "0;", the same "no photos" form that the
				// callers check for.
				if (words[3] == " ")
					vectShapesP[no_Punti].link = "0;";
				else
					vectShapesP[no_Punti].link = words[3];
				//
				if (bbb == 5) // non c'è record foto
				{
					vectShapesP[no_Punti].immagine = null;
				}
				if (bbb == 6) // c'è record foto
				{
					string cc = words[4].Trim();
					if (string.IsNullOrEmpty(cc))
						cc = "waypoint.jpg";
					vectShapesP[no_Punti].immagine = cc;
				}

				no_Punti++;
			}// fine for su n waypoints
			filer.Close();
			NoteForm2.no_Waypoints = no_Waypoints;
			return 0;

		}

		/// <summary>
		/// Shows the photos already listed in the grid by the last list selection.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			displayfoto();
		}

		/// <summary>
		/// Collects photos from every segment in the list into one grid, then shows them all
		/// together.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			// Cleared only once, so rows from all segments accumulate.
			dataGridView2.Rows.Clear();
			int i3;
			i3 = listBox1.Items.Count;
			for (int ii = 0; ii < i3; ii++)
			{
				string valore;
				// SetSelected raises SelectedIndexChanged; the flag makes that handler return at
				// once.
				ibutton3 = 1;
				listBox1.SetSelected(ii, true);
				ibutton3 = 0;
				valore = listBox1.SelectedItem.ToString();
				int posizPunto2PV = valore.IndexOf('/', 0);
				elementoFound = valore.Substring(0, posizPunto2PV).Trim();
				sezioneFound = FormIniz.cartellaElementi;
				sezioneFound = sezioneFound + elementoFound + ".zip";
				posizPunto2PV++;

				int len1 = valore.Length;
				string valore2 = valore.Substring(posizPunto2PV, len1 - posizPunto2PV);
				linea_selected = int.Parse(valore2);
				//
				string newpath = cartellaNote();

				// svuota la cartella
				foreach (string file in System.IO.Directory.GetFileSystemEntries(newpath, "*.*"))
					System.IO.File.Delete(file);
				int returncode = RestoreFiles2(sezioneFound);
				if (returncode != 0)
					return;
				// cerca il file notesentieri.txt
				returncode = 0;
				string pathNoteSentieri = newpath + "notesentieri.txt";
				no_noteSentieri = 0;
				if (File.Exists(pathNoteSentieri))
					returncode = RestoreNoteSentieri(pathNoteSentieri);
				if (returncode != 0)
				{
					System.Windows.Forms.MessageBox.Show("impossibile leggere il file " + pathNoteSentieri);
					return;
				}
				//
				// cerca il file Waypoints.txt
				string pathWaypoints = newpath + "Waypoints.txt";
				if (File.Exists(pathWaypoints))
					returncode = RestoreWaypoints(pathWaypoints);
				if (returncode != 0)
				{
					System.Windows.Forms.MessageBox.Show("impossibile leggere il file " + pathWaypoints);
					return;
				}

				// cerca le note relative
				int indOk = -1;
				for (int jj = 0; jj < no_noteSentieri; jj++)
				{
					if (vectNote[jj].numID == linea_selected)
					{
						indOk = jj;
						break;
					}
				}
				// Segments without a matching note add nothing, and the loop moves on to the next
				// segment.
				if (indOk == -1)
					continue;
				// legge i nomi dei files fotografici
				valore2 = vectNote[indOk].foto;
				if (valore2 != "0;")
				{
					char[] separator = new char[] { ';' };
					string[] words;
					words = valore2.Split(separator);
					int iii;
					iii = int.Parse(words[0]);
					for (int jjj = 1; jjj <= iii; jjj++)
					{
						string parola1 = words[jjj];
						string parola2 = string.Empty;
						posizPunto2PV = parola1.LastIndexOf(Path.DirectorySeparatorChar);
						// Unlike the selection handler, waypoint entries are expanded here. The
						// first and last characters are dropped and the rest is parsed as a numID,
						// so "x12x" gives 12. Each of that waypoint's link photos is added with an
						// empty name and the photo in column 1, so displayfoto counts it as an
						// ordinary file.
						if (posizPunto2PV == -1)
						{
							string a = parola1;
							int len = a.Length;
							int iK = int.Parse(a.Substring(1, len - 2));
							int index = 0;
							for (index = 0; index < no_Waypoints; index++)
							{
								if (vectShapesP[index].numID == iK)
									break;
							}
							if (index == no_Waypoints)
							{
								// An unknown waypoint aborts the whole operation before
								// displayfoto runs.
								System.Windows.Forms.MessageBox.Show("errore : non trovato numID*  " + iK.ToString());
								return;
							}
							string bb = vectShapesP[index].link;

							if (bb != "0;" && bb != null)
							{
								string foto1;
								string[] wordsLink = bb.Split(separator);
								int iiiLink = int.Parse(wordsLink[0]);
								if (iiiLink != 0)
								{
									for (int iiU = 1; iiU <= iiiLink; iiU++)
									{
										foto1 = wordsLink[iiU];
										string[] zz = { parola2, foto1 };
										dataGridView2.Rows.Add(zz);
									}
								}
							}

						}
						else
						{
							posizPunto2PV++;
							len1 = parola1.Length;
							parola2 = parola1.Substring(posizPunto2PV, len1 - posizPunto2PV);
							string[] zz = { parola2, parola1 };
							dataGridView2.Rows.Add(zz);
						}
					}
				}
			}
			displayfoto();
		}

		/// <summary>
		/// Makes two passes over the grid. The first counts the photos: 1 for a file row, or the
		/// link count for a marker row. The second appends each photo followed by " ; ". For a file
		/// row C:\x\a.jpg and a marker row for a waypoint with link "2;p.jpg;q.jpg;", Way1.Files
		/// becomes "3 ; C:\x\a.jpg ; p.jpg ; q.jpg ; ".
		/// </summary>
		private void displayfoto()
		{
			int quanti = 0;
			int i =dataGridView2.RowCount;
			Foto f = new Foto();
			for (int ii = 0; ii < i; ii++)
			{
				if (dataGridView2[1, ii].Value.ToString().Contains(waypoint))
				{
					string a = dataGridView2[0, ii].Value.ToString();
					int len = a.Length;
					// Same numID extraction as in button3_Click: the first and last characters of
					// the column-0 entry are dropped.
					int iK = int.Parse(a.Substring(1, len - 2));
					int index = 0;
					for (index = 0; index < no_Waypoints; index++)
					{
						if (vectShapesP[index].numID == iK)
							break;
					}
					// Returning here leaves Way1.Files untouched and shows nothing.
					if (index == no_Waypoints)
					{
						System.Windows.Forms.MessageBox.Show("errore : non trovato numID  " + iK.ToString() + " / " + no_Waypoints.ToString());
						return;
					}
					string bb = vectShapesP[index].link;
					// Waypoints without linked photos add nothing to the count.
					if (bb == "0;" || bb == null)
						continue;
					char[] separator = new char[] { ';' };
					int iii;
					string[] words;
					words = bb.Split(separator);
					iii = int.Parse(words[0]);
					quanti = quanti + iii;
				}
				else
				{
					quanti++;
				}
			}
			// The count leads the list, so both passes must agree on which photos they include.
			Way1.Files = quanti.ToString()+ " ; ";
			for (int ii = 0; ii < i; ii++)
			{
				if (dataGridView2[1, ii].Value.ToString().Contains(waypoint))
				{
					string a = dataGridView2[0, ii].Value.ToString();
					int len = a.Length;
					int iK = int.Parse(a.Substring(1, len - 2));
					int index = 0;
					for (index = 0; index < no_Waypoints; index++)
					{
						if (vectShapesP[index].numID == iK)
							break;
					}
					if (index == no_Waypoints)
					{
						System.Windows.Forms.MessageBox.Show("errore : non trovato numID  " + iK.ToString());
						return;
					}
					string bb = vectShapesP[index].link;

					if (bb != "0;" && bb != null)
					{
						char[] separator = new char[] { ';' };
						int iii;
						string[] words;
						words = bb.Split(separator);
						iii = int.Parse(words[0]);
						if (iii != 0)
						{
							for (int iiu = 1; iiu <= iii; iiu++)
							{
								string foto1 = words[iiu];
								Way1.Files = Way1.Files + foto1 + " ; ";
							}
						}
					}
				}
				else
				{
					Way1.Files = Way1.Files + dataGridView2[1, ii].Value.ToString()+ " ; ";
				}
			}
			// Called only after Way1.Files is complete.
			f.display();

		}
		/// <summary>
		/// Folder "TempNote" beside the work folder FormIniz.quadroUnione5000, where the notes and
		/// waypoints of a segment's archive are unpacked; the work folder holds the open sheet.
		/// </summary>
		private static string cartellaNote()
		{
			// The trailing separator lets callers write newpath + "notesentieri.txt".
			string cartella = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(FormIniz.quadroUnione5000)), "TempNote") + Path.DirectorySeparatorChar;
			// CreateDirectory does nothing when the folder already exists.
			Directory.CreateDirectory(cartella);
			return cartella;
		}

		/// <summary>
		/// Returns 0 on success, 1 if opening or extracting throws, and 2 if the name does not
		/// contain ".zip". Only entries whose names contain notesentieri.txt or Waypoints.txt are
		/// extracted, into newpath.
		/// </summary>
		private int RestoreFiles2(string fileName)
		{
			int returncode;

			returncode = 0;
			if (fileName.Contains(".zip"))
			{
				try
				{
					using (ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(fileName))
					{
						foreach (ZipArchiveEntry entry in archive.Entries)
						{
							string destinazione = Path.Combine(newpath, entry.FullName);
							// Entries whose combined path would resolve outside newpath, such as
							// names with "..", are skipped.
							if (!IsInsideFolder(newpath, destinazione))
								continue;
							if (entry.FullName.Contains("notesentieri.txt"))
								// aggiornata il 2017-03-27
								entry.ExtractToFile(destinazione);
							if (entry.FullName.Contains("Waypoints.txt"))
								// aggiornata il 2017-03-27
								entry.ExtractToFile(destinazione);
						}
					}
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show("impossibile eseguire la decompressione");
					System.Windows.Forms.MessageBox.Show(newpath + "  " + fileName);
					returncode = 1;
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("file " + fileName + "non idoneo");
				returncode = 2;
			}
			return returncode;
		}

		/// <summary>
		/// Compares full paths without regard to case; an empty folder means the current directory.
		/// </summary>
		private static bool IsInsideFolder(string folder, string path)
		{
			string baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			// The trailing separator stops a sibling such as "TempNote2" from matching the prefix
			// "TempNote".
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseDir += Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls and sets their layout, then wires the three buttons and the list
		/// box to their handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.button3 = new System.Windows.Forms.Button();
			this.dataGridView2 = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
			this.SuspendLayout();
			// 
			// textBox3
			// 
			this.textBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox3.Location = new System.Drawing.Point(197, 126);
			this.textBox3.Multiline = true;
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(454, 234);
			this.textBox3.TabIndex = 12;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(28, 38);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(115, 17);
			this.label2.TabIndex = 11;
			this.label2.Text = "numero  sentiero";
			// 
			// textBox2
			// 
			this.textBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox2.Location = new System.Drawing.Point(197, 77);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(324, 23);
			this.textBox2.TabIndex = 10;
			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox1.Location = new System.Drawing.Point(197, 37);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(79, 23);
			this.textBox1.TabIndex = 9;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(28, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(163, 17);
			this.label1.TabIndex = 8;
			this.label1.Text = "denominazione  sentiero";
			// 
			// button1
			// 
			this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button1.Location = new System.Drawing.Point(562, 401);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(89, 30);
			this.button1.TabIndex = 13;
			this.button1.Text = "exit";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button2.Location = new System.Drawing.Point(341, 401);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(156, 30);
			this.button2.TabIndex = 14;
			this.button2.Text = "visualizza le foto";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// listBox1
			// 
			this.listBox1.FormattingEnabled = true;
			this.listBox1.Location = new System.Drawing.Point(22, 156);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(168, 173);
			this.listBox1.TabIndex = 15;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// button3
			// 
			this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button3.Location = new System.Drawing.Point(120, 401);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(156, 30);
			this.button3.TabIndex = 16;
			this.button3.Text = "visualizza tutte le foto";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// dataGridView2
			// 
			this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView2.Location = new System.Drawing.Point(22, 335);
			this.dataGridView2.Name = "dataGridView2";
			this.dataGridView2.Size = new System.Drawing.Size(159, 72);
			this.dataGridView2.TabIndex = 17;
			// 
			// NoteForm2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(685, 453);
			this.Controls.Add(this.dataGridView2);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Name = "NoteForm2";
			this.Text = "NoteForm2";
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
