/*
 * Keeps pools of inactive prefab copies, one pool per tag string, so objects are reused instead of
 * created and destroyed. RequestObject moves the front unused copy to the used list and activates
 * it. ReplaceObject and the reset methods move copies back and deactivate them. Copies are
 * parented under a container created in Awake. Each copy carries a CacheObjectData component
 * holding its tag, which is how a returned object finds its pool again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One tag's pool: the prefab used for refills and the two lists an object moves between. Through
/// the pool methods, an object sits in exactly one list.
/// </summary>
public class PoolObjectData
{
    public GameObject prefab;
    public LinkedList<GameObject> unusedObjects = new LinkedList<GameObject>();
    public LinkedList<GameObject> usedObjects = new LinkedList<GameObject>();

    public PoolObjectData(GameObject _prefab)
    {
        prefab = _prefab;
    }
}

/// <summary>
/// Added to each pooled copy so ReplaceObject can find the pool from the object alone.
/// </summary>
public class CacheObjectData : MonoBehaviour
{
    public string tags = string.Empty;
}

public class UFObjectsPool : UFSingleton<UFObjectsPool>
{
    #region field
    private Dictionary<string, PoolObjectData> allObjectsDic = new Dictionary<string, PoolObjectData>();
    private Transform container = null;
    #endregion

    #region  building method
    private void Awake()
    {
        GameObject go = new GameObject("ObjectsContainer");
        container = go.transform;
        container.transform.position = new Vector3(0, 10000, 0);
    }
    #endregion

    #region public method
    /// <summary>
    /// The first call for a tag creates the pool. Later calls add to that pool and ignore the
    /// prefab argument, so refills keep using the prefab stored first. A number of zero or less
    /// registers the pool with no copies.
    /// </summary>
    public void AddObjectToCaches(string tags, GameObject prefab, int number)
    {
        PoolObjectData objectData = null;
        if (!allObjectsDic.TryGetValue(tags, out objectData))
        {
            objectData = new PoolObjectData(prefab);
            allObjectsDic.Add(tags, objectData);
        }

        for (int i = 0; i < number; i++)
        {
            GameObject obj_go = Instantiate(prefab);
            objectData.unusedObjects.AddLast(obj_go);
            OnObjectCreated(obj_go, tags);
        }
    }

    /// <summary>
    /// Returns null for a tag that was never registered. An empty pool is first refilled with five
    /// new copies from the stored prefab, then the oldest unused copy is taken.
    /// </summary>
    public GameObject RequestObject(string tags)
    {
        GameObject ret_obj = null;
        PoolObjectData objectData = null;

        if (allObjectsDic.TryGetValue(tags, out objectData))
        {
            if (objectData.unusedObjects.Count < 1)
            {
                AddObjectToCaches(tags, objectData.prefab, 5);
            }
            ret_obj = objectData.unusedObjects.First.Value;
            objectData.unusedObjects.RemoveFirst();
            objectData.usedObjects.AddLast(ret_obj);
            OnObjectUsed(ret_obj);
        }

        return ret_obj;
    }

    /// <summary>
    /// Each slot is filled on its own, so an unknown tag gives an array of nulls. A negative number
    /// throws when the array is allocated.
    /// </summary>
    public GameObject[] RequestObjects(string tags, int number)
    {
        GameObject[] gameObjectsArray = new GameObject[number];

        for (int i = 0; i < gameObjectsArray.Length; i++)
        {
            gameObjectsArray[i] = RequestObject(tags);
        }

        return gameObjectsArray;
    }

    public void ReplaceObject(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        string tags = go.GetComponent<CacheObjectData>().tags;
        PoolObjectData objectData = null;
        if (allObjectsDic.TryGetValue(tags, out objectData))
        {
            // Copies that were already returned, or that were never handed out, are ignored, so a
            // double return adds no duplicate to the unused list. Contains scans the used list one
            // element at a time.
            if (objectData.usedObjects.Contains(go))
            {
                objectData.usedObjects.Remove(go);
                objectData.unusedObjects.AddLast(go);
                OnObjectUnused(go);
            }
        }
    }
    public void ReplaceObject(GameObject[] goArray)
    {
        if (goArray == null)
            return;
        for (int i = 0; i < goArray.Length; i++)
        {
            ReplaceObject(goArray[i]);
        }
    }

    /// <summary>
    /// Returns every copy taken from one tag's pool, oldest first. Callers keep their references to
    /// the now inactive objects.
    /// </summary>
    public void ResetObject(string tags)
    {
        PoolObjectData objectData = null;

        if (allObjectsDic.TryGetValue(tags, out objectData))
        {
            while (objectData.usedObjects.Count > 0)
            {
                GameObject go = objectData.usedObjects.First.Value;
                objectData.unusedObjects.AddLast(go);
                objectData.usedObjects.RemoveFirst();
                OnObjectUnused(go);
            }
        }
    }

    /// <summary>
    /// Same as ResetObject for every tag. Only each pool's lists change, never the dictionary
    /// itself, so the foreach is not disturbed.
    /// </summary>
    public void ResetObjects()
    {
        foreach (KeyValuePair<string, PoolObjectData> kv in allObjectsDic)
        {
            PoolObjectData objectData = kv.Value;
            while (objectData.usedObjects.Count > 0)
            {
                GameObject go = objectData.usedObjects.First.Value;
                objectData.unusedObjects.AddLast(go);
                objectData.usedObjects.RemoveFirst();
                OnObjectUnused(go);
            }
        }
    }
    #endregion

    #region private method
    private void OnObjectCreated(GameObject go, string tags)
    {
        // Parenting under the container keeps idle copies grouped outside the scene hierarchy that
        // uses them.
        go.transform.SetParent(container);
        CacheObjectData cacheData = go.GetComponent<CacheObjectData>();
        if (cacheData == null)
        {
            cacheData = go.AddComponent<CacheObjectData>();
        }
        cacheData.tags = tags;
        go.SetActive(false);
    }

    private void OnObjectUsed(GameObject go)
    {
        go.SetActive(true);
    }

    private void OnObjectUnused(GameObject go)
    {
        go.SetActive(false);
    }
    #endregion
}
