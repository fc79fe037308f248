/*
 * In-memory list of CharacterStat records built from JSON. GetCharacterStatDetail finds the first
 * record whose ChId and Grade match and returns the stats for a 1-based level.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterStatDB {
    private List<CharacterStat> mCharacters = new List<CharacterStat>();

    public void ClearAll()
    {
        mCharacters.Clear();
    }

    public void AddCharacterStat(int charID, int classID, LitJson.JsonData data)
    {
        CharacterStat characterStat = new CharacterStat(data);
        mCharacters.Add(characterStat);
    }

    public CharacterStatDetail GetCharacterStatDetail(int charID, int classID, int level)
    {
        CharacterStat characterStat = mCharacters.Find(delegate(CharacterStat characterParam) { return characterParam.ChId == charID && characterParam.Grade == classID; });

        // Level is 1-based, so level 1 reads Values[0]. Level 0, or any level above the entry
        // count, falls outside the array. Null is returned only when no record matches.
        if (characterStat != null)
            return characterStat.Values[level-1];

        return null;
    }
}
