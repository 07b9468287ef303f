/*
 * Draws an outline around this object's TextMesh by placing eight copies from a prefab around it,
 * one per compass direction. Start creates the copies as children on the same layer and sorting
 * layer. Every LateUpdate copies the text settings onto each copy and moves it a pixelSize step
 * away, either as a local offset or through the main camera's screen space. UpdateAlpha gives
 * child renderers the source material's alpha.
 */
using UnityEngine;

public class TextMeshOutLine : MonoBehaviour
{
    public bool            isScreenSpaceObject;
    
    /// <summary>
    /// When set, steps double on screens wider or taller than doubleResolution pixels. For example,
    /// pixelSize 1 on a 2048-wide screen gives 2-pixel steps.
    /// </summary>
    public bool            resolutionDependant;

    public float           pixelSize = 1;

    public int             doubleResolution = 1024;

    public TextMesh        outLineTextPrefab;

    TextMesh[]             _outLineText;

    TextMesh               _textMesh;

    MeshRenderer           _meshRenderer;

    public Color outlineColor = Color.black;

    void Start()
    {
        _Start_New();
    }

    void _Start_New()
    {
        _textMesh = GetComponent<TextMesh>();
        _meshRenderer = GetComponent<MeshRenderer>();

        int outLineSize = 8;
        _outLineText = new TextMesh[outLineSize];

        for( int i = 0; i < 8; ++i )
        {
            _outLineText[i] = Instantiate(outLineTextPrefab);
            _outLineText[i].transform.parent = transform;
            _outLineText[i].transform.localScale = Vector3.one;
            _outLineText[i].transform.localEulerAngles = Vector3.zero;
            // Copies take the source's layer so the same camera culling applies to them.
            _outLineText[i].gameObject.layer = gameObject.layer;

            MeshRenderer renderer = _outLineText[i].GetComponent<MeshRenderer>();
            if( renderer != null )
            {
                renderer.sortingLayerID = _meshRenderer.sortingLayerID;
                renderer.sortingLayerName = _meshRenderer.sortingLayerName;
            }
        }
    }

    void LateUpdate()
    {
        // With no main camera, the copies keep their last positions.
        if (Camera.main == null)
        {
            return;
        }
        if (transform == null)
            return;
        // The source's screen position, shared by every copy in world-space mode.
        Vector3 point = Camera.main.WorldToScreenPoint(transform.position);

		TextMesh outlineTextMesh = null;
		for (int i = 0 ; i < _outLineText.Length ; i++)
        {
            outlineTextMesh = _outLineText[i];
			// Text and formatting are copied every frame, so the outline follows changes made to
			// the source during Update.
			outlineTextMesh.text = _textMesh.text;
			outlineTextMesh.alignment = _textMesh.alignment;
			outlineTextMesh.anchor = _textMesh.anchor;
			outlineTextMesh.characterSize = _textMesh.characterSize;
			outlineTextMesh.font = _textMesh.font;
			outlineTextMesh.fontSize = _textMesh.fontSize;
			outlineTextMesh.fontStyle = _textMesh.fontStyle;
			outlineTextMesh.richText = _textMesh.richText;
			outlineTextMesh.tabSize = _textMesh.tabSize;
			outlineTextMesh.lineSpacing = _textMesh.lineSpacing;
			outlineTextMesh.offsetZ = _textMesh.offsetZ;

			bool retina = resolutionDependant && (Screen.width > doubleResolution || Screen.height > doubleResolution);
            Vector3 offset = GetOffset (i) * (retina ? 2 * pixelSize : pixelSize);
            // Screen-space copies use the offset as a local position, including z = 1. Other
            // copies add it in pixels to the source's screen point and convert back at the same
            // depth.
            if (isScreenSpaceObject)
            {
                outlineTextMesh.transform.localPosition = offset;
            }
            else
            {
                Vector3 pos = point + offset;
                Vector3 world = Camera.main.ScreenToWorldPoint(pos);
                outlineTextMesh.transform.position = world;
            }

        }
    }
    
    /// <summary>
    /// Maps i mod 8 to the eight directions clockwise from up: (0,1), (1,1), (1,0) and so on,
    /// ending at (-1,1).
    /// </summary>
    Vector3 GetOffset(int i)
    {
        switch (i % 8)
        {
            case 0: return new Vector3(1 * 0, 1, isScreenSpaceObject ? 1 : 0);
            case 1: return new Vector3(1, 1, isScreenSpaceObject ? 1 : 0);
            case 2: return new Vector3(1, 0, isScreenSpaceObject ? 1 : 0);
            case 3: return new Vector3(1, -1, isScreenSpaceObject ? 1 : 0);
            case 4: return new Vector3(0, -1, isScreenSpaceObject ? 1 : 0);
            case 5: return new Vector3(-1, -1, isScreenSpaceObject ? 1 : 0);
            case 6: return new Vector3(-1, 0, isScreenSpaceObject ? 1 : 0);
            case 7: return new Vector3(-1, 1, isScreenSpaceObject ? 1 : 0);
            default: return Vector3.zero;
        }
    }

    /// <summary>
    /// Walks every child that has a MeshRenderer, not only the outline copies. Each keeps its own
    /// RGB but takes the source material's alpha.
    /// </summary>
    public void UpdateAlpha()
    {
        for (int i = 0; i < transform.childCount; ++ i)
        {
            MeshRenderer childMeshRenderer	= transform.GetChild(i).GetComponent<MeshRenderer>();
            if( childMeshRenderer != null )
            {
                Color newTextColor               = childMeshRenderer.material.color;
                newTextColor.a                   = _meshRenderer.material.color.a;
                childMeshRenderer.material.color = newTextColor;
            }
        }
        
    }
}
