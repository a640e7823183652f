/*
 * Platform-neutral image control whose picture is loaded asynchronously from a URL.
 */
using System.Threading.Tasks;

namespace EvtaNix.Libs.Models.UI
{
    public interface IImage : IControl
    {        
        Task SetImage(string imgUrl);
    }
}
