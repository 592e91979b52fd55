/*
 * Callback contract through which the process reports progress text.
 */
namespace Tierrai
{
    public interface ProgressObserver
    {
        void updateProgress(string progress);
    }
}
