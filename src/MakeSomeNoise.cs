/*
 * Animates a mesh's heights every frame. Each vertex's y is set to Perlin noise sampled at its x
 * and z, scaled by scale, shifted by time-growing offsets and multiplied by power, so heights run
 * roughly from 0 to power. Both offsets advance equally, so the pattern drifts diagonally.
 */
using UnityEngine;

public class MakeSomeNoise : MonoBehaviour
{
    public float power = 3f;
    public float scale = 1f;
    public float timeScale = 1f;

    float xOffset;
    float yOffset;

    MeshFilter mf;

    void Start()
    {
        mf = GetComponent<MeshFilter>();
        MakeNoise();
    }

    void Update()
    {
        MakeNoise();

        xOffset += Time.deltaTime * timeScale;
        yOffset += Time.deltaTime * timeScale;
    }

    void MakeNoise()
    {
        // The first read of mf.mesh gives this object its own mesh copy, so these edits leave the
        // shared mesh asset untouched.
        Vector3[] vertices = mf.mesh.vertices;

        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i].y = CalculateHeight(vertices[i].x, vertices[i].z) * power;
        }

        mf.mesh.vertices = vertices;
    }

    float CalculateHeight(float x, float y)
    {
        float xCoord = x * scale + xOffset;
        float yCoord = y * scale + yOffset;

        return Mathf.PerlinNoise(xCoord, yCoord);
    }
}
