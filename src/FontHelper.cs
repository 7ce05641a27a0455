/*
 * Lazily created singleton that hands out one shared GUIStyle whose font is loaded from Resources,
 * plus three fixed colours. The style object is built once, but every read of Style resets its
 * font size, text colour and alignment. A caller that changes the shared style therefore sees
 * those changes undone on its next read, while any other settings it changed stay in place.
 */
using UnityEngine;

public class FontHelper {
    // Singelton reference
    private static FontHelper instance;

    GUIStyle style;

    /// <summary>
    /// Colour components are in the 0–1 range Unity's Color uses; they are exposed read-only
    /// through the upper-case properties.
    /// </summary>
    private static Color deep_blue = new Color(0.169f, 0.808f, 0.965f);

    private static Color light_blue = new Color(0.827f, 1.0f, 0.988f);
    
    private static Color gold = new Color(0.827f, 0.686f, 0.216f);

    public static FontHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FontHelper();
            }

            return instance;
        }
    }

    public GUIStyle Style
    {
        get
        {
            if (style == null)
            {
                
                style = new GUIStyle();
                // The font is loaded only when the style is first built; the same GUIStyle
                // instance is returned afterwards.
                Font font = Resources.Load<Font>("Die Typonauten - SpacelordOne");

                style.font = font;



            }
            // This runs on every read, not only on creation, so size 50, light blue and upper-left
            // are restored each time.
            setToDefault(style);
            return style;
        }
    }

    private void setToDefault(GUIStyle style)
    {
        style.fontSize = 50;
        style.normal.textColor = FontHelper.LIGHT_BLUE;
        style.alignment = TextAnchor.UpperLeft;
    }

    public static Color DEEP_BLUE
    {
        get
        {
            return deep_blue;
        }
    }

    public static Color LIGHT_BLUE
    {
        get
        {
            return light_blue;
        }
    }

    public static Color GOLD
    {
        get
        {
            return gold;
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
