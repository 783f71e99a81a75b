using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates amountToPool inactive copies of objectToPool at start and hands out the first inactive
/// one on request, through a static instance.
/// </summary>
public class ObjectPooler : MonoBehaviour
{   
    public static ObjectPooler SharedInstance;
    public List<GameObject> pooledObjects;
    public GameObject objectToPool;
    public int amountToPool;

    void Start()
    {
        pooledObjects = new List<GameObject>();
        GameObject obj;
        for (int i = 0; i < amountToPool; i++)
        {
            obj = Instantiate(objectToPool);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }
    
    void Awake()
    {
        // Set in Awake so it exists before other scripts' Start or Update run; if there are
        // several poolers, the last Awake wins.
        SharedInstance = this;
    }

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if(!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        // Returns null when every copy is active; the pool never grows.
        return null;
    }
}
