/// <summary>
/// Layout of the records list: the step between rows and the band of world y inside which a row
/// counts as visible.
/// </summary>
public class MenuManager
{
	public static float MENU_VERTICAL_SPACING = 80f;
	public static float TOP_BORDER_WORLD_Y = 480f;
	public static float BOTTOM_BORDER_WORLD_Y = 0f;
}
