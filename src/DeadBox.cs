/*
 * Turns off the light once the smoke particle system has stopped, checking every frame.
 */
using UnityEngine;

public class DeadBox : MonoBehaviour {
    [SerializeField]
    private ParticleSystem smoke;

    [SerializeField]
    private Light mLight;

    void Update()
    {
        if (smoke.isStopped)
        {
            mLight.enabled = false;
        }
    }
}
