/// <summary>
/// Serializable holder for two integer weights, one per offerwall field.
/// </summary>
[System.Serializable]
public class OfferwallInformation
{
    public int supersonic_weight;
    public int sponsorpay_weigth;
}
