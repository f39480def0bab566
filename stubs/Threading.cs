// Stand-in for the console's Thread.SetProcessorAffinity, which pins a thread to one of the
// Xbox 360's hardware threads. A PC's scheduler places threads itself, so it does nothing.
namespace System.Threading
{
    public static class ThreadProcessorAffinity
    {
        public static void SetProcessorAffinity(this Thread thread, int[] hardwareThreads)
        {
        }
    }
}
