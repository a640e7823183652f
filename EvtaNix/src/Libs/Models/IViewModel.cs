/*
 * Contract for view models that attach and detach their events and dispose.
 */
namespace EvtaNix.Libs.Models
{
    public interface IViewModel
    {
        void SetEvents();
        void UnsetEvents();
        void DisposeEx();
    }

}
