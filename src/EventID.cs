/// <summary>
/// Holds string constants, each equal to its own name, for use as event names. Keys match by exact,
/// case-sensitive comparison, so a constant and a literal with the same text name the same event.
/// </summary>
public class EventID
{
    public const string EnableTouchBlock = "EnableTouchBlock";
    public const string DisableTouchBlock = "DisableTouchBlock";
    public const string OnClickTouchBlock = "OnClickTouchBlock";

    public const string EnableShadowMap = "EnableShadowMap";
    public const string DisableShadowMap = "DisableShadowMap";

    public const string FBSignIn = "FBSignIn";
    public const string FBSignOut = "FBSignOut";

    public const string FBFriendsDonwloaded = "FBFriendsDonwloaded";
    public const string FBAvatarDonwloaded = "FBAvatarDonwloaded";
}
