// The kinds of animals, in the order of their names in LanguageScript.dynamicTexts[6 + AIid]
// and of their sounds (SoundIndex 7 + 3 * AIid .. 9 + 3 * AIid).
public enum AIid
{
    MOUSE,
    SNAKE,
    SQUIRREL,
    WOLF,
    BADGER
}
