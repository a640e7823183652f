namespace EvtaNix.Http
{
    /// <summary>
    /// Result type of a download: the content arrives in WSResponseEntity.stream and byteArray.
    /// </summary>
    public class WSStream : IWSInfoEntity
    {
    }
}
