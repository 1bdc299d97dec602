/// <summary>
/// Groups fixed string keys, so every caller that names a saved value shares one spelling. Because
/// they are const, each value is copied into calling code when compiled, and changing one means
/// rebuilding those callers.
/// </summary>
public class PlayerPrefString
{
    public const string pps_FirstPlay = "FirstPlay";
    public const string pps_SaveAvatarFB = "SaveAvatarFB";
    public const string pps_UserInfor = "userInfor";
    public const string pps_UrlImage = "UrlImage";
    public const string pps_TimeResetLeaderboard = "TimeResetLeaderboard";
    public const string pps_LastDayOfPlay = "LastDayOfPlay";
    public const string pps_TimeResetLeaderboard_First = "TimeResetLeaderboard_First";
    public const string pps_TimeResetLeaderboard_First_Global = "TimeResetLeaderboard_First_Global";
    public const string pps_Sound = "Sound";

}
