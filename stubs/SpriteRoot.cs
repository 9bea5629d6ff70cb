// Stand-in for the sprite plug-in, a renderer: PackedSprite keeps the animation it is asked to
// play and prints it when it changes; SpriteRoot, CSpriteFrame and TextureAnim are only the types
// that the plug-in's interfaces name.
using System;
using UnityEngine;

public class SpriteRoot : MonoBehaviour {
	public enum ANCHOR_METHOD {
	}
}

public class PackedSprite : SpriteRoot {
	public string playing;
	
	public void PlayAnim (string name) {
		if(playing != name) Console.WriteLine(gameObject.name + " shows " + name);
		playing = name;
	}
}

public class CSpriteFrame {
}

public class TextureAnim {
}
