/*
 * Once enabled, waits 2 seconds and then fires a player-pool bullet from this transform every 0.1
 * seconds.
 */
using UnityEngine;

public class ShootPlayer : MonoBehaviour {

    private void OnEnable() {
        InvokeRepeating("Fire", 2f, 0.1f);
    }

    void Start () {
		
	}

    public void Fire() {
        GameObject bullet = PoolBulletsPlayer.current.GetPooledObject();
        // An empty pool skips the shot.
        if (bullet == null) return;
        bullet.transform.position = transform.position;
        bullet.transform.eulerAngles = transform.eulerAngles;
        bullet.SetActive(true);
    }
	
	void Update () {
        
    }

    private void OnDisable() {
        CancelInvoke();
    }
}
