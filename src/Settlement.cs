/*
 * Holds a settlement's supplies, comfort and tech counters, which SettlementInfo displays;
 * UpgradeComfort adds one comfort.
 */
using UnityEngine;

public class Settlement : MonoBehaviour {
	
	public int supplies;
	public int comfort;
	public int tech;

    void Awake() {
        GameObject player = GameObject.FindGameObjectWithTag("Hero");
    }

	public void UpgradeComfort() {
		Debug.Log("Upgraded settlement comfort.");
		comfort += 1;
	}
}
