/*
 * Paints into textures under the mouse, or under a tutorial finger, with an outside Drawing
 * helper, and holds small tool settings classes. ResetData gives the paint, linked and clear
 * planes Instantiate-made copies of baseTex and clearTex, so strokes go into the copies. Update
 * does nothing until PaintStart sets bStart. Each active frame maps the hit's UV to pixel
 * coordinates and, while the button is held, draws a segment from preDrag to the current point.
 * Brush uses brush settings, while Eraser and SetClearPicture use eraser settings and write into
 * baseTex itself.
 */
using System;
using UnityEngine;
using UnityScript;
using Boo.Lang.Runtime;

[Serializable]
public class LineTool_e106
{
    public float width;

    public LineTool_e106()
    {
        width = 1;
    }
}

[Serializable]
public class EraserTool_e106
{
    public float width;

    public float hardness;

    public EraserTool_e106()
    {
        width = 1;
        hardness = 1;
    }
}

[Serializable]
public class BrushTool_e106
{
    public float width;

    public float hardness;

    public float spacing;

    public BrushTool_e106()
    {
        width = 1;
        spacing = 10;
    }
}

[Serializable]
public class Stroke_e106
{
    public bool enabled;

    public float width;

    public Stroke_e106()
    {
        width = 1;
    }
}

[Serializable]
public class e106_w2_game1_painter : MonoBehaviour
{
    public Texture2D baseTex;

    public Texture2D clearTex;

    public GameObject obj_PaintPlane;

    public GameObject obj_LinkPaintPlane;

    public GameObject[] obj_LinkPaintPlanes;

    public GameObject obj_ClearPlane;

    public GameObject[] obj_ClearPlanes;

    public AudioSource sound_Touch;

    public Transform effect_Touch;

    private Texture2D clone_PaintTexture;

    private Texture2D clone_ClearTexture;

    private Vector2 dragStart;

    private Vector2 dragEnd;

    /// <summary>
    /// Copied into Drawing.NumSamples before each paint call.
    /// </summary>
    public Samples AntiAlias;

    public ToolPaint_e106 tool;

    /// <summary>
    /// indexColor picks the color in use; SelectIndexColor advances it on each press.
    /// </summary>
    public Color[] drawColors;

    public Color resetColor;

    public LineTool_e106 lineTool;

    public BrushTool_e106 brush;

    public EraserTool_e106 eraser;

    public bool RefleshMode;

    public bool TutorialMode;

    public Transform DrawFinger;

    private Vector2 preDrag;

    private Vector2 mouse;

    public RaycastHit hit;

    public Renderer tempRenderer;

    public MeshCollider tempMeshCollider;

    public Texture2D tex;

    /// <summary>
    /// Entry 0 is overwritten every frame with the texture under the pointer; Brush then paints
    /// every non-null entry.
    /// </summary>
    public Texture2D[] textures;

    private Vector2 pixelUV;

    private Texture2D tempTex;

    private int indexColor;

    public bool bStart;

    public e106_w2_game1_painter()
    {
        AntiAlias = Samples.Samples4;
        tool = ToolPaint_e106.Brush;
        resetColor = Color.white;
        RefleshMode = true;
    }

    public virtual void Start()
    {
        ResetData();
    }

    public virtual void ResetData()
    {
        clone_PaintTexture = Instantiate(baseTex, new Vector3(0, 0, 0), Quaternion.identity);
        if (obj_PaintPlane != null)
            obj_PaintPlane.renderer.material.mainTexture = clone_PaintTexture;
        if (obj_LinkPaintPlane != null)
            obj_LinkPaintPlane.renderer.material.mainTexture = clone_PaintTexture;
        int i = 0;
        // A length check only, so obj_LinkPaintPlanes has to be an array, even an empty one.
        if (obj_LinkPaintPlanes.Length != 0)
        {
            i = 0;
            for (; i < obj_LinkPaintPlanes.Length; i++)
            {
                obj_LinkPaintPlanes[i].renderer.material.mainTexture = clone_PaintTexture;
            }
        }
        // The clear planes are set up only when clearTex is assigned, and obj_ClearPlane is then
        // used without a null check.
        if (clearTex != null)
        {
            clone_ClearTexture = Instantiate(clearTex, new Vector3(0, 0, 0), Quaternion.identity);
            obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
            i = 0;
            for (; i < obj_ClearPlanes.Length; i++)
            {
                obj_ClearPlanes[i].renderer.material.mainTexture = clone_ClearTexture;
            }
        }
    }

    public virtual void Update()
    {
        if (!bStart)
            return;
        int i;
        RaycastHit[] hits;
        RaycastHit subHit;
        Texture2D t_;
        if (TutorialMode)
        {
            // Tutorial mode traces DrawFinger on screen and paints on every frame with no button
            // needed, using this object's camera.
            mouse = camera.WorldToScreenPoint(DrawFinger.position);
            if (!Physics.Raycast(camera.ScreenPointToRay(mouse), out hit))
                return;
            if (Time.timeScale == 0)
                return;
            tempRenderer = hit.collider.renderer;
            tempMeshCollider = ((hit.collider as MeshCollider));
            // textureCoord is only meaningful for MeshCollider hits, so other colliders, or a
            // missing texture, end the frame.
            if (tempRenderer == null || tempRenderer.sharedMaterial == null || tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null)
                return;
            tex = ((Texture2D)tempRenderer.material.mainTexture);
            pixelUV = hit.textureCoord;
            pixelUV.x = pixelUV.x * tex.width;
            pixelUV.y = pixelUV.y * tex.height;
            // Example: UV (0.25, 0.5) on a 512 by 256 texture gives pixel (128, 128).
            dragEnd.x = Mathf.Round(pixelUV.x);
            dragEnd.y = Mathf.Round(pixelUV.y);
            Brush(dragEnd, preDrag, tex);
            preDrag = dragEnd;
        }
        else
        {
            i = 0;
            mouse = Input.mousePosition;
            hits = null;
            hits = Physics.RaycastAll(camera.ScreenPointToRay(mouse), 100f);
            if (hits.Length == 0)
            {
                // With nothing under the pointer the drag points are reset, so the next stroke
                // does not join the last one.
                dragStart = Vector2.zero;
                dragEnd = Vector2.zero;
                preDrag = dragEnd;
            }
            else
            {
                if (Time.timeScale == 0)
                    return;
                subHit = default(RaycastHit);
                i = 0;
                // Hits tagged CollisionBox are skipped. The first hit without a renderer, texture
                // or MeshCollider, or with a non-32-bit format, stops the loop. Otherwise each
                // later hit overwrites textures[0] and pixelUV.
                for (; i < hits.Length; i++)
                {
                    subHit = hits[i];
                    if (subHit.transform.gameObject.tag == "CollisionBox")
                    {
                        continue;
                    }
                    tempRenderer = subHit.collider.renderer;
                    tempMeshCollider = ((subHit.collider as MeshCollider));
                    if (tempRenderer == null || tempRenderer.sharedMaterial == null || tempRenderer.sharedMaterial.mainTexture == null || tempMeshCollider == null)
                    {
                        break;
                    }
                    textures[0] = ((Texture2D)tempRenderer.material.mainTexture);
                    if (textures[0].format != TextureFormat.ARGB32 && textures[0].format != TextureFormat.RGBA32)
                    {
                        break;
                    }
                    textures[0] = ((Texture2D)tempRenderer.material.mainTexture);
                    pixelUV = subHit.textureCoord;
                    pixelUV.x = pixelUV.x * textures[0].width;
                    pixelUV.y = pixelUV.y * textures[0].height;
                }
                if (Input.GetKeyDown("t"))
                    SetClearPicture();
                // Press frame: records the stroke start and advances the color, so each new stroke
                // uses the next color. With three colors and indexColor 0, the first stroke uses
                // index 1.
                if (Input.GetKeyDown("mouse 0"))
                {
                    dragStart.x = Mathf.Round(pixelUV.x);
                    dragStart.y = Mathf.Round(pixelUV.y);
                    SelectIndexColor();
                    if (sound_Touch != null)
                        sound_Touch.Stop();
                }
                else
                    if (Input.GetKey("mouse 0"))
                    {
                        dragEnd.x = Mathf.Round(pixelUV.x);
                        dragEnd.y = Mathf.Round(pixelUV.y);
                        int j = 0;
                        Texture2D[] tempArray_ = textures;
                        // Every texture gets the same pixel coordinates, which were worked out
                        // from textures[0]'s size.
                        for (int n = tempArray_.Length; j < n;++j)
                        {
                            t_ = tempArray_[j];
                            if ((t_ != null))
                            {
                                Brush(dragEnd, preDrag, t_);
                            }
                        }
                        // The sound starts only when it is not already playing and the pointer has
                        // moved since the press; the effect spawns at the first hit's world point.
                        if (sound_Touch != null && (!sound_Touch.isPlaying && dragStart != dragEnd))
                        {
                            sound_Touch.Play();
                            if (effect_Touch != null)
                                Instantiate(effect_Touch, hits[0].point, effect_Touch.rotation);
                        }
                    }
                // Release ends the stroke; with RefleshMode, a fresh copy of clearTex replaces the
                // painted one.
                if ((Input.GetKeyUp("mouse 0") && dragStart != Vector2.zero))
                {
                    dragStart = Vector2.zero;
                    dragEnd = Vector2.zero;
                    if (RefleshMode)
                        SetClearTexture();
                    if (sound_Touch != null)
                        sound_Touch.Stop();
                }
                // After a release dragEnd is zero, so on the first held frame Brush receives a
                // zero p2 and paints a dot instead of a line from the old stroke.
                preDrag = dragEnd;
            }
        }
    }

    public virtual void SelectIndexColor()
    {
        // Wraps around: with three colors, index 2 goes back to 0.
        if (indexColor >= drawColors.Length - 1)
            indexColor = 0;
        else
            indexColor++;
    }

    public virtual void DragReset()
    {
        // Clearing all three points makes the next segment start as a single dot.
        dragStart = Vector2.zero;
        dragEnd = Vector2.zero;
        preDrag = Vector2.zero;
    }

    public virtual void DragStart()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
                mouse = Input.touches[0].position;
        }
        else
            mouse = Input.mousePosition;
    }

    public virtual void Brush(Vector2 p1, Vector2 p2, Texture2D tex)
    {
        // Textures that are not in a 32-bit ARGB or RGBA format are left unpainted.
        if (tex.format != TextureFormat.ARGB32 && tex.format != TextureFormat.RGBA32)
            return;
        Drawing.NumSamples = AntiAlias;
        // A zero previous point means none, so the line shrinks to a dot at p1; a real point at
        // pixel (0, 0) is treated the same way.
        if (p2 == ((Vector2)Vector3.zero))
            p2 = p1;
        Drawing.PaintLine(p1, p2, brush.width, drawColors[indexColor], brush.hardness, tex);
        tex.Apply();
    }

    public virtual void BrushStart(Vector2 p1, Texture2D tex)
    {
        if (tex.format != TextureFormat.ARGB32 && tex.format != TextureFormat.RGBA32)
            return;
        Drawing.NumSamples = AntiAlias;
        Drawing.Paint(p1, brush.width, drawColors[indexColor], brush.hardness, tex);
        tex.Apply();
    }

    public virtual void Eraser(Vector2 p1, Vector2 p2)
    {
        Drawing.NumSamples = AntiAlias;
        if (p2 == ((Vector2)Vector3.zero))
            p2 = p1;
        // Paints white straight into baseTex, not into the copy made in ResetData.
        Drawing.PaintLine(p1, p2, eraser.width, Color.white, eraser.hardness, baseTex);
        baseTex.Apply();
    }

    public virtual void SetClearTexture()
    {
        Debug.Log("SetClearTexture");
        if (clearTex != null)
        {
            // The previous copy is destroyed first, so repeated releases do not pile up texture
            // copies.
            if (clone_ClearTexture != null)
                Destroy(clone_ClearTexture);
            clone_ClearTexture = Instantiate(clearTex, new Vector3(0, 0, 0), Quaternion.identity);
            if (obj_ClearPlane != null)
                obj_ClearPlane.renderer.material.mainTexture = clone_ClearTexture;
            for (int i = 0; i < obj_ClearPlanes.Length; i++)
            {
                obj_ClearPlanes[i].renderer.material.mainTexture = clone_ClearTexture;
            }
        }
    }

    public virtual void SetClearPicture()
    {
        // Uses the highest sample count for a full repaint of baseTex, and of tex, which was last
        // set by tutorial mode.
        Drawing.NumSamples = Samples.Samples32;
        Drawing.PaintAllTexture(resetColor, eraser.hardness, baseTex);
        baseTex.Apply();
        if (tex != null)
        {
            Drawing.PaintAllTexture(resetColor, eraser.hardness, tex);
            tex.Apply();
        }
    }

    /// <summary>
    /// Update returns at once until this sets bStart; PaintStop turns it off again.
    /// </summary>
    private void PaintStart()
    {
        Debug.Log("Paint start!!");
        bStart = true;
    }

    private void PaintStop()
    {
        Debug.Log("Paint stop!!");
        bStart = false;
    }

    private void SetBrushColor(Color _color)
    {
        // Replaces the color at the current index and leaves the rest of drawColors unchanged.
        drawColors[indexColor] = _color;
    }

    private void SetBaseTexture(Texture2D _base)
    {
        baseTex = _base;
    }

    private void SetPaintPlane(GameObject _paintPlane)
    {
        obj_PaintPlane = _paintPlane;
    }

    public virtual void Main()
    {
    }
}
