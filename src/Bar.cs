/*
 * Shows an integer fill, either by toggling child objects or by resizing the width of a tiled
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour {
	public enum Type {
		LayoutGroup = 0,
		Tiled = 1,
	}
	public Type type;
	public int total = 10;
	[SerializeField]
	int fill;
	public int Fill { 
		get { return fill; }
		set {
			fill = value;
			switch(type) {
			case Type.LayoutGroup:
				for(int i = 0; i < childsBgs.Length; i++)
					childsBgs[i].SetActive(i < fill);
				break;
			// Width scales linearly: an origin width of 200 with fill 3 and total 10 gives 60.
			// Start records originSize, so setting Fill before Start yields width 0.
			case Type.Tiled:
				var size = originSize;
				size.x = originSize.x * fill / (total);
				onTiles.rectTransform.sizeDelta = size;
				break;
			}
		} 
	}

	Vector2 originSize;

	public GameObject[] childsBgs;
	public Image onTiles;
	Rect originRect;

	void Start () {
		if(type == Type.Tiled)
			originSize = onTiles.rectTransform.sizeDelta;
		Fill = 0;
	}

	void Update () {
	
	}
}
