/// <summary>
/// Names the purchasable products. Each one maps to a store id in IAPAndroidProductIdDict.
/// </summary>
public enum IAPProductEnum
{
    RemoveAds,
    GemDoubler,
    PhillGates,
    Rodrigo,
    TwoLives,
    UnlockAll,
    Gems100,
    Gems250,
    Gems500,
    Gems1000,
}
