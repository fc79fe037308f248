/*
 * LevelData holds one level's stat integers; LevelPreset groups a list of them under a ChId and
 * Grade.
 */
using System.Collections.Generic;

public class LevelData
{
    public int Lv;
    public int Damage;
    public int Defence;
    public int Disposition;
    public int Critical;
    public int Speed;
    public int Cooltime;
    public int Special;
}

public class LevelPreset
{
    public int ChId;
    public int Grade;
    public List<LevelData> Values;
}
