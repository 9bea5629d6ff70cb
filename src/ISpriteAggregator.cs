using UnityEngine;

/// <summary>
/// Interface definition to be implemented by the resource loader for aggregated artifacts
/// </summary>
public interface ISpriteAggregator
{
    /// <summary>
    /// Message sent via delegate to ask sprite to aggregate source materials and incorporate into nominated output material
    /// </summary>
    void Aggregate(PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid);

    /// <summary>
    /// Provide an array of source textures detected during sprite collection aggregation
    /// </summary>
    Texture2D[] SourceTextures { get; }

    /// <summary>
    /// Permits source texture override for simple effects
    /// </summary>
    CSpriteFrame[] SpriteFrames { get; }

    /// <summary>
    /// Get the packed material that the aggregation process generated
    /// </summary>
    Material GetPackedMaterial(out string errString);

    /// <summary>
    /// Get the default frame (needed for prefab usage)
    /// </summary>
    CSpriteFrame DefaultFrame { get; }

    /// <summary>
    /// Sets the UV rect  (a hack but used by prefab usage)
    /// </summary>
    void SetUVs(Rect uvs);

    /// <summary>
    /// Get the game object associated with this aggregation bundle
    /// </summary>
    GameObject gameObject { get; }

    /// <summary>
    /// Do frames in this bundle support Unity 3.1 trimming of sprite frames?
    /// </summary>
    bool DoNotTrimImages { get; }
}
