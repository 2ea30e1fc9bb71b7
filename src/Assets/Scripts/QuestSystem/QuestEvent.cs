// What happened in the game, sent to the current quest by QuestSpawner.SendQuestEvent.
public enum QuestEvent
{
    HOUSE_ENTER,
    DROP_IN_HOUSE,
    FOOD_EATED,
    EAT = FOOD_EATED, // Hungry's name for it
    SLEEPED,
    WATER_DRINKED,
    AI_KILLED,
    HAVE_WIFE,
    HAVE_CHILD,
    CHILD_GROW_ACTION,
    GOLD_CORN_FINDED,
    ICE_CORN_FINDED,
    TERRITORY_EXPLORED
}
