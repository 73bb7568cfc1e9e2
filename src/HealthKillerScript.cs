using UnityEngine;

/// <summary>
/// Destroys any health pickup whose collider enters this trigger. Arrow modifiers are left alone.
/// </summary>
public class HealthKillerScript : MonoBehaviour {

    // Collider en contact avec le Collider de la cible
    private void OnTriggerEnter(Collider other)
    {
        // On joue l'explosion
        if (other.GetComponentInParent<HealthDonnorScript>())
        {
            other.GetComponentInParent<HealthDonnorScript>().Die();
        }
    }

}
