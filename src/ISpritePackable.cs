using UnityEngine;

/// <summary>
/// Interface used by SpritePackerItem to load arbitrary data at runtime
/// </summary>
public interface ISpritePackable
{
    /// <summary>
    /// Provide the prefab/object associated with this interface 
    /// </summary>
    GameObject gameObject { get; }
    /// <summary>
    /// Get/Set the animated states for this object
    /// </summary>
    TextureAnim[] States { get; set; }
    /// <summary>
    /// Get the anchor method for this object
    /// </summary>
    SpriteRoot.ANCHOR_METHOD Anchor { get; }
    /// <summary>
    /// Get/Set the color of this object
    /// </summary>
    Color Color { get; set; }
    /// <summary>
    /// Does this object now about arbitrary animated states?
    /// </summary>
    bool SupportsArbitraryAnimations { get; }
    
}
