/// <summary>
/// Score record whose defaults keep Avatar non-null and KakaoId empty rather than null.
/// </summary>
public class ScoreInfo
{
    public int Score;
    public string KakaoId = string.Empty;
    public string PlayerPicture;
    public Avatar Avatar = new Avatar();
    public string NextCan = "2000-01-01 00:00:00";
}
