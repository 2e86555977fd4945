/*
 * Drives the player character: it reads movement input each frame and keeps the hero on opaque
 * parts of the map texture. The day clock advances and supplies drain only while the hero actually
 * moves. It also holds the gold, skills and race that Site events change. The hero starts busy and
 * ignores input until EventHasEnded is called, by StartupMessage or by Site.EndPage, and pressing
 * Return on a site sets busy again and opens that site's page. Entering or leaving trigger
 * colliders tagged Site or Settlement sets current_site or current_settlement, which HeroInfo and
 * SettlementInfo read whenever UpdateUI is called after a change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Hero : MonoBehaviour {

    /// <summary>
    /// Position before this frame's move, restored if the new spot fails the alpha check.
    /// </summary>
    private Vector3 last_position;
    public Site current_site;
    public Settlement current_settlement;
    public float supplies;
    public int gold;

    /// <summary>
    /// Created in Start, so GainSkill and CheckSkill rely on Start having run first.
    /// </summary>
    private Dictionary<string, int> skills; // Skill typename, level

    public GameObject stats_display_object;
    HeroInfo stats_display;
    public GameObject settlement_display_object;
    SettlementInfo settlement_display;
    public GameObject game_over;
    private Animator animator;
    private bool alive = true;
    /// <summary>
    /// Starts true, so no input is handled until EventHasEnded clears it; it is set again while a
    /// site page is open.
    /// </summary>
    private bool busy = true;
    /// <summary>
    /// Grows by time_passing_speed per second of successful movement; at .01 that is 100 seconds of
    /// walking per day. HeroInfo shows only its integer part.
    /// </summary>
    public float clock = 1; //days passed

    // Serialized variables.

    public float movement_speed = 2.5f;
    public float time_passing_speed = .01f;
    public float supplies_max = 10;
    /// <summary>
    /// Supplies lost per second of movement: with supplies_max 10 and a rate of 0.4, a full pack
    /// lasts 25 seconds of walking.
    /// </summary>
    public float supply_use_rate = 0.4f;
    public RuntimeAnimatorController controller_fox;
    public string race = "Human";

    void Start() {
        supplies = supplies_max;
        skills = new Dictionary<string, int>();
        last_position = transform.position;
        // HeroInfo finds the hero in its own Awake, which runs before this Start, so UpdateUI can
        // already read the hero here.
        stats_display = stats_display_object.GetComponent<HeroInfo>();
        stats_display.UpdateUI();
        settlement_display = settlement_display_object.GetComponent<SettlementInfo>();
        settlement_display.UpdateUI();
        animator = GetComponent<Animator>();
    }
	// Update is called once per frame
	void Update () {
        // Once dead, only the scene-loading keys respond.
        if (alive == false) {
            if (Input.GetKeyDown(KeyCode.R)) {
                Application.LoadLevel("Main");
            }
            if (Input.GetKeyDown(KeyCode.Alpha0)) {
                Application.LoadLevel("NPC Test");
            }
            return;
        }
        // While a page or the startup message is open, the hero neither moves nor uses time.
        if (busy == true) { return; }

        if (Input.GetKeyDown(KeyCode.Alpha0)) {
            Application.LoadLevel("NPC Test");
        }

        bool did_move = HandleMovement();
        if (Input.GetKeyDown(KeyCode.Return) == true) {
            AccessSiteOrSettlement();
        }
        // Time and supplies are spent only on frames where the hero really moved; a blocked move
        // reports false.
        if (did_move == true) {
            clock += time_passing_speed * Time.deltaTime;
            UseUpSupplies();
            Debug.Log("[Hero, in TimePasses] My gold is now " + gold);
        }
    }

    //////////////////////////////////////////////////////////

    bool HandleMovement() {
        bool did_move = false;
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");
        if (x != 0 || y != 0) {
            did_move = true;
        }
        
        last_position = transform.position;
   
        // Vertical input wins over horizontal for the facing value: down gives 3, up 1, right 0,
        // left 2. With no input the last value stays.
        if (y < 0) {
            animator.SetInteger("Direction", 3);
        }
        else if (y > 0) {
            animator.SetInteger("Direction", 1);
        }
        else if (x > 0) {
            animator.SetInteger("Direction", 0);
        }
        else if (x < 0) {
            animator.SetInteger("Direction", 2);
        }

        // Normalizing gives the same speed in every direction, so a diagonal (1,1) moves
        // movement_speed units per second rather than about 1.41 times that.
        Vector3 movement = new Vector3(x, y, 0).normalized;
        movement *= movement_speed * Time.deltaTime;
        transform.position += movement;
        // The move is applied first and tested afterwards; a failed test snaps the hero back to
        // last_position and counts as no movement.
        bool passed_check = CheckAlphaBehindMe();
        if (passed_check == false) {
            transform.position = last_position;
            did_move = false;
        }

        return did_move;
    }

    /// <summary>
    /// Casts along +z from the hero and samples the alpha of the hit texture. Walking is allowed
    /// only over pixels with alpha above 0.01, so never off the map.
    /// </summary>
    public bool CheckAlphaBehindMe() {
        Ray ray = new Ray(transform.position, new Vector3(0, 0, 10));
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit) == false) {
            return false;
        }
        Texture2D tex = (Texture2D)hit.collider.renderer.material.mainTexture;
        Vector2 pixel_uv = hit.textureCoord;
        // UV to pixel: a hit at (0.5, 0.25) on a 256x128 texture samples pixel (128, 32).
        int px = (int)(pixel_uv.x * tex.width);
        int py = (int)(pixel_uv.y * tex.height);
        Color color = tex.GetPixel(px, py);
        return (color.a > 0.01);
    }

    //////////////////////////////////////////////////////////

    void AccessSiteOrSettlement() {

        // A site takes precedence over a settlement; at a settlement, Return only refills supplies
        // to the maximum, at no cost.
        if (current_site != null) {
            busy = true;
            current_site.ShowPage();
        }
        else if (current_settlement != null) {
            RefillSupplies();
        }
    }

    /// <summary>
    /// Event-driven loss, clamped at 0, so unlike the per-frame drain it never kills the hero.
    /// </summary>
    public void UseUpSupplies(float amount) {
        supplies = Mathf.Max(0, supplies - amount);
        stats_display.UpdateUI();
    }

    /// <summary>
    /// Per-frame drain from movement; dropping below zero ends the game, shows game_over and
    /// triggers the death animation.
    /// </summary>
    void UseUpSupplies() {
        supplies -= supply_use_rate * Time.deltaTime;
        if (supplies < 0) {
            alive = false;
            game_over.SetActive(true);
            animator.SetTrigger("Die");
        }
        stats_display.UpdateUI();
    }

    /// <summary>
    /// Capped at supplies_max: 8 plus 5 with a maximum of 10 gives 10.
    /// </summary>
    public void RefillSupplies(float amount) {
        supplies = Mathf.Min(supplies + amount, supplies_max);
        stats_display.UpdateUI();
    }

    public void RefillSupplies() {
        supplies = supplies_max;
        stats_display.UpdateUI();
    }

    public void GetGold(int amount) {
        gold += amount;
        stats_display.UpdateUI();
    }

    /// <summary>
    /// Returns false and leaves gold untouched when funds are short; callers use the result to
    /// decide whether the purchase happens.
    /// </summary>
    public bool SpendGold(int amount) {
        if (gold >= amount) {
            gold -= amount;
            stats_display.UpdateUI();
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Unknown skills start at 0, so the first gain sets level 1.
    /// </summary>
    public void GainSkill(string skill) {
        if (skills.ContainsKey(skill) == false) {
            skills[skill] = 0;
        }
        skills[skill] += 1;
        Debug.Log("New skill level:" + skills[skill]);
    }

    /// <summary>
    /// A max of 0 means no upper bound. With min 1 and max 3, level 2 passes and level 4 fails; an
    /// unknown skill counts as level 0.
    /// </summary>
    public bool CheckSkill(string skill, int min, int max = 0) {
        int score = 0;
        if (skills.ContainsKey(skill) == true) {
            score = skills[skill];
        }
        Debug.Log("Current skill: " + score);

        if (score < min) {
            return false;
        }
        else if (max != 0 && score > max) {
            return false;
        }
        else {
            Debug.Log("Skill check passed.");
            return true;
        }
    }

    /// <summary>
    /// Returns false when the hero already has that race. Otherwise it switches the animator to
    /// controller_fox and adds 2 to movement speed, so each change of race adds the bonus again.
    /// </summary>
    public bool Transform(string race) {
        if (race == this.race) {
            return false;
        }
        this.race = race;
        Debug.Log("Changed to: " + this.race);
        animator.runtimeAnimatorController = controller_fox;
        movement_speed += 2;
        stats_display.UpdateUI();
        return true;
    }

    /// <summary>
    /// Costs 2 gold for 2 more maximum supplies; current supplies are not raised.
    /// </summary>
    public void IncreaseSupplyMeter() {
        if (SpendGold(2) == true) {
            supplies_max += 2;
            stats_display.UpdateUI();
            Debug.Log("Raised max supplies by 2.");
        }
    }

    //////////////////////////////////////////////////////////

    public void SettlementUpgradeComfort() {
        // Does nothing when the hero is away from a settlement.
        if (!current_settlement) {return;}
        if (SpendGold(0) == true) {
            Debug.Log("Upgraded settlement comfort.");
            current_settlement.UpgradeComfort();
            settlement_display.UpdateUI();
        }
    }
    
    /// <summary>
    /// The tag decides which slot is filled; the settlement panel is refreshed on entry and exit so
    /// it shows or hides itself.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Site") {
            current_site = other.gameObject.GetComponent<Site>();
        }
        else if (other.tag == "Settlement") {
            
            current_settlement = other.gameObject.GetComponent<Settlement>();
            settlement_display.UpdateUI();
        }
    }
    
    void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "Site") {
            current_site = null;
        }
        else if (other.tag == "Settlement") {
            current_settlement = null;
            settlement_display.UpdateUI();
        }
    }
	
	/// <summary>
	/// Called when a page or the startup message closes, letting Update handle input again.
	/// </summary>
	public void EventHasEnded() {
		busy = false;
	}
}
