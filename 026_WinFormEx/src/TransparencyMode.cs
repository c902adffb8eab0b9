namespace WinFormEx
{
    /// <summary>
    /// How VelverioImageResources.BitmapToRegion treats the transparency key.
    /// </summary>
    public enum TransparencyMode
    {
        ColorKeyTransparent,
        ColorKeyOpaque
    }
}
