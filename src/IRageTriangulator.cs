using UnityEngine;

/// <summary>
/// Turns a polygon outline into triangles given as index triples into verts.
/// </summary>
public interface IRageTriangulator {
    /// <summary>
    /// Triangulates the specified verts.
    /// </summary>
    /// <returns>the collection of triangle vertex indices</returns>
    /// <param name='verts'>the collection of vertices</param>
    int[] Triangulate(Vector2[] verts);
}
