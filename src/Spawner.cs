/*
 * Base spawner with a switch that EnableSpawn sets and subclasses check, plus a transform cached
 * in Awake or on first access.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
    private Transform _spawnerTransform = null;

    protected bool isSpawning = true;

    void Awake()
    {
        spawnerTransform = transform;
    }

    public Transform spawnerTransform {
        get {
            if (null == _spawnerTransform)
            {
                _spawnerTransform = transform;
            }
            return _spawnerTransform;
        }
        protected set {
            _spawnerTransform = value;
        }
    }

    public void EnableSpawn(bool start)
    {
        isSpawning = start;
    }
}
