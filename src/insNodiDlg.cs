namespace TorbeVia
{
    /// <summary>
    /// Where the vertices added to ViewQ.selected_linea go: insert_point is the vertex index
    /// (inside the line) in front of which inserimentoLinea2 puts them; nVertices appends.
    /// </summary>
    public static class insNodiDlg
    {
        public static int insert_point;
    }
}
