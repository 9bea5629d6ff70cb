using UnityEngine;

/// <summary>
/// Interface for objects that expose UVs and byte array data for vertex buffer, tri index buffer, color buffer
/// </summary>
public interface ISpriteMesh
{
    /// <summary>
    /// The mesh or gui object owner
    /// </summary>
    SpriteRoot sprite {get;set;}

    /// <summary>
    /// Sprite mesh texture
    /// </summary>
    Texture texture { get;}

    /// <summary>
    /// Sprite mesh material
    /// </summary>
    Material material { get; }

    /// <summary>
    /// performs first time setup for mesh
    /// </summary>
    void Init();

    void UpdateVerts();

    void UpdateUVs();

    void UpdateColors(Color color);

    void Hide(bool tf);

    bool IsHidden();

    /// <summary>
    /// Init does first-time setup. vertices, uvs and uvs2 are get-only, while UseUV2 is the one
    /// settable member here.
    /// </summary>
    Vector3[] vertices {get;}

    Vector2[] uvs { get;}

    Vector2[] uvs2 { get; }

    bool UseUV2 { get;set; }
}
