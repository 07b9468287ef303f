/*
 * Draws a straight box-shaped line from this object toward lineEndTarget. Start stores the
 * target's offset, then _CreateMesh turns the object to face along it and extrudes a lineWidth by
 * lineHeight rectangle along local z for the offset's length. The mesh is built once. Update only
 * tracks the position.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class FamilyBattleSpotLine : MonoBehaviour {

    /// <summary>
    /// Six indices per quad form two triangles that share the edge between a group's second and
    /// third vertex; four groups cover all 16 vertices.
    /// </summary>
    public static readonly int[] Indices = {
              0,  1,  2,  2,  1,  3
            , 4,  5,  6,  6,  5,  7
            , 8,  9, 10, 10,  9, 11
            ,12, 13, 14, 14, 13, 15 };

    /// <summary>
    /// Unit cross-section: x runs from -0.5 to 0.5 and y from 0 to 1, scaled by lineWidth and
    /// lineHeight.
    /// </summary>
    public static readonly Vector3[] DefaultRect = {
                 new Vector3(-0.5f, 1f, 0f)
                 , new Vector3(0.5f, 1f, 0f)
                 , new Vector3(-0.5f, 0f, 0f)
                 , new Vector3(0.5f, 0f, 0f) };

    /// <summary>
    /// One UV per entry of the 16-vertex array built in _CreateMesh, so the two must keep the same
    /// length and order.
    /// </summary>
    public static readonly Vector2[] TexCoords = {
                                          new Vector2(0f, 0f)
                                        , new Vector2(1f, 1f)
                                        , new Vector2(0f, 1f)
                                        , new Vector2(1f, 0f)
                                        , new Vector2(1f, 1f)
                                        , new Vector2(0f, 0f)
                                        , new Vector2(1f, 0f)
                                        , new Vector2(0f, 1f)
                                        , new Vector2(0f, 0f)
                                        , new Vector2(1f, 1f)
                                        , new Vector2(0f, 1f)
                                        , new Vector2(1f, 0f)
                                        , new Vector2(1f, 1f)
                                        , new Vector2(0f, 0f)
                                        , new Vector2(1f, 0f)
                                        , new Vector2(0f, 1f) };

    /// <summary>
    /// Read only in Start; when null, m_lineTo keeps its serialized value as the offset.
    /// </summary>
    public GameObject lineEndTarget = null;

    Vector3 m_lineFrom = Vector3.zero;
    [SerializeField]
    Vector3 m_lineTo = Vector3.zero;

    MeshFilter m_meshFilter = null;

    public float lineWidth = 1.0f;
    public float lineHeight = 1.0f;

	// Use this for initialization
	void Start () {
        m_lineFrom = transform.position;

        if (null != lineEndTarget)
        {
            m_lineTo = lineEndTarget.transform.position - transform.position;
            
        }

        _CreateMesh();
	}

	// Update is called once per frame
	void Update () {
        // Only m_lineFrom follows the transform; the mesh is not rebuilt, so a moved end keeps the
        // old shape.
        if (transform.hasChanged)
        {
            m_lineFrom = transform.position;
            transform.hasChanged = false;
        }
	}

    private void _CreateMesh()
    {
        m_lineFrom = transform.position;
        Vector3 dir = m_lineTo.normalized;
        float length = m_lineTo.magnitude;

        // Local z now points along the offset, so vertices placed at z = length end at the target.
        transform.forward = m_lineTo;

        // Nodes 0–3 are the near rectangle at z = 0 and 4–7 the same rectangle at z = length;
        // lineWidth 2 and lineHeight 1 give x from -1 to 1 and y from 0 to 1.
        Vector3[] nodes = {
                 new Vector3(DefaultRect[0].x*lineWidth, DefaultRect[0].y*lineHeight, DefaultRect[0].z) //0
                , new Vector3(DefaultRect[1].x*lineWidth, DefaultRect[1].y*lineHeight, DefaultRect[1].z)   //1
                , new Vector3(DefaultRect[2].x*lineWidth, DefaultRect[2].y*lineHeight, DefaultRect[2].z)   //2
                , new Vector3(DefaultRect[3].x*lineWidth, DefaultRect[3].y*lineHeight, DefaultRect[3].z)   //3
                , new Vector3(DefaultRect[0].x*lineWidth, DefaultRect[0].y*lineHeight, length)   //4
                , new Vector3(DefaultRect[1].x*lineWidth, DefaultRect[1].y*lineHeight, length)   //5
                , new Vector3(DefaultRect[2].x*lineWidth, DefaultRect[2].y*lineHeight, length)   //6
                , new Vector3(DefaultRect[3].x*lineWidth, DefaultRect[3].y*lineHeight, length) };    //7

        // Four quads: top (y = height), bottom (y = 0), +x side and -x side, with no end caps.
        Vector3[] vertices = {
                 nodes[0], nodes[4], nodes[1], nodes[5]
                , nodes[6], nodes[2], nodes[7], nodes[3]
                , nodes[1], nodes[5], nodes[3], nodes[7]
                , nodes[4], nodes[0], nodes[6], nodes[2] };

        // A new Mesh is made on every call.
        Mesh m = new Mesh();
        m.vertices = vertices;
        m.uv = TexCoords;
        m.SetIndices(Indices, MeshTopology.Triangles, 0);
        m.RecalculateBounds();

        if (null == m_meshFilter)
        {
            m_meshFilter = GetComponent<MeshFilter>();
        }

        m_meshFilter.mesh = m;
    }

    
}
