/*
 * Turns game events into achievement progress reported through Unity's Social API. Init loads the
 * achievements, reports 0 for each id Social does not list yet, reloads, and hands the result to
 * Fill, which builds the id map and restores the food and enemy counters. Until Fill runs,
 * achieves is null and Report drops every report, though the food and enemy counters still count
 * up. EventAction maps each event to a percentage, and Report only ever raises the stored
 * percentage, capped at 100.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

// The game's achievements: progress reported to Social on game events once the player is signed in.
public class Achievements : MonoBehaviour
{
    private const string EXPLORE_TERRITORY_ID = "YOUR_EXPLORE_TERRITORY_ACHIEVEMENT_ID";
    private const string GOLD_CORN_ID = "YOUR_GOLD_CORN_ACHIEVEMENT_ID";
    private const string ICE_CORN_ID = "ACHIEVEMENT_ID_PLACEHOLDER";
    private const string FOOD_EATED_ID = "YOUR_FOOD_EATED_ACHIEVEMENT_ID";
    private const string LEVEL_UP_ID = "YOUR_LEVEL_UP_ACHIEVEMENT_ID";
    private const string ENEMY_DEFEAT_ID = "YOUR_ENEMY_DEFEAT_ACHIEVEMENT_ID";
    private const string FAMILY_CREATED_ID = "YOUR_FAMILY_CREATED_ACHIEVEMENT_ID";
    private const string FLY_ID = "YOUR_FLY_ACHIEVEMENT_ID";
    private const string DIGGED_ID = "YOUR_DIGGED_ACHIEVEMENT_ID";
    private const string WINTER_PASSED_ID = "YOUR_WINTER_PASSED_ACHIEVEMENT_ID";

    /// <summary>
    /// The ids Init checks against Social, so an id left out here is never created with a 0 report.
    /// </summary>
    private static readonly string[] ids =
    {
        EXPLORE_TERRITORY_ID, GOLD_CORN_ID, ICE_CORN_ID, FOOD_EATED_ID, LEVEL_UP_ID,
        ENEMY_DEFEAT_ID, FAMILY_CREATED_ID, FLY_ID, DIGGED_ID, WINTER_PASSED_ID
    };

    // Loaded after sign-in; null before.
    public Dictionary<string, IAchievement> achieves;

    [Header("What completes an achievement")]
    public int foodToEat = 100;
    public int enemiesToDefeat = 50;
    public int levelToReach = 20;
    public int snowHeapsToDig = 20;
    public float flyDistance = 100f;

    private int foodEaten;
    private int enemiesDefeated;
    private Vector3 flyStartPos;
    private bool flying;
    // Indexes in PlayerManager.houses of the houses already counted as visited.
    private HashSet<int> visitedHouses = new HashSet<int>();

    public void Init()
    {
        Social.LoadAchievements(loaded =>
        {
            // Social knows only achievements reported once: report 0 for the others, then load again
            // once every report has been answered (the one count more is this loop's own).
            bool missing = false;
            // The extra count keeps the reload from starting before the loop ends, even if report
            // answers arrive during it. For example, with two ids missing, pending goes to 3, and
            // the reload runs only after both answers and the call after the loop.
            int pending = 1;
            Action answered = () =>
            {
                if (--pending == 0)
                {
                    Social.LoadAchievements(Fill);
                }
            };
            for (int i = 0; i < ids.Length; i++)
            {
                if (Find(loaded, ids[i]) == null)
                {
                    pending++;
                    // The success flag is ignored, so the reload happens whether or not each
                    // report succeeded.
                    Social.ReportProgress(ids[i], 0, success => answered());
                    missing = true;
                }
            }
            if (missing)
            {
                answered();
            }
            else
            {
                Fill(loaded);
            }
        });
    }

    private void Fill(IAchievement[] loaded)
    {
        Dictionary<string, IAchievement> result = new Dictionary<string, IAchievement>();
        if (loaded != null)
        {
            for (int i = 0; i < loaded.Length; i++)
            {
                // If two entries share an id, the later one wins.
                result[loaded[i].id] = loaded[i];
            }
        }
        achieves = result;

        // The counters go on from the progress already reported.
        foodEaten = Mathf.Max(foodEaten, CountFrom(FOOD_EATED_ID, foodToEat));
        enemiesDefeated = Mathf.Max(enemiesDefeated, CountFrom(ENEMY_DEFEAT_ID, enemiesToDefeat));
    }

    /// <summary>
    /// arg1 is read only by the fly events, and arg2 by none.
    /// </summary>
    public void EventAction(AchievementsEvent e, object arg1 = null, object arg2 = null)
    {
        switch (e)
        {
            case AchievementsEvent.HOUSE_VISITED:
                HouseVisited();
                break;
            case AchievementsEvent.FOOD_EATED:
                foodEaten++;
                // For example, the 25th food with foodToEat 100 reports 25%.
                Report(FOOD_EATED_ID, foodEaten * 100.0 / foodToEat);
                break;
            case AchievementsEvent.LEVEL_UP:
                // Sent just before the level goes up.
                Report(LEVEL_UP_ID, (Managers.playerManager.level + 1) * 100.0 / levelToReach);
                break;
            case AchievementsEvent.ENEMY_DEFEAT:
                enemiesDefeated++;
                Report(ENEMY_DEFEAT_ID, enemiesDefeated * 100.0 / enemiesToDefeat);
                break;
            case AchievementsEvent.FAMILY_CREATED:
                Report(FAMILY_CREATED_ID, 100);
                break;
            case AchievementsEvent.FLY_START:
                // A FLY_START without a Vector3 is ignored, and a FLY_END with no flight started
                // reports nothing.
                if (arg1 is Vector3)
                {
                    flyStartPos = (Vector3)arg1;
                    flying = true;
                }
                break;
            case AchievementsEvent.FLY_END:
                if (flying && arg1 is Vector3)
                {
                    flying = false;
                    // For example, 40 units from the start with flyDistance 100 reports 40%, and a
                    // shorter later flight does not lower it.
                    Report(FLY_ID, Vector3.Distance(flyStartPos, (Vector3)arg1) * 100.0 / flyDistance);
                }
                break;
            case AchievementsEvent.DIGGED:
                Report(DIGGED_ID, Managers.itemManager.curDigged * 100.0 / snowHeapsToDig);
                break;
            case AchievementsEvent.GOLD_CORN:
                Report(GOLD_CORN_ID, Managers.playerManager.curGoldCorns * 100.0 / Managers.playerManager.maxGoldCorns);
                break;
            case AchievementsEvent.ICE_CORN:
                Report(ICE_CORN_ID, Managers.itemManager.curIceCorns * 100.0 / Managers.itemManager.maxIceCorns);
                break;
            case AchievementsEvent.WINTER_PASSED:
                Report(WINTER_PASSED_ID, 100);
                break;
        }
    }

    // A house visited for the first time is explored territory.
    private void HouseVisited()
    {
        House[] houses = Managers.playerManager.houses;
        if (houses == null || houses.Length == 0)
        {
            return;
        }
        int visited = 0;
        bool explored = false;
        // visited counts every house now marked visited, while visitedHouses makes a house count
        // as new only once. For example, 3 of 12 houses visited reports 25%.
        for (int i = 0; i < houses.Length; i++)
        {
            if (houses[i].playerVisited)
            {
                visited++;
                if (visitedHouses.Add(i))
                {
                    explored = true;
                }
            }
        }
        Report(EXPLORE_TERRITORY_ID, visited * 100.0 / houses.Length);
        if (explored)
        {
            // Sent once per call, however many houses were new.
            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.TERRITORY_EXPLORED, 0, 0);
        }
    }

    // Reports a higher progress (0-100) while signed in.
    private void Report(string id, double percent)
    {
        IAchievement achievement;
        if (achieves == null || !achieves.TryGetValue(id, out achievement))
        {
            return;
        }
        // Values above 100, such as a flight longer than flyDistance, are reported as 100.
        percent = Math.Min(percent, 100.0);
        // An equal or lower value is dropped, so repeated events do not report again.
        if (percent <= achievement.percentCompleted)
        {
            return;
        }
        // The stored value rises before Social answers, so later lower values stay dropped even if
        // this report fails.
        achievement.percentCompleted = percent;
        Social.ReportProgress(id, percent, success => { });
    }

    private int CountFrom(string id, int target)
    {
        IAchievement achievement;
        // An id Social did not return gives 0, so Fill's Mathf.Max keeps the local count.
        if (!achieves.TryGetValue(id, out achievement))
        {
            return 0;
        }
        // For example, 37% with enemiesToDefeat 50 gives 18.5, which Math.Round turns into 18 (to
        // even).
        return (int)Math.Round(achievement.percentCompleted * target / 100.0);
    }

    private static IAchievement Find(IAchievement[] loaded, string id)
    {
        if (loaded != null)
        {
            for (int i = 0; i < loaded.Length; i++)
            {
                if (loaded[i].id == id)
                {
                    return loaded[i];
                }
            }
        }
        return null;
    }
}
