/*
 * Contract for saving edited image bytes to the device and reporting plugin errors.
 */
using System.Threading.Tasks;

namespace EvtaNix.Libs
{
    public interface IEditImage
    {
        byte[] ImgBytes { get; set; }
        string TempFilePath { get; set; }

        Task<bool> SaveImageToDevice();
        void PluginError();
        void DisposeEx();
    }
}
