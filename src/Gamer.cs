/*
 * Player state record whose ToJson serializes it with LitJson's JsonMapper, including the nested
 * Avatars list.
 */
using LitJson;
using System.Collections.Generic;

public class Gamer
{
    public int UUID;
    public int Can;
    public int Gold;
    public int Crystal;
    public string NextCan;
    public int Booster;
    public string Now;
    public List<Avatar> Avatars;

    public string ToJson()
    {
        return JsonMapper.ToJson(this);
    }
}
