/*
 * Declares the WindowFinder class with only an empty constructor.
 */
using LocationAwareness.LocationAwarenessLib.Logging;
using LocationAwareness.LocationAwarenessLib;
using LocationAwareness.LocationAwarenessLib.Resources;

namespace LocationTaskManager
{
    class WindowFinder
    {
        public WindowFinder()
        {
        }
    }
}
