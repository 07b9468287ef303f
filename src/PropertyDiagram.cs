/*
 * Draws a filled polygon as a triangle fan: a center vertex plus one outer vertex per property,
 * placed along direction vectors scaled by values. GenerateDiagram(int, ...) must run first to
 * build the directions and triangles. After that, SetDiagramParam only moves the outer vertices,
 * so its array length must match the property count.
 */
using UnityEngine;

public class PropertyDiagram : MonoBehaviour
{
    public int sideCount = 5;
    public int sortOrder = 0;

    [HideInInspector]
    public Mesh customMesh;

    private int lastSideCount;
    private MeshFilter meshFilter;
    private MeshRenderer meshRenderer;
    private Vector3[] directionVectors;

    /// <summary>
    /// Finds or adds the MeshFilter and MeshRenderer, applies sortOrder, and then creates the mesh
    /// or clears the existing one so its old data is dropped.
    /// </summary>
    private void Init()
    {
        if(meshFilter == null)
        {
            meshFilter = GetComponent<MeshFilter>();
        }

        if (meshFilter == null)
            meshFilter = gameObject.AddComponent<MeshFilter>();

        if (meshRenderer == null)
        {
            meshRenderer = GetComponent<MeshRenderer>();
        }

        if (meshRenderer == null)
            meshRenderer = gameObject.AddComponent<MeshRenderer>();

        meshRenderer.sortingOrder = sortOrder;

        if (customMesh == null)
        {
            customMesh = new Mesh();
        }
        else
        {
            customMesh.Clear();
        }
    }

    public void GenerateDiagram(int propertyCount, float[] ratios = null, float[] angles = null)
    {
        // Every value starts at 1, so the first drawing puts each vertex at the tip of its
        // direction vector.
        float[] ps = new float[propertyCount];
        for (int i = 0; i < propertyCount; ++i)
        {
            ps[i] = 1f;
        }
        
        GenerateDirectionVector(propertyCount, ratios, angles);
        CreateMesh(propertyCount);
        GenerateDiagram(ps);
    }

    public void SetDiagramParam(float[] ps)
    {
        GenerateDiagram(ps);
    }

    private void GenerateDirectionVector(int propertyCount, float[] ratios = null, float[] angles = null)
    {
        int count = propertyCount;

        // The default spacing is even. With 5 properties the gap is 72 degrees, and direction i is
        // rotated by -72·i degrees about the forward axis, starting from up.
        float gap = (360.0f / count);

        Vector3[] rotateVector = new Vector3[propertyCount];
        for(int i=0; i<count; ++i)
        {
            // ratios sets each direction's length, and entries past the end of the array default
            // to length 1.
            if (ratios != null && i < ratios.Length)
            {
                rotateVector[i] = new Vector3(0f, ratios[i], 0f);
            }
            else
            {
                rotateVector[i] = Vector3.up;
            }
        }

        directionVectors = new Vector3[count];

        for (int i = 0; i < count; i++)
        {
            if (angles == null)
            {
                directionVectors[i] = Quaternion.AngleAxis(-gap * i, Vector3.forward) * rotateVector[i];
            }
            else
            {
                // When given, angles replaces the even spacing and needs an entry for every
                // property.
                directionVectors[i] = Quaternion.AngleAxis(angles[i], Vector3.forward) * rotateVector[i];
            }
        }
    }

    private void CreateMesh(int polyCount)
    {
        Init();

        Vector3[] vertices = new Vector3[polyCount + 1];
        vertices[0] = Vector3.zero;
        for (int i = 1; i < polyCount + 1; ++i)
        {
            vertices[i] = Vector3.zero;
        }

        customMesh.vertices = vertices;

        // Triangle i joins the center, vertex i+1 and vertex i+2, and the last triangle wraps to
        // vertex 1. With 3 properties this gives (0,1,2), (0,2,3) and (0,3,1).
        int[] triangles = new int[polyCount * 3];
        for (int i = 0; i < polyCount; i++)
        {
            triangles[(i * 3)] = 0;
            triangles[(i * 3) + 1] = (i + 1);
            if (i != polyCount - 1)
                triangles[(i * 3) + 2] = (i + 2);
            else
                triangles[(i * 3) + 2] = 1;
        }
        customMesh.triangles = triangles;

        meshFilter.mesh = customMesh;
    }

    private void GenerateDiagram(float[] ps)
    {
        Vector3[] vertices = new Vector3[ps.Length + 1];
        vertices[0] = new Vector3(0f, 0f, 0f);

        for (int i = 1; i < ps.Length + 1; ++i)
        {
            // Vertex i is direction i-1 scaled by value i-1, so a value of 0.5 places it halfway
            // along.
            vertices[i] = directionVectors[i - 1] * ps[i - 1];
        }

        customMesh.vertices = vertices;
        customMesh.RecalculateNormals();

    }
}
