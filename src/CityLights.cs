/*
 * Stores city-light settings (a material, two HDR colors and a spacing of 30 by default) and has
 * no methods of its own.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class CityLights : MonoBehaviour
{
    public Material omnidirectionalCityLightsMat;

    [ColorUsage(true, true,0f,8f, 0.125f,3f)]
    public Color amberColor;
    [ColorUsage(true, true,0f,8f, 0.125f,3f)]
    public Color whiteColor;

    public float spacing = 30f;
}
