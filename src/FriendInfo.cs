/// <summary>
/// Plain data for one friend: id, avatar fields, score and picture.
/// </summary>
public class FriendInfo
{
	public string KakaoId;
	public int Aid;
	public int ChId;
	public int Grade;
	public int Lv;
	public int Xp;
	public bool Default;
	public int Score;
	public string PlayerPicture;
}
