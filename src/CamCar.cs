using UnityEngine;

/// <summary>
/// Follows the player's car, which spawn sets. zadcam picks the view: 0 to 3 behind and above the
/// car at the distances and heights below, 4 the cabin at the car's engine.campos. control only
/// increases it; it wraps back to 0 here.
/// </summary>
public class CamCar : MonoBehaviour
{
    public Transform car;
    public static int zadcam;
    public float[] distance = { 6, 9, 13, 4 };
    public float[] height = { 2.5f, 3.5f, 5, 1.8f };

    // Runs after the car's Update, so the camera sees where the car is this frame.
    void LateUpdate()
    {
        if (zadcam > 4)
        {
            zadcam = 0;
        }
        if (zadcam == 4)
        {
            Transform campos = car.GetComponent<engine>().campos.transform;
            transform.position = campos.position;
            transform.rotation = campos.rotation;
        }
        else
        {
            transform.position = car.position - car.forward * distance[zadcam] + Vector3.up * height[zadcam];
            transform.rotation = Quaternion.LookRotation(car.position - transform.position);
        }
    }
}
