namespace EvtaNix.UI
{
    /// <summary>
    /// The closing row of a list.
    /// </summary>
    public class FooterItem : ITableItem
    {
        public bool IsFooter => true;

        public void DisposeEx()
        {
        }
    }
}
