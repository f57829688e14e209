/// <summary>
/// Tab values that KeyPressControl.hideMenu passes to HUD_top.closeHUD: CLOSED (2, as the open tab's state) makes
/// closeHUD shut the menu's shared panel (BID_Other.closeHUD: map objects, stats camera, markers); CLOSING (1) is
/// a tab drawn clickable.
/// </summary>
public static class HS
{
    public const int CLOSED = 2;
    public const int CLOSING = 1;
}
