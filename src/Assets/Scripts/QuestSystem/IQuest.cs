// A quest: QuestSpawner creates it from its prefab, QuestManager asks its helper whether it can start.
public interface IQuest
{
    bool completed { get; }
    int helpImageId { get; }
    int curQuestProgress { get; set; }
    int neededQuestProgress { get; set; }

    void Init();
    bool IsSatisfies();
    void EventAction(QuestEvent e, int value1, int value2);
    void Cancel();
}
