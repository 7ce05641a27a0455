/*
 * Plain data holder for one daily bonus entry, holding its cost, prize type and prize value, with
 * a readable ToString.
 */
using UnityEngine;

public class DailyBonusItem  {

    public int cost;
    public string prizeType;
    public int prizeValue;

	public override string ToString ()
	{
		return "[DailyBonusItem prizeType = "+prizeType+", prizeValue = "+prizeValue + ", cost = "+cost+"]";
	}

    
}
