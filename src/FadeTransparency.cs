/*
 * Fades a renderer out while something keeps calling Fade and fades it back in otherwise. Fade
 * only sets a flag, and LateUpdate clears that flag after each use, so the fade lasts only while
 * the message arrives every frame. Once the colour has lerped back to the original, the solid
 * material is put back.
 */
using UnityEngine;

public class FadeTransparency : MonoBehaviour
{
    [SerializeField] Material solidMaterial;
    [SerializeField] Material fadeMaterial;
    Color ogColor;
    Color fadeColor;
    Color currentColor;
    Material mat;
    bool fading;
    [SerializeField] float speed = 10f;

    void Start()
    {
        mat = GetComponent<Renderer>().material;
        ogColor = mat.color;
        fadeColor = ogColor;
        fadeColor.a = 0;
        currentColor = ogColor;
        // Own copies, made once: the frames below swap and colour them without making new ones.
        solidMaterial = new Material(solidMaterial);
        fadeMaterial = new Material(fadeMaterial);
    }

    void Fade ()
    {
        fading = true;
    }

    void LateUpdate ()
    {
        if (fading)
        {
            // Each frame closes a share of the remaining gap: with speed 10 at 60 fps, about a
            // sixth.
            currentColor = Color.Lerp(currentColor, fadeColor, Time.deltaTime * speed);
            GetComponent<Renderer>().sharedMaterial = fadeMaterial;
            GetComponent<Renderer>().sharedMaterial.color = currentColor;
        }
        else
        {            
            currentColor = Color.Lerp(currentColor, ogColor, Time.deltaTime * speed);
            GetComponent<Renderer>().sharedMaterial.color = currentColor;
            if (currentColor == ogColor)
            {
                GetComponent<Renderer>().sharedMaterial = solidMaterial;
            }
        }

        fading = false;
    }

}
