using UnityEngine;

/// <summary>
/// Sits on each enemy prefab and keeps the index of the spawn point the enemy was made at.
/// </summary>
public class SpawnLocation : MonoBehaviour
{
    public int index;

    public void SetIndex(int spawnIndex)
    {
        index = spawnIndex;
    }
}
