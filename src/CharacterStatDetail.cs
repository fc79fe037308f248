/*
 * Stat values for one level. Each value is read from its JSON key and cast to int, for example
 * Speed from "Speed". The key Damage fills the property Damege, and Lv holds the level number of
 * the entry.
 */
using UnityEngine;
using LitJson;

public class CharacterStatDetail
{
    public CharacterStatDetail(JsonData jsonData)
    {
        this.Lv = (int)jsonData["Lv"];
        this.Damege = (int)jsonData["Damage"];
        this.Defence = (int)jsonData["Defence"];
        this.Disposition = (int)jsonData["Disposition"];
        this.Critical = (int)jsonData["Critical"];
        this.Speed = (int)jsonData["Speed"];
        this.Cooltime = (int)jsonData["Cooltime"];
        this.Special = (int)jsonData["Special"];
    }

    public int Lv { get; set; }
    public int Damege { get; set; }
    public int Defence { get; set; }
    public int Disposition { get; set; }
    public int Critical { get; set; }
    public int Speed { get; set; }
    public int Cooltime { get; set; }
    public int Special { get; set; }
}
