using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of inactive bullet copies. Each pool class has its own current instance, set in Awake.
/// </summary>
public class PoolBullets<T> : MonoBehaviour where T : PoolBullets<T> {
    public static T current;
    public GameObject pooledObject;
    public int pooledAmount = 20;
    private List<GameObject> pooledObjects;

    void Awake() {
        current = (T)this;
    }

    void Start() {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++) {
            GameObject obj = Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    /// <summary>
    /// The first inactive bullet, or null when every bullet is out.
    /// </summary>
    public GameObject GetPooledObject() {
        foreach (GameObject obj in pooledObjects) {
            if (!obj.activeInHierarchy) {
                return obj;
            }
        }
        return null;
    }
}
