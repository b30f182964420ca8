/*
 * Each LateUpdate, reads the VehicleParent on the same object and switches its lights. Reversing
 * turns on the reverse lights only. Brake or handbrake input above zero turns on the brake lights
 * only. Otherwise both are off. Each SetActive call is made only when the state actually changes.
 */
using UnityEngine;

public class CarLights : MonoBehaviour
{

    public GameObject   BrakeLights;
    public GameObject   ReverseLights;
    private     VehicleParent    vp;

    // Use this for initialization
    void Start()
    {
        vp = GetComponent<VehicleParent>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Without a VehicleParent the lights are never changed.
        if (vp == null)
            return;

        // Reversing wins over braking, so the brake lights stay off while reversing even if brake
        // input is held.
        if (vp.reversing)
        {
            if(BrakeLights.activeInHierarchy)
                BrakeLights.SetActive(false);
            if(!ReverseLights.activeInHierarchy)
                ReverseLights.SetActive(true);
        }
        else
        {
            if (vp.brakeInput > 0f || vp.ebrakeInput > 0f)
            {
                if (ReverseLights.activeInHierarchy)
                    ReverseLights.SetActive(false);
                if (!BrakeLights.activeInHierarchy)
                    BrakeLights.SetActive(true);
            }
            else
            {
                if (ReverseLights.activeInHierarchy)
                    ReverseLights.SetActive(false);
                if (BrakeLights.activeInHierarchy)
                    BrakeLights.SetActive(false);
            }
        }


    }
}
