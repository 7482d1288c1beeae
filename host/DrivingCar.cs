using UnityEngine;

/// <summary>The driving part of a car prefab: its body, wheels, sounds, camera and backgrounds.</summary>
public static class DrivingCar
{
    /// <summary>Adds the driving parts under a car prefab's root (which holds CarScript and
    /// CarCustomizeNumbers), and sets CarScript's references to them.</summary>
    public static void AddBody(GameObject root, int carID)
    {
    }
}
