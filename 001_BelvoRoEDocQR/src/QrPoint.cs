namespace BelvoRo.EDocQR
{
    /// <summary>Pixel position in image coordinates (immutable).</summary>
    public struct QrPoint
    {
        public QrPoint(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }

        public int X { get; }
        public int Y { get; }
    }
}
