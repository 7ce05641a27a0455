/*
 * Holds one tracked statistic goal: its type and subtype, level, target value, shown flag, running
 * float value and per-language names. isDone turns true once the value reaches goalValue.
 * StatItemTypes holds the known type strings as constants.
 */
using System.Collections.Generic;

public class StatItem
{
    public string type;
    public string subType;
    public int level;
    public int goalValue;
    public Dictionary<string, TranslatedString> translates = new Dictionary<string, TranslatedString>();
    public bool isShown;



	private float currentValue = 0;
	public float Value{
		get{ 
			return currentValue;
		}
		set { currentValue = value; }
	}

    public bool isDone{
        // Compares the float value with the int goal, so 9.5 against 10 is not done while 10.0 is.
        get{ return Value >= goalValue; }
    }

    public string GetTranslate(string currentLanguage)
    {
        if (translates.ContainsKey(currentLanguage))
        {
            return translates[currentLanguage].name;
        }
        // Returned when currentLanguage has no entry, so callers never get null.
        return "no translate for this language";
    }

	public override string ToString ()
	{
		return "[StatItem type = "+type+", level = "+level+", goalValue = "+goalValue+"]";
	}
}

public class StatItemTypes
{
    public const string NITRO="collect_nitro";
    public const string SPEND_MONEY="spend_money";
    public const string EARN_MONEY="earn_money";
    public const string ROCKET="use_rocket";
    public const string FLY="fly_distance";

    void Start()
    {

    }

    void Update()
    {

    }
}
