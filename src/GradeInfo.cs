/// <summary>
/// Plain record of Grade, Lv, Xp, Exp and Gold integers.
/// </summary>
public class GradeInfo
{
    public int Grade;
    public int Lv;
    public int Xp;
    public int Exp;
    public int Gold;
}
