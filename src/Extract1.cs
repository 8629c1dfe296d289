using System;
using System.IO;
using System.IO.Compression;

namespace Zip
{
    /// <summary>
    /// Compressione della cartella di lavoro nell'archivio dell'elemento.
    /// </summary>
    public class Extract1
    {
        /// <summary>
        /// Zips the files of folder into zipFile, replacing an existing archive.
        /// 0 = ok, 1 = folder missing, 2 = archive not written.
        /// </summary>
        public int CompressToFile(string folder, string zipFile)
        {
            if (!Directory.Exists(folder))
                return 1;
            try
            {
                if (File.Exists(zipFile))
                    File.Delete(zipFile);
                ZipFile.CreateFromDirectory(folder, zipFile);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return 2;
            }
            return 0;
        }
    }
}
