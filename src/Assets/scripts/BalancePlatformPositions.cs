public static class BalancePlatformPositions
{
    public const BalancingScript.PlatformPosition left = BalancingScript.PlatformPosition.Left;

    // Indices of BalancingScript's positions (0 lowest): the heavier side is sent "above" once its way down is free.
    public const int above = 0;
    public const int middle = 1;
    public const int below = 2;
}
