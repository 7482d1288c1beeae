using UnityEngine;

public static class StageScenes
{
    public static void Register()
    {
    }
}
