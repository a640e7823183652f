namespace EvtaNix.Libs.DataLayer
{
    /// <summary>
    /// Marker for the models a DataSource returns.
    /// </summary>
    public interface IDataModel
    {
    }
}
