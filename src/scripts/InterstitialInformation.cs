/// <summary>
/// Serializable record of two ad-network weights and a show-after-level value, all integers.
/// </summary>
[System.Serializable]
public class InterstitialInformation
{
    public int admob_weight;
    public int chartboost_weight;
    public int show_after_level_value;
}
