namespace TorbeVia
{
    /// <summary>
    /// The photos of a waypoint (or of a trail note) handed to Foto.display():
    /// "N ; file1 ; file2 ; " (N file names, " ; " after each).
    /// </summary>
    public static class Way1
    {
        public static string Files;
    }
}
