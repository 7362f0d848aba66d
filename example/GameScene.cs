// Builds the "Game" scene in code, as the editor would have saved it.
using UnityEngine;

public static class GameScene
{
    public static void Build()
    {
    }
}
