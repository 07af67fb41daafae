/*
 * Keeps log priorities within the range 1 to 10, which LogObject's threshold setters use for
 * clamping.
 */
namespace Quaretix.InShop.Misc.Logging
{
    public class PriorityBoundariesChecker
    {
        public const int minBoundaryValue = 1;
        public const int maxBoundaryValue = 10;

        /// <summary>
        /// Clamps the priority, for example 0 to 1, 12 to 10, and 7 unchanged.
        /// </summary>
        public static int CheckBoundary(int priority)
        {
            if (priority >= minBoundaryValue && priority <= maxBoundaryValue) return priority;
            if (priority < minBoundaryValue) return minBoundaryValue;
            return maxBoundaryValue;
        }
    }
}
