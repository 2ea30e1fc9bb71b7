// What Achievements.EventAction is told about.
public enum AchievementsEvent
{
    HOUSE_VISITED,
    FOOD_EATED,
    LEVEL_UP,
    ENEMY_DEFEAT,
    FAMILY_CREATED,
    FLY_START,
    FLY_END,
    DIGGED,
    GOLD_CORN,
    ICE_CORN,
    WINTER_PASSED
}
