/*
 * Fills a size_x by size_y grid with fog_piece copies spaced 5 units apart from this object's
 * position, and parents each copy to this object.
 */
using UnityEngine;

public class Fog : MonoBehaviour {

    public GameObject fog_piece;
    public int size_x;
    public int size_y;
 
	// Use this for initialization
	void Start () {
        float base_x = transform.position.x;
        float base_y = transform.position.y;
        for (int tile_x = 0; tile_x < size_x; tile_x++) {
            for (int tile_y = 0; tile_y < size_y; tile_y++) {
               // Tile (2,3) from base (0,0) lands at (10,15,-9), and z is always -9 whatever this
               // object's z is.
               GameObject fog_object = (GameObject) Instantiate(fog_piece, new Vector3(tile_x * 5 + base_x, tile_y * 5 + base_y, -9), transform.rotation);
               fog_object.transform.SetParent(transform); 
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
