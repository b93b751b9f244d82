/*
 * In Start, scales the object evenly to the larger of the main camera's visible height (twice
 * orthographicSize) and its visible width. For example, size 5 on a 1920×1080 screen gives a
 * height of 10 and a width of about 17.78, so the scale is 17.78.
 */
using UnityEngine;

public class FitToScreenSize : MonoBehaviour
{
    [SerializeField]
    Camera cam;
    [SerializeField]
    int weightRatio;
    [SerializeField]
    int heightRatio;

    void Start()
    {

        float camWidth = Camera.main.orthographicSize * 2;
        float fieldSize = camWidth * Screen.width / Screen.height;

        //calculate scale
        float scale = 0;

        if (camWidth > fieldSize)
        {
            scale = camWidth;
        }
        else
        {
            scale = fieldSize;
        }


        this.transform.localScale = new Vector3(scale, scale, scale);
    }

}
