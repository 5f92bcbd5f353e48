/// <summary>
/// Ad formats whose display rate the regional switch can push (see AdLocation.SetValue).
/// </summary>
public enum ADTypeA
{
    Banner,
    Inters,
    Splash,
    Video,
    RewardVideo
}
