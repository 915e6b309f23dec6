/*
 * Renders its camera by hand every count+1 frames, with shadows off and lodBias at 0.5 only during
 * that render, and restores the previous settings afterwards.
 */
using UnityEngine;

public class zarkala : MonoBehaviour
{

    ShadowQuality shad;
    float lod;
    public Camera thiscam;

    public int count;
    int nowcount;

    void OnPreRender()
    {
        shad = QualitySettings.shadows;
        QualitySettings.shadows = ShadowQuality.Disable;
        lod = QualitySettings.lodBias;
        QualitySettings.lodBias = 0.5f;
    }

    void OnPostRender()
    {
        QualitySettings.shadows = shad;
        QualitySettings.lodBias = lod;
    }

    void Start()
    {
        thiscam = GetComponent<Camera>();
        // Disabled so Unity skips automatic rendering and only the Render call in Update draws
        // this camera.
        thiscam.enabled = false;
    }

    void Update()
    {

        nowcount++;
        // With count 2, nowcount reaches 3 on every third frame, renders, then resets to 0.
        if (nowcount > count)
        {
            thiscam.Render();
            nowcount = 0;
        }
    }
}
