// "mapEditor" (not in the build): an editScript with a blank "block" prefab, blank block sprites, a
// size and an index string for BuildMap; two "coin" markers that Replace swaps for gold.
using UnityEngine;

public static class MapEditorLevel {
	public static void Build () {
		Make.MainCamera ("MainCamera", null, 5);
		Transform prefabs = Make.Holder ("Prefabs");
		GameObject block = Make.Pic ("block", prefabs, Make.BlankSprite (100, 100)).gameObject;
		GameObject gold = Make.Pic ("gold", prefabs, Make.BlankSprite (50, 50)).gameObject;

		editScript edit = Make.Add<editScript> ("Map", null, -5, 2);
		edit.cube = new GameObject[] { block };
		edit.blockSprite = new Sprite[] { Make.BlankSprite (100, 100), Make.BlankSprite (100, 100), Make.BlankSprite (100, 100) };
		edit.SizeX = 11;
		edit.SizeY = 6;
		edit.index = "0,1,2,13";
		edit.replaceName = new string[] { "coin" };
		edit.replaceObj = new GameObject[] { gold };
		Make.Obj ("coin", edit.transform, 5, -2);
		Make.Obj ("coin", edit.transform, 6, -2);
	}
}
