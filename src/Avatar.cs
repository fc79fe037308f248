/*
 * Two plain data holders for an avatar's ids, level, experience, grade and default flag; Avatar
 * starts at level 1 and grade 1.
 */
using UnityEngine;

public class Avatar {
    public int AId;
    public int ChId;
    public int Lv = 1;
    public int Xp;
    public int Grade = 1;

    public bool IsDefault = false;
}

public class AvatarInfo
{
    public int Aid;
    public int ChId;
    public int Grade;
    public int Lv;
    public int Xp;

    public bool Default;
}
