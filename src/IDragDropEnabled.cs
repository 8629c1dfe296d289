namespace TorbeVia
{
    /// <summary>
    /// A drag handle of the map view (line vertex, text, point symbol) that DragDropHandler moves
    /// with the mouse inside panel1.
    /// </summary>
    public interface IDragDropEnabled
    {
        bool IsDragging { get; set; }
        void StoreLocation();
        void DropComplete(bool _successfull);
        /// <summary>X, Y: new position of the handle in panel1 client pixels.</summary>
        void completedDrag(int X, int Y);
    }
}
