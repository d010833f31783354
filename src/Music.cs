/*
 * Keeps a persistent object at the main camera's position in every level except level 3, where it
 * is parked at (5000, 5000, 5000), and accumulates timp only while level 6 is loaded.
 */
using System;
using UnityEngine;

[Serializable]
public class Music : MonoBehaviour
{
    public float timp;

    public virtual void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public virtual void Update()
    {
        if (Application.loadedLevel == 6)
        {
            // Update never resets timp, so it keeps growing across every visit to level 6.
            timp += Time.deltaTime;
        }

        if (Application.loadedLevel != 3)
        {
            gameObject.transform.position = Camera.main.transform.position;
        }

        else if (Application.loadedLevel == 3)
        {
            gameObject.transform.position = new Vector3(5000, 5000, 5000);
        }
    }

    public virtual void Main()
    {
        timp = 0;
    }
}
