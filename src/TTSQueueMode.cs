using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// iOS's speech queue insertion strategy.  One of two choices: Flush, and Add 
/// </summary>
public enum TTSQueueMode
{
    /// <summary>
    /// Explicit values keep Flush at 0 and Add at 1 even if members are reordered.
    /// </summary>
    Flush = 0,
    Add = 1,
}
