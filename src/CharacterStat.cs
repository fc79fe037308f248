/*
 * One character's per-level stats read from a JSON object. The constructor turns each entry of its
 * Values array into a CharacterStatDetail and reads ChId and Grade. PresetId and GroupId are not
 * set here.
 */
using UnityEngine;
using LitJson;

public class CharacterStat {

    public CharacterStat(JsonData jsonData)
    {
        JsonData values = jsonData["Values"];
        this.Values = new CharacterStatDetail[values.Count];

        for(int i=0; i<values.Count; ++i)
        {
            this.Values[i] = new CharacterStatDetail(values[i]);
        }

        this.ChId = (int)jsonData["ChId"];
        this.Grade = (int)jsonData["Grade"];
    }

    public CharacterStatDetail[] Values { get; set; }

    public int PresetId { get; set; }
    public int GroupId { get; set; }

    public int ChId { get; set; }
    public int Grade { get; set; }
}
