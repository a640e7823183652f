namespace EvtaNix.BL.Contracts
{
    /// <summary>
    /// A model that is also kept as a row of the local database.
    /// </summary>
    public interface IDBEntity
    {
    }
}
