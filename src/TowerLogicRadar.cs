/*
 * Runs a tower that launches fighters. Start copies the start stats into the live ones when a
 * _GameLogic object exists. Each FixedUpdate then either destroys the tower at zero health or
 * keeps its selection ring and screen position current, spins the turret and advances
 * shootCounter. When canShoot sees the counter reach _rate, a launchFighter coroutine sends three
 * fighters from a random launch point. ApplyDamage and slaughter lower health, addHealth and
 * addHealthRadar raise it, and myHealthValue picks the bar drawn in OnGUI and turns smoke on or
 * off.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TowerLogicRadar : MonoBehaviour {
    public GameLogic GameLogic;

    public string _name;

    public string _desc;

    public int _cost;

    public int _starthealth;

    public float _startrate;

    public bool _movable;

    public GameObject _myTurret;

    public int _value;

    public int _health;

    public float _rate;

    public int[] rateCosts;

    public float rateInc;

    public int ratePointer;

    public LayerMask targetMask;

    /// <summary>
    /// Seconds since the last launch; FixedUpdate adds each step's time and canShoot resets it.
    /// </summary>
    public float shootCounter;

    public int towerNum;

    public Transform myScorch;

    public Transform myScorchParent;

    private Vector3 myScreenPos;

    public GameObject mySelection;

    public Texture2D[] myHealthImages;

    public int myHealthValue;

    public ParticleEmitter mySmoke;

    public Transform myBigExplosion;

    public Transform myFighter;

    private int levelZoom;

    public TowerLogicRadar() {
        this._name = string.Empty;
        this._desc = string.Empty;
        this._cost = 10;
        this._starthealth = 100;
        this._startrate = 5F;
        this._movable = false;
        this._value = 10;
        this._health = 100;
        this._rate = 1F;
        this.rateInc = 0.1F;
        this.ratePointer = 0;
        this.targetMask = -1;
        this.shootCounter = 0F;
        this.towerNum = 0;
        this.myHealthValue = 0;
        this.levelZoom = 0;
    }

    public void Start() {
        if (((bool)UnityEngine.GameObject.Find("_GameLogic"))) {
            this.GameLogic = ((GameLogic)(UnityEngine.GameObject.Find("_GameLogic").GetComponent("GameLogic")));
            this.levelZoom = ((int)UnityEngine.Camera.main.orthographicSize);
            this._rate = this._startrate;
            this._health = this._starthealth;
            this.myScreenPos = UnityEngine.Camera.main.WorldToScreenPoint(this.transform.position);
            this.myHealthValue = ((int)((UnityEngine.Mathf.Round(((float)this._health) / ((float)this._starthealth) * 10F) - 1F)));
            this.mySelection.active = false;
        }
    }

    public void OnGUI() {
        float alpha = ((10F - ((float)this.myHealthValue)) / 10F + 0.2F);
        Color guiColor = GUI.color;
        guiColor.a = alpha;
        GUI.color = guiColor;
        Rect barRect = new Rect((this.myScreenPos.x - 8), ((Screen.height - this.myScreenPos.y) + 12F), 16F, 4F);
        GUI.DrawTexture(barRect, this.myHealthImages[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(this.myHealthImages, this.myHealthValue)]);
    }

    /// <summary>
    /// Only compares and resets, because FixedUpdate adds the time before each call; with _rate 5 a
    /// launch starts about every 5 seconds of running steps.
    /// </summary>
    public bool canShoot() {
        if ((this.shootCounter < this._rate)) {
            return false;
        }
        else {
            this.shootCounter = 0F;
            return true;
        }
    }

    public void FixedUpdate() {
        if ((bool)this.GameLogic && !this.GameLogic.gameOver) {
            if ((!(this._health > 0))) {
                this.GameLogic.numTowers = ((int)(this.GameLogic.numTowers - 1));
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
                this.shootCounter = (this.shootCounter + UnityEngine.Time.deltaTime);
                if (UnityEngine.Mathf.Round(UnityEngine.Camera.main.orthographicSize) != this.levelZoom) {
                    this.myScreenPos = UnityEngine.Camera.main.WorldToScreenPoint(this.transform.position);
                    this.levelZoom = ((int)UnityEngine.Mathf.Round(UnityEngine.Camera.main.orthographicSize));
                }
                if ((bool)this._myTurret) {
                    // Spins the turret about its vertical axis at 25 degrees per second, when one
                    // is assigned.
                    this._myTurret.transform.Rotate(UnityEngine.Vector3.up * UnityEngine.Time.deltaTime * 25F);
                }
                if (this.canShoot()) {
                    // Each launch runs as a separate coroutine, so FixedUpdate carries on while
                    // its fighters appear over the next second.
                    StartCoroutine_Auto(this.launchFighter());
                }
            }
        }
    }

    /// <summary>
    /// Picks a random object tagged fighterLaunch and aims along the horizontal line from it toward
    /// the vertical axis through the origin; a point at (10, 2, 0) faces along -x. Three fighters,
    /// numbered 0 to 2, spawn 0.45 seconds apart, each 0.9 lower than the last and moving forward
    /// at 20 units per second. With no tagged objects nothing launches, though the timer was
    /// already reset.
    /// </summary>
    public IEnumerator launchFighter() {
        GameObject[] launchPoints = GameObject.FindGameObjectsWithTag("fighterLaunch");
        if (launchPoints.Length > 0) {
            if (GameManager.instance.can_sfx()) {
                this.audio.Play();
            }
            Vector3 launchPosition = launchPoints[UnityEngine.Random.Range(0, launchPoints.Length)].transform.position;
            Vector3 launchDirection = new Vector3(0F, launchPosition.y, 0F) - launchPosition;
            Quaternion launchRotation = Quaternion.LookRotation(launchDirection);
            for (int fighterNum = 0; fighterNum < 3; fighterNum++) {
                Transform fighter = (Transform)UnityEngine.Object.Instantiate(this.myFighter, launchPosition, launchRotation);
                Boo.Lang.Runtime.RuntimeServices.SetProperty(fighter.gameObject.GetComponent("FighterLogic"), "myFighterNum", fighterNum);
                launchPosition.y = (launchPosition.y - 0.9F);
                fighter.rigidbody.velocity = fighter.forward * 20;
                yield return new WaitForSeconds(0.45F);
            }
        }
    }

    /// <summary>
    /// Paid repair: it charges amt, adds it to _value and restores full health whatever amt is.
    /// </summary>
    public void addHealth(int amt) {
        this.GameLogic.spent = ((int)(this.GameLogic.spent + amt));
        this.GameLogic.money = ((int)(this.GameLogic.money - amt));
        this._value = ((int)(this._value + amt));
        this._health = this._starthealth;
        this.myHealthValue = ((int)((UnityEngine.Mathf.Round(((float)this._health) / ((float)this._starthealth) * 10F) - 1F)));
        if (this.mySmoke.emit) {
            this.mySmoke.emit = false;
        }
    }

    /// <summary>
    /// Free heal called by the healing tower's healTowers; it adds amt capped at _starthealth and,
    /// here, records no upgrade.
    /// </summary>
    public void addHealthRadar(int amt) {
        this._health = ((int)(this._health + amt));
        if ((this._health > this._starthealth)) {
            this._health = this._starthealth;
        }
        this.myHealthValue = ((int)((UnityEngine.Mathf.Round(((float)this._health) / ((float)this._starthealth) * 10F) - 1F)));
        if (this.mySmoke.emit) {
            this.mySmoke.emit = false;
        }
    }

    /// <summary>
    /// The price comes from rateCosts[ratePointer], which then advances; _rate drops by rateInc, so
    /// canShoot fires sooner.
    /// </summary>
    public void addRate() {
        int rateCost = this.rateCosts[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(this.rateCosts, this.ratePointer)];
        this.GameLogic.spent = ((int)(this.GameLogic.spent + rateCost));
        this.GameLogic.money = ((int)(this.GameLogic.money - rateCost));
        this._value = ((int)(this._value + rateCost));
        this.ratePointer = ((int)(this.ratePointer + 1));
        this._rate = (this._rate - this.rateInc);
    }

    /// <summary>
    /// Smoke starts when the step falls below 5, so 40 of 100 gives 3; steps below 1 clamp to 0.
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
    /// Charges amt and sets health to -1, so the next running FixedUpdate removes the tower.
    /// </summary>
    public void slaughter(int amt) {
        this.GameLogic.spent = ((int)(this.GameLogic.spent + amt));
        this.GameLogic.money = ((int)(this.GameLogic.money - amt));
        this._health = -1;
    }

    public void Main() {
    }
}
