/*
 * Removes any object tagged Fog that enters this object's 2D trigger.
 */
using UnityEngine;

public class DestroyFog : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Fog") {
            Destroy(other.gameObject);
        }
    }
}
