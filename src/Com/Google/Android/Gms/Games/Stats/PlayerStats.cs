/*
 * Declares read-only accessors for a player's statistics: session length and count, churn and
 * spend probabilities, purchases and days since last play.
 */
namespace Com.Google.Android.Gms.Games.Stats {
    public interface PlayerStats
    {
        float getAverageSessionLength();
        float getChurnProbability();
        int getDaysSinceLastPlayed();
        int getNumberOfPurchases();
        int getNumberOfSessions();
        float getSessionPercentile();
        float getSpendPercentile();
        float getSpendProbability();
        float getHighSpenderProbability();
        float getTotalSpendNext28Days();
    }
}
