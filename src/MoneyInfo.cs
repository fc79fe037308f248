/*
 * Plain record of Gold, Cash and Can counts plus an Avatars list.
 */
using System.Collections.Generic;

public class MoneyInfo
{
    public int Gold;
    public int Cash;
    public int Can;
    public List<Avatar> Avatars;
}
