namespace EvtaNix.Http.Models
{
    /// <summary>
    /// An item carried inside a service reply.
    /// </summary>
    public interface IWSInfoData
    {
    }

    /// <summary>
    /// Base of the reply models that are read whole.
    /// </summary>
    public abstract class WSInfoEntityBase : IWSInfoEntity
    {
    }

    /// <summary>
    /// Error detail a service sends instead of data.
    /// </summary>
    public interface IWSServerErrorMessageModel
    {
        string message { get; set; }
    }
}
