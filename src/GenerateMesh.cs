/*
 * Replaces the object's mesh with a 10 by 10 grid of vertices one unit apart, each pushed back a
 * random depth of up to 2. The grid is triangulated into 81 quads.
 */
using UnityEngine;

public class GenerateMesh : MonoBehaviour
{

    MeshFilter meshF;
    // Use this for initialization
    void Start()
    {
        meshF = GetComponent<MeshFilter>();
        Mesh mesh = meshF.mesh;

        Vector3[] vertices = new Vector3[100];
        Vector2[] uv = new Vector2[100];
        for (int y = 0; y < 10; y++)
        {
            for (int x = 0; x < 10; x++)
            {
                vertices[y * 10 + x] = new Vector3(x, y, -Random.value * 2);
                uv[y * 10 + x] = new Vector3(x, y);
            }
        }

        // Vertices are assigned before triangles because the triangle indices must refer to
        // vertices that already exist.
        mesh.vertices = vertices;
        mesh.uv = uv;

        int[] triangles = new int[9 * 9 * 6];
        for (int y = 0; y < 9; y++)
        {
            for (int x = 0; x < 9; x++)
            {
                // Each quad gets two triangles; for the cell at x = 0, y = 0 they are (10, 1, 0)
                // and (1, 10, 11).
                triangles[(y * 9 + x) * 6] = (y + 1) * 10 + x;
                triangles[(y * 9 + x) * 6 + 1] = y * 10 + x + 1;
                triangles[(y * 9 + x) * 6 + 2] = y * 10 + x;
                triangles[(y * 9 + x) * 6 + 3] = y * 10 + 1 + x;
                triangles[(y * 9 + x) * 6 + 4] = (y + 1) * 10 + x;
                triangles[(y * 9 + x) * 6 + 5] = (y + 1) * 10 + x + 1;
            }
        }

        mesh.triangles = triangles;
        mesh.RecalculateNormals();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
