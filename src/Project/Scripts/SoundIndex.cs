// Index of a clip in SoundManager's clips. 5-6 are the player's attacks (AttackButton picks one at random),
// 7 + 3 * AIid .. 9 + 3 * AIid an animal's two attacks and its death (AIScript).
public enum SoundIndex {
	MENU_CLICK = 0,
	QUEST_NEW = 1,
	QUEST_COMPLETE = 2,
	COLLECT_SINGLE = 3,
	COLLECT_GOLDCORN = 4,
	DIGGING = 22,
	CHILD_NEED = 23
}
