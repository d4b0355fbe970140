namespace BelvoRo.EDocQR
{
    /// <summary>QR Code error-correction level.</summary>
    public enum EcLevel
    {
        /// <summary>
        /// Values 0-3 are the integer levels accepted by EncodeBitmap and CheckEncodeVersion.
        /// </summary>
        L = 0, // ~7% recovery
        M = 1, // ~15% recovery
        Q = 2, // ~25% recovery
        H = 3, // ~30% recovery
    }
}
