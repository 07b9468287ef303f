// Stand-in for ProudNet (Nettention.Proud): PreciseCurrentTime, a millisecond clock that only goes forward.
using System.Diagnostics;

namespace Nettention.Proud
{
    public static class PreciseCurrentTime
    {
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();

        public static long GetTimeMs()
        {
            return s_clock.ElapsedMilliseconds;
        }
    }
}
