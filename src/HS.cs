/// <summary>
/// States of a top HUD tab, as HUD_top.closeHUD reads them: 1 is a closed tab (drawn clickable), 2 is the tab
/// being closed (the open one whose panel closeHUD shuts).
/// </summary>
public static class HS
{
    public const int CLOSED = 1;
    public const int CLOSING = 2;
}
