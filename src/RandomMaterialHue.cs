/*
 * Every frame, gives each listed material a colour with a new random hue and the configured
 * saturation, brightness and alpha, converted from HSBColor to a Unity Color.
 */
using UnityEngine;

public class RandomMaterialHue : MonoBehaviour {

    public Material[] materilasToChange;

    public float saturation = 1.0f;
    public float brightnes = 1.0f;
    public float alpha = 1.0f;
    

    void Update()
    {
        HSBColor color = new HSBColor(Random.value, saturation, brightnes, alpha);
        foreach (Material mat in materilasToChange)
        {
            mat.color = color.ToColor();
        }
    }

}
