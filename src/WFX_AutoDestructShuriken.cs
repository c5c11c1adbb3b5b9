using UnityEngine;
using System.Collections;

/// <summary>
/// Used with Particle Systems, automatically destroying their GameObject when their particles are all dead.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class WFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        // Restarts polling on each enable, so an effect that was only deactivated checks again
        // when reused.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            // Checks every 0.5 s; true includes child particle systems.
            if (!this.GetComponent<ParticleSystem>().IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                    this.gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(gameObject);
                break;
            }
        }
    }
}
