using UnityEngine;

/// <summary>
/// Interface for objects that run a timeline of some sort
/// </summary>
public interface ISpriteAnimatable
{
    /// <summary>
    /// Message sent (by StepSpriteAnimations global method) to animatable to tell animatable that time has passed
    /// </summary>
    bool StepAnim(float time);

    /// <summary>
    /// Access to previous animatable in animation chain
    /// </summary>
    ISpriteAnimatable prev { get; set; }

    /// <summary>
    /// Access to next animatable in animation chain
    /// </summary>
    ISpriteAnimatable next { get; set; }
}
