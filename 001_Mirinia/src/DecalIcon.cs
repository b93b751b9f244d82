/*
 * Draws a texture icon on the screen over this object's position plus Offset, once per OnGUI pass,
 * while a main camera exists and the game is not paused. Points behind the camera draw nothing.
 * Other points are clamped to a 12-pixel border, so a target that is off-screen still shows its
 * icon at the nearest screen edge.
 */
using UnityEngine;

public class DecalIcon : MonoBehaviour
{
    public Texture2D Icon;
    public Color Color = Color.white;
    private GameObject flagIcon;
    private Camera MainCamera;
    public Vector3 Offset;

    void OnGUI()
    {
        if( Camera.main != null && !GameManager.instance.isGamePaused )
        {
            Vector3 worldPosition = transform.position + Offset;

            // The plane passes through the camera and faces along its view direction, so GetSide
            // is true only for points in front of the camera.
            Plane normal = new Plane( Camera.main.transform.forward, Camera.main.transform.position );
            if( normal.GetSide( worldPosition ) == false )
            {
                return;
            }

            Vector3 viewportPosition = Camera.main.WorldToViewportPoint( worldPosition );
            // Viewport y grows upward but GUI y grows downward, hence 1 - y: viewport (0.5, 0.25)
            // on a 1920x1080 screen gives GUI point (960, 810).
            Vector2 guiPosition = new Vector2( viewportPosition.x * Screen.width, ( Screen.height ) * ( 1.0f - viewportPosition.y ) );

            // Clamp the position
            float borderSize = 12;
            guiPosition.x = Mathf.Clamp( guiPosition.x, borderSize, Screen.width - borderSize );
            guiPosition.y = Mathf.Clamp( guiPosition.y, borderSize, Screen.height - borderSize );

            GUI.color = Color;
            // The rectangle is offset by half the icon size, so the icon is centred on the clamped
            // point.
            GUI.DrawTexture( new Rect( guiPosition.x - Icon.width * 0.5f,
                                       guiPosition.y - Icon.height * 0.5f,
                                       Icon.width,
                                       Icon.height ), Icon );
        }
    }
}
