namespace QUADETRA.QUADETRAEventerBus
{
    /// <summary>
    /// An event carried by EventerBus and identified by its EventerType.
    /// </summary>
    public interface IEventer
    {
        EventerType Type { get; }
    }
}
