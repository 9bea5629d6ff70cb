/*
 * Delegate signatures for turning asset GUIDs into paths and back, for loading an asset by path
 * and type, and for reading an asset's path.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

// typedefs
public delegate string PathFromGUIDDelegate(string guid);
public delegate string GUIDFromPathDelegate(string path);
public delegate UnityEngine.Object LoadAssetDelegate(string path, System.Type type);
public delegate string GetAssetPathDelegate(UnityEngine.Object asset);
public delegate UnityEngine.Object AssetLoaderDelegate(string path, System.Type type);
