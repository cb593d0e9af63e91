/*
 * Platform contract returning screenshot bytes, which Page1 passes on to IShare.Share.
 */
using System.Threading.Tasks;

namespace CalraNex
{
    public interface IScreenshotManager
    {
        Task<byte[]> CaptureAsync();
    }
}
