/// <summary>
/// The members after BANNER take 2 to 5 in order, so inserting a member shifts them.
/// </summary>
public enum GADBannerSize
{
    BANNER = 1,        /// Ad sizes 320x50 (Phones and Tablets)
	SMART_BANNER,      //screen width x 32|50|90 (Phones and Tablets)
	FULL_BANNER,       //468x60 (Tablets)
	LEADERBOARD,       //728x90 (Tablets)
	MEDIUM_RECTANGLE,   //300x250 (Phones and Tablets)
}
