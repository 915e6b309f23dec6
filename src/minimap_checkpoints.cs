/*
 * Route graph node that caches its position at Start; minimap_gps fills minrast and last.
 */
using UnityEngine;

public class minimap_checkpoints : MonoBehaviour
{
    public Vector3 pos;
    public minimap_checkpoints[] next;
    public minimap_checkpoints last;

    public float minrast;
    // Use this for initialization
    void Start()
    {
        pos = transform.position;
    }
}
