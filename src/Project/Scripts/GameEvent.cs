// Names of the events sent through Messenger.
public static class GameEvent {
	public const string LANGUAGE_CHANGE = "LANGUAGE_CHANGE";
	/// <summary>
	/// ChildManager.Init adds handlers for these four button events, and its OnDestroy removes the
	/// same handlers.
	/// </summary>
	public const string CHILD_CALL_BUTTON = "CHILD_CALL_BUTTON";
	public const string CHILD_UNCALL_BUTTON = "CHILD_UNCALL_BUTTON";
	public const string CHILD_EAT_BUTTON = "CHILD_EAT_BUTTON";
	public const string CHILD_SPECIAL_BUTTON = "CHILD_SPECIAL_BUTTON";
}
