/// <summary>The ring indices of one level, in the order they must be flown through.</summary>
public class MissionLevels
{
    public int[] levelValues;
}
