/*
 * Copies massgruz into the pointgruz Rigidbody's mass on every frame.
 */
using UnityEngine;

public class Gruz : MonoBehaviour
{
    public float massgruz;
    public Rigidbody pointgruz;

    void Update()
    {
        pointgruz.mass = massgruz;
    }
}
