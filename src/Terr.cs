using UnityEngine;

/// <summary>
/// Sits beside a Terrain and tells which texture layer is on top at a point: 0 grass, 1 sand, 2 road
/// shoulder.
/// </summary>
public class Terr : MonoBehaviour
{
    public int GetMaterialIndex(Vector3 worldPos)
    {
        TerrainData data = GetComponent<Terrain>().terrainData;
        Vector3 local = worldPos - transform.position;
        int x = Mathf.Clamp((int)(local.x / data.size.x * data.alphamapWidth), 0, data.alphamapWidth - 1);
        int z = Mathf.Clamp((int)(local.z / data.size.z * data.alphamapHeight), 0, data.alphamapHeight - 1);
        float[,,] map = data.GetAlphamaps(x, z, 1, 1);

        // The layer that weighs most wins.
        int index = 0;
        for (int i = 1; i < data.alphamapLayers; i++)
        {
            if (map[0, 0, i] > map[0, 0, index])
            {
                index = i;
            }
        }
        return index;
    }
}
