/*
 * Moves this object toward target across the ground at a fixed height of 0.8 and turns it to face
 * the target while staying level. Once target is gone, it adds one to GameLogic.enemiesSucceded
 * and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class myFollower : MonoBehaviour {
    public GameLogic GameLogic;

    public Transform target;

    public myFollower() {
    }

    public void Start() {
        this.GameLogic = ((GameLogic)(UnityEngine.GameObject.Find("_GameLogic").GetComponent("GameLogic")));
    }

    public void Update() {
        if ((bool)this.target) {
            // A lerp by Time.deltaTime * 2 closes a share of the remaining gap each frame, about
            // 3% at 60 frames per second, so movement slows as the follower nears the target.
            float newX = Mathf.Lerp(this.transform.position.x, this.target.position.x, (Time.deltaTime * 2));
            Vector3 position = this.transform.position;
            position.x = newX;
            this.transform.position = position;
            float newZ = Mathf.Lerp(this.transform.position.z, this.target.position.z, (Time.deltaTime * 2));
            position = this.transform.position;
            position.z = newZ;
            this.transform.position = position;
            position = this.transform.position;
            position.y = 0.8F;
            this.transform.position = position;
            this.transform.LookAt(this.target);
            Vector3 angles = this.transform.rotation.eulerAngles;
            // Zeroes the pitch angle, keeping the follower level while it faces the target.
            angles.x = 0F;
            this.transform.rotation = Quaternion.Euler(angles);
        }
        else {
            this.GameLogic.enemiesSucceded = ((int)(this.GameLogic.enemiesSucceded + 1));
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public void Main() {
    }
}
