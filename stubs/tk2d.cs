// A small replacement for 2D Toolkit: the text mesh keeps its text; the tile map namespace is only named
// (a using in MainObject).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
}

namespace tk2dRuntime.TileMap {
	class Namespace { }
}
