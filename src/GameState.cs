/// <summary>
/// Keeps the current screen in one static field that menu and game controllers set.
/// </summary>
public class GameState{
	public enum StateEnum
	{
		MENU,
		MARKET,
		HALLOFFAME,
		DUALHALLFFAME,
		GAME,
		MENU_SETTINGS,
		SETTINGS,
		ABOUT,
		PRELOAD
	}
	
	private static StateEnum state;
	
	public static StateEnum State
	{
		get { return state; }
		set { state = value; }
	}
}
