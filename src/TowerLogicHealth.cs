/*
 * Runs a healing tower. Start copies the start stats into the live ones when a _GameLogic object
 * exists, and FixedUpdate then destroys the tower once health is zero or below, or keeps its
 * selection ring, range marker and screen position current. A timer advanced through canHealth
 * periodically lets healTowers top up towers in range and launch a projectile at each one it
 * heals. The add methods spend GameLogic money on upgrades or repairs, while ApplyDamage and
 * slaughter lower health for FixedUpdate to act on; myHealthValue, derived from health, picks the
 * bar image drawn in OnGUI and whether smoke is emitted.
 */
using System;
using UnityEngine;

[Serializable]
public class TowerLogicHealth : MonoBehaviour {
    public GameLogic GameLogic;

    public string _name;

    public string _desc;

    public int _cost;

    public int _starthealth;

    public float _startradius;

    public float _startrate;

    public bool _movable;

    public Transform _myShootFrom;

    public Transform _myProjectile;

    public int _value;

    public int _health;

    public float _radius;

    public float _rate;

    public int[] radiusCosts;

    public int radiusInc;

    public int radiusPointer;

    public int[] rateCosts;

    public float rateInc;

    public int ratePointer;

    public LayerMask targetMask;

    private float healthCounter;

    public Transform radius_object;

    public int towerNum;

    public Transform myScorch;

    public Transform myScorchParent;

    /// <summary>
    /// Tower position in screen pixels, where OnGUI places the health bar; set in Start and
    /// refreshed in FixedUpdate only when the rounded camera zoom changes.
    /// </summary>
    private Vector3 myScreenPos;

    public GameObject mySelection;

    public Texture2D[] myHealthImages;

    /// <summary>
    /// Bar step computed as round(_health / _starthealth * 10) - 1, so full health gives 9; it
    /// indexes myHealthImages and drives bar opacity and smoke.
    /// </summary>
    public int myHealthValue;

    public Transform myBigExplosion;

    public ParticleEmitter mySmoke;

    public AudioClip myShootAudio;

    private int levelZoom;

    public TowerLogicHealth() {
        this._name = string.Empty;
        this._desc = string.Empty;
        this._cost = 10;
        this._starthealth = 100;
        this._startradius = 5F;
        this._startrate = 5F;
        this._movable = false;
        this._value = 10;
        this._health = 100;
        this._radius = 5F;
        this._rate = 1F;
        this.radiusInc = 2;
        this.radiusPointer = 0;
        this.rateInc = 0.1F;
        this.ratePointer = 0;
        // -1 sets every bit, so by default the search in healTowers takes colliders on all layers.
        this.targetMask = -1;
        this.healthCounter = 0F;
        this.towerNum = 0;
        this.myHealthValue = 0;
        this.levelZoom = 0;
    }

    public void Awake() {
    }

    /// <summary>
    /// Without a _GameLogic object nothing here runs and GameLogic stays unset, so the guard in
    /// FixedUpdate skips all tower behaviour.
    /// </summary>
    public void Start() {
        if (((bool)UnityEngine.GameObject.Find("_GameLogic"))) {
            this.GameLogic = ((GameLogic)(UnityEngine.GameObject.Find("_GameLogic").GetComponent("GameLogic")));
            // Truncates the camera size, while FixedUpdate compares against the rounded size; a
            // size of 7.6 stores 7 here, so the first FixedUpdate sees 8, recomputes myScreenPos
            // and stores 8.
            this.levelZoom = ((int)UnityEngine.Camera.main.orthographicSize);
            this._radius = this._startradius;
            this._rate = this._startrate;
            this._health = this._starthealth;
            // The range marker scales as _radius / 5.9, so a radius of 5 gives about 0.85;
            // addRadius repeats this after each upgrade.
            this.radius_object.localScale = new Vector3((this._radius / 5.9F),(this._radius / 5.9F),(this._radius / 5.9F));
            this.radius_object.gameObject.active = false;
            this.myScreenPos = UnityEngine.Camera.main.WorldToScreenPoint(this.transform.position);
            this.myHealthValue = ((int)((UnityEngine.Mathf.Round(((float)this._health) / ((float)this._starthealth) * 10F) - 1F)));
            this.mySelection.active = false;
        }
    }

    /// <summary>
    /// Draws a 16 by 4 pixel bar centred on the tower's screen x and 12 pixels below it, flipping y
    /// because GUI coordinates grow downward. Opacity rises as health falls: value 9 gives 0.3 and
    /// value 4 gives 0.8.
    /// </summary>
    public void OnGUI() {
        float alpha = ((10F - ((float)this.myHealthValue)) / 10F + 0.2F);
        Color guiColor = GUI.color;
        guiColor.a = alpha;
        GUI.color = guiColor;
        Rect barRect = new Rect((this.myScreenPos.x - 8), ((Screen.height - this.myScreenPos.y) + 12F), 16F, 4F);
        GUI.DrawTexture(barRect, this.myHealthImages[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(this.myHealthImages, this.myHealthValue)]);
    }

    public void FixedUpdate() {
        if ((bool)this.GameLogic && !this.GameLogic.gameOver) {
            // Health of zero or below destroys the tower. numTowers is decremented once here, just
            // before the object is destroyed; disabling the script keeps the frame's further
            // physics steps from repeating this before the object is gone.
            if ((!(this._health > 0))) {
                this.GameLogic.numTowers = ((int)(this.GameLogic.numTowers - 1));
                // The scorch mark sits just above the ground at y 0.02 with a random yaw, and it
                // is parented to myScorchParent, so it stays after this tower's object is
                // destroyed.
                Transform scorch = (Transform)UnityEngine.Object.Instantiate(this.myScorch, this.transform.position, Quaternion.identity);
                Vector3 scorchPosition = scorch.position;
                scorchPosition.y = 0.02F;
                scorch.position = scorchPosition;
                int scorchAngle = UnityEngine.Random.Range(0, 359);
                Vector3 scorchAngles = scorch.transform.localEulerAngles;
                scorchAngles.y = scorchAngle;
                scorch.transform.localEulerAngles = scorchAngles;
                scorch.parent = this.myScorchParent;
                UnityEngine.Object.Instantiate(this.myBigExplosion, this.transform.position, Quaternion.identity);
                UnityEngine.Object.Destroy(this.gameObject);
                this.enabled = false;
            }
            else {
                if (this.transform == this.GameLogic.mySelectedItem) {
                    this.mySelection.active = true;
                }
                else {
                    this.mySelection.active = false;
                }
                // Screen position is only recalculated when the rounded camera zoom differs from
                // levelZoom, which then takes the new zoom.
                if (UnityEngine.Mathf.Round(UnityEngine.Camera.main.orthographicSize) != this.levelZoom) {
                    this.myScreenPos = UnityEngine.Camera.main.WorldToScreenPoint(this.transform.position);
                    this.levelZoom = ((int)UnityEngine.Mathf.Round(UnityEngine.Camera.main.orthographicSize));
                }
                if (this.transform == this.GameLogic.mySelectedItem && !this.radius_object.gameObject.active) {
                    this.radius_object.gameObject.active = true;
                }
                else {
                    if (this.transform != this.GameLogic.mySelectedItem && this.radius_object.gameObject.active) {
                        this.radius_object.gameObject.active = false;
                    }
                }
            }
            // This check sits outside the health branch, so the heal timer also advances, and may
            // fire, in the step where the tower is destroyed.
            if (this.canHealth()) {
                this.healTowers(4);
            }
        }
    }

    public void addUpgrade(int amt) {
        this.GameLogic.numUpgrades = ((int)(this.GameLogic.numUpgrades + 1));
        this.GameLogic.numUpgradesD = ((int)(this.GameLogic.numUpgradesD + amt));
    }

    /// <summary>
    /// Paid repair: it charges amt to GameLogic and restores full health whatever amt is, resetting
    /// the bar step to 9 and stopping smoke.
    /// </summary>
    public void addHealth(int amt) {
        this.GameLogic.spent = ((int)(this.GameLogic.spent + amt));
        this.GameLogic.money = ((int)(this.GameLogic.money - amt));
        this.addUpgrade(amt);
        this._health = this._starthealth;
        this.myHealthValue = ((int)((UnityEngine.Mathf.Round(((float)this._health) / ((float)this._starthealth) * 10F) - 1F)));
        if (this.mySmoke.emit) {
            this.mySmoke.emit = false;
        }
    }

    /// <summary>
    /// Free heal called by healTowers. It adds amt, caps the result at _starthealth and records an
    /// upgrade without any money changing hands; 90 of 100 plus 4 gives 94, and the step becomes
    /// round(9.4) - 1 = 8.
    /// </summary>
    public void addHealthRadar(int amt) {
        this._health = ((int)(this._health + amt));
        this.addUpgrade(amt);
        if ((this._health > this._starthealth)) {
            this._health = this._starthealth;
        }
        this.myHealthValue = ((int)((UnityEngine.Mathf.Round(((float)this._health) / ((float)this._starthealth) * 10F) - 1F)));
        if (this.mySmoke.emit) {
            this.mySmoke.emit = false;
        }
    }

    /// <summary>
    /// radiusPointer picks the price and then advances, so successive purchases walk radiusCosts in
    /// order. The price is charged and added to _value, and the radius grows by radiusInc, so 5
    /// becomes 7 and the marker scale 7 / 5.9 ≈ 1.19.
    /// </summary>
    public void addRadius() {
        int radiusCost = this.radiusCosts[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(this.radiusCosts, this.radiusPointer)];
        this.GameLogic.spent = ((int)(this.GameLogic.spent + radiusCost));
        this.GameLogic.money = ((int)(this.GameLogic.money - radiusCost));
        this._value = ((int)(this._value + radiusCost));
        this.addUpgrade(radiusCost);
        this.radiusPointer = ((int)(this.radiusPointer + 1));
        this._radius = (this._radius + this.radiusInc);
        this.radius_object.localScale = new Vector3((this._radius / 5.9F),(this._radius / 5.9F),(this._radius / 5.9F));
    }

    /// <summary>
    /// Lowering _rate shortens the wait in canHealth; with the default rateInc, 5 seconds becomes
    /// 4.9.
    /// </summary>
    public void addRate() {
        int rateCost = this.rateCosts[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(this.rateCosts, this.ratePointer)];
        this.GameLogic.spent = ((int)(this.GameLogic.spent + rateCost));
        this.GameLogic.money = ((int)(this.GameLogic.money - rateCost));
        this._value = ((int)(this._value + rateCost));
        this.addUpgrade(rateCost);
        this.ratePointer = ((int)(this.ratePointer + 1));
        this._rate = (this._rate - this.rateInc);
    }

    /// <summary>
    /// While healthCounter is below _rate this adds the step time and returns false. The first call
    /// at or past _rate resets it to 0 and returns true without adding time, so with _rate 5 and
    /// 0.02 second fixed steps it fires about every 251 steps.
    /// </summary>
    public bool canHealth() {
        if ((this.healthCounter < this._rate)) {
            this.healthCounter = (this.healthCounter + UnityEngine.Time.deltaTime);
            return false;
        }
        else {
            this.healthCounter = 0F;
            return true;
        }
    }

    /// <summary>
    /// Heals each tower component within _radius + 1 that is below its start health by at most amt,
    /// never past full. With amt 4, a tower at 97 of 100 gets 3 and one at 90 gets 4. The health is
    /// applied at once through addHealthRadar. A projectile is then spawned and given its shoot
    /// point, target and owner, and the sound plays once for each healed tower.
    /// </summary>
    public void healTowers(int amt) {
        Collider[] hits = Physics.OverlapSphere(this.transform.position, (this._radius + 1), this.targetMask.value);
        for (int i = 0; i < hits.Length; i++) {
            GameObject hitObject = hits[i].gameObject;
            object tower = null;
            // Checks the three tower types in a fixed order and uses the first one found; a hit
            // with none of them is skipped. Dynamic property access lets one loop handle all three
            // types.
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(hitObject.GetComponent("TowerLogic"))) {
                tower = hitObject.GetComponent("TowerLogic");
            }
            else {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(hitObject.GetComponent("TowerLogicRadar"))) {
                    tower = hitObject.GetComponent("TowerLogicRadar");
                }
                else {
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(hitObject.GetComponent("TowerLogicHealth"))) {
                        tower = hitObject.GetComponent("TowerLogicHealth");
                    }
                }
            }
            if (tower == null) {
                continue;
            }
            object health = Boo.Lang.Runtime.RuntimeServices.GetProperty(tower, "_health");
            object startHealth = Boo.Lang.Runtime.RuntimeServices.GetProperty(tower, "_starthealth");
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", health, startHealth))) {
                object missing = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(tower, "_starthealth"), Boo.Lang.Runtime.RuntimeServices.GetProperty(tower, "_health"));
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", missing, amt))) {
                    UnityScript.Lang.UnityRuntimeServices.Invoke(tower, "addHealthRadar", new object[] {amt}, typeof(MonoBehaviour));
                }
                else {
                    UnityScript.Lang.UnityRuntimeServices.Invoke(tower, "addHealthRadar", new object[] {Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(tower, "_starthealth"), Boo.Lang.Runtime.RuntimeServices.GetProperty(tower, "_health"))}, typeof(MonoBehaviour));
                }
                Transform shot = (Transform)UnityEngine.Object.Instantiate(this._myProjectile, this._myShootFrom.position, Quaternion.identity);
                shot.name = this._name + "'s health";
                if ((((bool)this.myShootAudio) && GameManager.instance.can_sfx())) {
                    this.audio.clip = this.myShootAudio;
                    this.audio.Play();
                }
                object healthLogic = shot.GetComponent("HealthLogic");
                Boo.Lang.Runtime.RuntimeServices.SetProperty(healthLogic, "myShootFrom", this._myShootFrom);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(healthLogic, "myTarget", hitObject.transform);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(healthLogic, "myOwner", this.GetComponent("TowerLogicHealth"));
            }
        }
    }

    /// <summary>
    /// Smoke starts once the step drops below 5; 50 of 100 gives round(5) - 1 = 4. A step below 1
    /// is clamped to 0, so 3 of 100, which gives -1, indexes the first image.
    /// </summary>
    public void ApplyDamage(int damage) {
        this._health = ((int)(this._health - damage));
        this.myHealthValue = ((int)((UnityEngine.Mathf.Round(((float)this._health) / ((float)this._starthealth) * 10F) - 1F)));
        if (((this.myHealthValue < 5) && (!(this.mySmoke.emit)))) {
            this.mySmoke.emit = true;
        }
        if ((this.myHealthValue < 1)) {
            this.myHealthValue = 0;
        }
    }

    /// <summary>
    /// Charges amt to GameLogic and sets health to -1, so the next running FixedUpdate destroys the
    /// tower and decrements numTowers.
    /// </summary>
    public void slaughter(int amt) {
        this.GameLogic.spent = ((int)(this.GameLogic.spent + amt));
        this.GameLogic.money = ((int)(this.GameLogic.money - amt));
        this._health = -1;
    }

    public void Main() {
    }
}
