/*
 * Puts the layer names into LayerMask's table; the constants are layer indices, shifted into masks
 * elsewhere (1 << Ground is 256).
 */
using UnityEngine;

/// <summary>The layer table of the project settings.</summary>
public static class Layers
{
    public const int Ground = 8, Death = 9, Collectable = 10;

    public static void Name()
    {
        LayerMask.layerNames[0] = "Default";
        LayerMask.layerNames[5] = "UI";
        LayerMask.layerNames[Ground] = "Ground";
        LayerMask.layerNames[Death] = "Death";
        LayerMask.layerNames[Collectable] = "Collectable";
    }
}
