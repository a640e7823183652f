/*
 * Class with only an empty constructor and no members.
 */
namespace EvtaNix.Libs.Managers
{
    public class TartagliaManager
    {
        public TartagliaManager()
        {
        }
    }
}
