using System;
using UnityEngine;

/// <summary>
/// The repair shot that a repair tower sends to each tower it heals. It is visual only: it flies to
/// its target and is gone when it arrives or when the target is gone.
/// </summary>
[Serializable]
public class HealthLogic : MonoBehaviour {
    public Transform myShootFrom;

    public Transform myTarget;

    public TowerLogicHealth myOwner;

    public float speed;

    public HealthLogic() {
        this.speed = 20F;
    }

    public void Update() {
        float step = (this.speed * Time.deltaTime);
        if ((bool)this.myTarget && (this.myTarget.position - this.transform.position).magnitude > step) {
            Vector3 gap = (this.myTarget.position - this.transform.position);
            this.transform.position = (this.transform.position + (gap * (step / gap.magnitude)));
        }
        else {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
