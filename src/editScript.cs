/*
 * Editor tools, run from the component's context menu, that lay out tile prefabs under this
 * object. BuildMap turns cell numbers into grid positions, and Replace swaps existing children for
 * fresh prefab copies by name.
 */
using UnityEngine;

public class editScript : MonoBehaviour {
	public GameObject[] cube;
	public GameObject[] blockArray;
	public Sprite[] blockSprite;
	public int SizeX;
	public int SizeY;
	public string index;
	public int[] intIndex;
	public int typeIndex;
	public string[] replaceName;
	public GameObject[] replaceObj;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	[ContextMenu ("BuildMap")]
	public void BuildMap()
	{
		// Each comma-separated entry is a cell number in a grid SizeX wide; int.TryParse leaves 0
		// for an entry it cannot parse, placing a tile at cell 0.
		string[] splitArray = index.Split(',');
		intIndex = new int[splitArray.Length];
		for(int i=0;i<intIndex.Length;i++)
		{
			int.TryParse(splitArray[i],out intIndex[i]);
		}
		for(int i=0;i<intIndex.Length;i++)
		{
			// The column is the remainder and rows go downward: with SizeX 10, cell 23 lands at
			// (3, -2).
			int numberX = intIndex[i] % SizeX;
			int numberY = - intIndex[i] / SizeX;
			GameObject go = Instantiate(cube[typeIndex],new Vector3(numberX,numberY,0),Quaternion.identity) as GameObject;
			if(typeIndex == 0)
			go.GetComponent<SpriteRenderer>().sprite = blockSprite[Random.Range(0,blockSprite.Length)];
			go.transform.parent = transform;
		}
	}
	[ContextMenu ("Replace")]
	public void Replace()
	{
		// The array is taken before any change, so copies made in the loop are not visited. A
		// child destroyed along with an earlier destroyed parent compares equal to null and is
		// skipped.
		Transform[] obj = GetComponentsInChildren<Transform>();
		foreach (Transform child in obj)
		{
			if(child == null)
				continue;
			if(child.name == "block(Clone)")
			{
				GameObject go = Instantiate(cube[0],new Vector3(child.position.x,child.position.y,0),Quaternion.identity) as GameObject;
				go.GetComponent<SpriteRenderer>().sprite = blockSprite[Random.Range(0,blockSprite.Length)];
				go.transform.parent = transform;
				DestroyImmediate(child.gameObject);
			}
			else
			{
				// replaceName and replaceObj are parallel arrays: the first matching name picks
				// the prefab at the same index.
				for(int i=0;i<replaceName.Length;i++)
				{
					if(child.name == replaceName[i])
					{
						GameObject go = Instantiate(replaceObj[i],new Vector3(child.position.x,child.position.y,0),Quaternion.identity) as GameObject;
						go.transform.parent = transform;
						DestroyImmediate(child.gameObject);
						break;
					}
				}
			}
		}
	}
}
