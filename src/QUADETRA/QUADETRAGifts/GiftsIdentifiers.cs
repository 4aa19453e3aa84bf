namespace QUADETRA.QUADETRAGifts
{
    /// <summary>
    /// Gift ids. GiftsFactory caches managers by these and names them with ToString.
    /// </summary>
    public enum GiftsIdentifiers
    {
        Diamonds,
    }
}
