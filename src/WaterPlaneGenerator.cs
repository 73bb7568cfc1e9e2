/*
 * Builds a flat square mesh in Start and gives it to this object's MeshFilter. The mesh is size
 * units wide, centred on the local origin and split into gridSize × gridSize cells. Vertices are
 * laid out column by column, with upward normals and UVs running from 0 to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaterPlaneGenerator : MonoBehaviour
{
    public float size = 1f;
    public int gridSize = 16;

    MeshFilter filter;

    void Start()
    {
        filter = GetComponent<MeshFilter>();
        filter.mesh = GenerateMesh();
    }
    Mesh GenerateMesh()
    {
        Mesh mesh = new Mesh();

        List<Vector3> vertices = new List<Vector3>();
        List<Vector3> normals = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();

        // Each side has gridSize + 1 vertices, so gridSize 16 gives 17 × 17 = 289 vertices, and
        // vertex (x, y) sits at index x * 17 + y.
        for (int x = 0; x < gridSize + 1; x++)
        {
            for (int y = 0; y < gridSize + 1; y++)
            {
                vertices.Add(new Vector3(-size * 0.5f + size * ((float)x / gridSize), 0.0f, -size * 0.5f + size * ((float)y / gridSize)));
                normals.Add(Vector3.up);
                uvs.Add(new Vector2((float)x / gridSize, (float)y / gridSize));
            }
        }

        List<int> triangles = new List<int>();
        int vert = 0;
        int ligneToRemove = gridSize + 1;

        // vert walks every vertex except the last column. A vertex that ends a column, where (vert
        // + 1) is a multiple of the row length, starts no cell and is skipped.
        while (vert < ligneToRemove * ligneToRemove - ligneToRemove)
        {
            if ((vert + 1) % (ligneToRemove) == 0)
            {
                vert++;
            }
            else
            {
                // Two triangles per cell. With gridSize 1 the row length is 2, so vert 0 gives
                // triangles 3, 2, 0 and 0, 1, 3.
                triangles.AddRange(new List<int>() { vert + 1 + ligneToRemove, vert + ligneToRemove, vert, vert, vert + 1, vert + ligneToRemove + 1 });
                vert++;
            }
        }

        mesh.SetVertices(vertices);
        mesh.SetNormals(normals);
        mesh.SetUVs(0, uvs);
        mesh.SetTriangles(triangles, 0);

        return mesh;
    }
}
