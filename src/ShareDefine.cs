/// <summary>
/// Enums for a user's gender and the social platforms a share targets.
/// </summary>
public enum Gender
{
    UNKNOW,
    MALE,
    FEMALE
}

public enum Platform
{
    SINA,
    WEIXIN,
    WEIXIN_CIRCLE,
    QQ,
    QZONE
}
