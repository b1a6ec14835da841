using System.Collections.Generic;

namespace Bravodex.Classes
{
    /// <summary>
    /// Achievements for the total distance measured in good averages (BravodexSettings
    /// .DistanceMeasuredAvgGood, in metres).
    /// </summary>
    public static class Achievement
    {
        /// <summary>
        /// Thresholds in metres, in rising order.
        /// </summary>
        private static readonly List<AchievementItem> Items = new List<AchievementItem>
        {
            new AchievementItem { Value = 10 },
            new AchievementItem { Value = 50 },
            new AchievementItem { Value = 100 },
            new AchievementItem { Value = 500 },
            new AchievementItem { Value = 1000 },
            new AchievementItem { Value = 5000 },
            new AchievementItem { Value = 10000 },
        };

        /// <summary>
        /// The highest achievement whose threshold the distance has reached, or null below the
        /// first one. For example 120 m gives the 100 m achievement.
        /// </summary>
        public static AchievementItem GetAchievement(double distance)
        {
            AchievementItem retVal = null;
            foreach (AchievementItem item in Items)
            {
                if (distance >= item.Value)
                {
                    retVal = item;
                }
            }
            return retVal;
        }
    }
}
