/*
 * Pools effect objects loaded from Resources/Fx by name. Each name has its own list: the first
 * instance in it that is switched off is reused, and a new instance is loaded, instantiated and
 * added only when none is free. An instance goes back to the pool just by being deactivated, which
 * nothing here does. The component is a singleton that is found in the scene or created on first
 * use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps effect instances by name and reuses the inactive ones.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager instance_ = null;

    private Dictionary<string, List<GameObject>> PoolList = new Dictionary<string, List<GameObject>>();

    public static PoolManager Instance
    {
        get
        {
            if (instance_ == null)
            {
                // An existing PoolManager in the scene is preferred; a new GameObject is created
                // only if none is found, and the result is cached for later calls.
                instance_ = FindObjectOfType(typeof(PoolManager)) as PoolManager;
                if (instance_ == null)
                {
                    GameObject go = new GameObject("PoolManager");
                    instance_ = go.AddComponent(typeof(PoolManager)) as PoolManager;
                }
            }
            return instance_;
        }
    }

    public void Show_ObjectPool(string _name, Vector3 _pos)
    {
        Show_ObjectPool_Go(_name, _pos);
    }

    public GameObject Show_ObjectPool_Go(string _name, Vector3 _pos)
    {
        List<GameObject> _list;
        // A name seen for the first time gets an empty list, so the search below finds nothing and
        // an instance is created.
        if (!PoolList.TryGetValue(_name, out _list))
        {
            _list = new List<GameObject>();
            PoolList.Add(_name, _list);
        }

        GameObject go = null;
        for (int i = 0; i < _list.Count; i++)
        {
            // activeSelf is the object's own flag, so an instance switched on under an inactive
            // parent still counts as taken.
            if (!_list[i].activeSelf)
            {
                go = _list[i];
                break;
            }
        }

        if (go == null)
        {
            go = Instantiate(Resources.Load("Fx/" + _name), _pos, Quaternion.identity) as GameObject;
            _list.Add(go);
        }

        // Set again because a reused instance still sits where it was last shown.
        go.transform.position = _pos;
        // Switching it on marks it as taken, so the search above skips it until something
        // deactivates it.
        go.SetActive(true);
        return go;
    }
}
