/*
 * Draws up to twelve rectangle outlines as colored lines over the camera image after it renders.
 * Rects are queued through MsgAddNewRect and dropped through MsgClearRectArray, and they are
 * redrawn every frame while drawRect is true.
 */
using UnityEngine;

public class DTDrawRect : MonoBehaviour {
    public Color rectColor = Color.blue;
    public Vector3 start = new Vector3(0, 0, -32);
    public Vector3 end = new Vector3(100, 100, -32);
    public bool drawRect = true;
    private Material rectMat;

    private Vector4[] mDrawedRects = new Vector4[12];
    private int iCurRectCnt = 0;

    void Start() {
        // Builds an alpha-blended, vertex-colored line material with no depth writes or culling,
        // hidden from the scene and not saved.
        rectMat =new Material("Shader \"Lines/Colored Blended\" {" +
            "SubShader { " +
            "Pass {     Blend SrcAlpha OneMinusSrcAlpha     " +
            "ZWrite Off Cull Off Fog { Mode Off }     " +
            "BindChannels {      Bind \"vertex\", vertex Bind \"color\", color }} } }");
        rectMat.hideFlags = HideFlags.HideAndDontSave;
        rectMat.shader.hideFlags = HideFlags.HideAndDontSave;
    }

    void Update() { }

    /// <summary>
    /// Each rect is x = left, y = bottom, z = right, w = top, in pixels measured from the screen
    /// center.
    /// </summary>
    void MsgAddNewRect(Vector4 rect) {
        mDrawedRects[iCurRectCnt] = rect;
        ++iCurRectCnt;
    }

    void MsgClearRectArray() {
        iCurRectCnt = 0;
    }

    void OnPostRender() {
        if (drawRect == true) {
            float hMaxPixelWidth = Screen.width * 0.5f;
            float hMaxPixelHeigth = Screen.height * 0.5f;
            GL.PushMatrix();

            if (!rectMat) {
                return;
            }
            rectMat.SetPass(0);
            // The pixel matrix puts the origin at the bottom-left, so adding half the screen size
            // moves (0,0) to the center; each rect then goes out as four line segments of two
            // vertices each.
            GL.LoadPixelMatrix();

            GL.Begin(GL.LINES);
            GL.Color (rectColor);
            for (int i = 0; i < iCurRectCnt; ++i) {
                GL.Vertex3(mDrawedRects[i].x + hMaxPixelWidth,  mDrawedRects[i].y + hMaxPixelHeigth, 0);
                GL.Vertex3(mDrawedRects[i].z + hMaxPixelWidth,  mDrawedRects[i].y + hMaxPixelHeigth, 0);
                GL.Vertex3(mDrawedRects[i].z + hMaxPixelWidth,  mDrawedRects[i].y + hMaxPixelHeigth, 0);
                GL.Vertex3(mDrawedRects[i].z + hMaxPixelWidth,  mDrawedRects[i].w + hMaxPixelHeigth, 0);
                GL.Vertex3(mDrawedRects[i].z + hMaxPixelWidth,  mDrawedRects[i].w + hMaxPixelHeigth, 0);
                GL.Vertex3(mDrawedRects[i].x + hMaxPixelWidth,  mDrawedRects[i].w + hMaxPixelHeigth, 0);
                GL.Vertex3(mDrawedRects[i].x + hMaxPixelWidth,  mDrawedRects[i].w + hMaxPixelHeigth, 0);
                GL.Vertex3(mDrawedRects[i].x + hMaxPixelWidth,  mDrawedRects[i].y + hMaxPixelHeigth, 0);
            }
            GL.End();
            GL.PopMatrix();
        }
    }
}
