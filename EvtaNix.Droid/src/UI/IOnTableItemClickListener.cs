namespace EvtaNix.UI
{
    /// <summary>
    /// Receives the row item whose view was tapped.
    /// </summary>
    public interface IOnTableItemClickListener
    {
        void OnItemClick(ITableItem item);
    }
}
