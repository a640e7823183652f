namespace EvtaNix.Http
{
    /// <summary>
    /// Marker for the models a service reply's "data" is read into.
    /// </summary>
    public interface IWSInfoEntity
    {
    }
}
