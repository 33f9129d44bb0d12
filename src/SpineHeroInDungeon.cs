using UnityEngine;

public class SpineHeroInDungeon : MonoBehaviour {

	int orderLayer;

	// Update is called once per frame
	void Update () {
		// Copied every frame so the mesh keeps the parent sprite's sorting order.
		GetComponent<MeshRenderer>().sortingOrder = GetComponentInParent<SpriteRenderer>().sortingOrder;

	}
}
