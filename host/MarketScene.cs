using UnityEngine;

public static class MarketScene
{
    public static void Register()
    {
    }
}
