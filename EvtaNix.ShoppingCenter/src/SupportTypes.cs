using EvtaNix.Libs.Models;

namespace EvtaNix.ShoppingCenter
{
    /// <summary>
    /// Kind of a receipt row.
    /// </summary>
    public enum TipoScontrinoItem
    {
    }

    public enum NotificationType
    {
    }

    /// <summary>
    /// An item shown in one of the mall's sections.
    /// </summary>
    public interface ISectionItem
    {
    }

    /// <summary>
    /// A file attached to a published item.
    /// </summary>
    public class TAttachment
    {
    }

    /// <summary>
    /// A receipt; StateEnum is the verification state that picks its colours.
    /// </summary>
    public class TReceipt
    {
        public enum StateEnum
        {
            InAttesa,
            Elaborato,
            NonLeggibile,
            Annullato
        }
    }
}

namespace EvtaNix.ShoppingCenter.Managers
{
    /// <summary>
    /// View model of a presence-points row.
    /// </summary>
    public class LoyaltyPuntiViewModel : IViewModel
    {
        public void DisposeEx()
        {
        }

        public void SetEvents()
        {
        }

        public void UnsetEvents()
        {
        }
    }
}

namespace EvtaNix.ShoppingCenter.Features.Consegna
{
    public partial class ConsegnaViewModel
    {
        public interface IUpdater
        {
        }
    }
}
