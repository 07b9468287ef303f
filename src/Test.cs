/*
 * On enable, gives this object a SkinnedMeshRenderer showing a copy of s's shared mesh: vertices,
 * UVs, triangles, bone weights and bind poses are copied into a new Mesh, normals are
 * recalculated, a Diffuse material is created, and s's bones are reused so the copy follows the
 * same skeleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour
{
    public SkinnedMeshRenderer s;

    void OnEnable()
    {
        gameObject.AddComponent<SkinnedMeshRenderer>();
        SkinnedMeshRenderer target = GetComponent<SkinnedMeshRenderer>();
        Mesh source = s.sharedMesh;
        Mesh mesh = new Mesh();

        mesh.vertices = new List<Vector3>(source.vertices).ToArray();
        mesh.uv = new List<Vector2>(source.uv).ToArray();
        mesh.triangles = new List<int>(source.triangles).ToArray();
        mesh.RecalculateNormals();

        target.material = new Material(Shader.Find("Diffuse"));

        mesh.boneWeights = new List<BoneWeight>(source.boneWeights).ToArray();
        mesh.bindposes = new List<Matrix4x4>(source.bindposes).ToArray();

        target.bones = s.bones;
        target.sharedMesh = mesh;
    }
}
