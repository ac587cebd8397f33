/*
 * Keeps one pool per prefab name, holding every copy made. AddNewObject fills a pool ahead of time
 * under a root. Spawn2D reuses the first inactive copy. ResetAll hides every copy so all become
 * free again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools copies of prefabs by name. Hidden copies are free; Spawn2D shows one still at the position,
/// or makes a new one when none is free.
/// </summary>
public class ZObjectMgr : ZSingleton<ZObjectMgr>
{
    private Dictionary<string, List<GameObject>> m_pools = new Dictionary<string, List<GameObject>>();

    public void AddNewObject(string name, int count, GameObject root)
    {
        for (int i = 0; i < count; i++)
        {
            NewObject(name, root);
        }
    }

    public GameObject Spawn2D(string name, Vector3 position)
    {
        // With no pool for the name yet, go is null, and the new copy made below also creates the
        // pool.
        GameObject go = m_pools.ContainsKey(name) ? m_pools[name].Find(pooled => !pooled.activeSelf) : null;
        if (!go)
        {
            go = NewObject(name, null);
        }
        go.transform.position = position;
        // The prefab must carry a Rigidbody2D; its velocity is zeroed so a reused copy does not
        // keep its old motion.
        go.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        go.SetActive(true);
        return go;
    }

    public void ResetAll()
    {
        foreach (List<GameObject> pool in m_pools.Values)
        {
            foreach (GameObject go in pool)
            {
                go.SetActive(false);
            }
        }
    }

    private GameObject NewObject(string name, GameObject root)
    {
        GameObject go = Instantiate(Resources.Load<GameObject>(name));
        if (root)
        {
            go.transform.parent = root.transform;
        }
        go.SetActive(false);

        if (!m_pools.ContainsKey(name))
        {
            m_pools[name] = new List<GameObject>();
        }
        m_pools[name].Add(go);
        return go;
    }
}
