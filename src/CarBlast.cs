/*
 * Half a second after it is enabled, blows the vehicle up. It plays the explosion sound, turns on
 * fire and smoke, and disables every script on the vehicle and its children. It gives each
 * detachable part a collider and a rigidbody, unparents the parts and pushes them outward. Parts
 * are destroyed after 3 seconds and the vehicle after 4.
 */
using UnityEngine;

public class CarBlast : MonoBehaviour
{
    public GameObject            Fire;
    public GameObject            Smoke;
    public GameObject[]         DetachableObjects;

    void OnEnable()
    {
        Invoke("BlastVehicle",0.5f);
    }

    void BlastVehicle()
    {   
        SoundManager.Instance.PlayExplosionSound();
        Fire.SetActive(true);
        Smoke.SetActive(true);

        //Disable All References
        MonoBehaviour[] scripts = GetComponentsInChildren<MonoBehaviour>();
        // This script is disabled too. The Destroy timers are already queued, so cleanup still
        // runs.
        for (int i = 0; i < scripts.Length; i++)
        {
            scripts[i].enabled = false;
        }

        for (int i = 0; i < DetachableObjects.Length; i++)
        {
            DetachableObjects[i].AddComponent<BoxCollider>();
            DetachableObjects[i].AddComponent<Rigidbody>();
            // Unparenting lets the parts move freely and stops them from being destroyed with the
            // vehicle.
            DetachableObjects[i].transform.parent = null;
        }

        for (int i = 0; i < DetachableObjects.Length; i++)
        {
            // Impulse of 7 from the vehicle centre, radius 10, upward modifier 1. It is applied
            // only after every part has a rigidbody.
            DetachableObjects[i].GetComponent<Rigidbody>().AddExplosionForce(7f,transform.position,10f,1f,ForceMode.Impulse);   
        }

        for (int i = 0; i < DetachableObjects.Length; i++)
        {
            Destroy(DetachableObjects[i],3f);
        }

        Destroy(gameObject,4f);

       
    }

    
}
