/*
 * Counts of ads shown and watched to the end in this run.
 */
namespace Hive.PellaVik
{
    public class StatisticsManager : SingletonMonoBehaviour<StatisticsManager>
    {
        public int VideoShowed { get; set; }
        public int VideoFullWatched { get; set; }
        public int InterstitialShowed { get; set; }
        public int InterstitialFullWatched { get; set; }
    }
}
