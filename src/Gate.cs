/// <summary>
/// One row of the Gates table: reached at GateScore, it allows JellyFishNum jellies, sets their
/// speed range and the chances of the special drops.
/// </summary>
public class Gate
{
    public int JellyFishNum;
    public int GateScore;
    public float TwoOrbsChance;
    public float CherryChance;
    public float DiamondChance;
    public float MinSpeed;
    public float MaxSpeed;
}
