/*
 * Deactivates its own game object in Awake when a new AgeGateManager's IsOfAge is false.
 */
using UnityEngine;

    public class AgeRestrictedButton : MonoBehaviour
    {
        void Awake()
        {
            AgeGateManager ageGate = new AgeGateManager();
            if (ageGate.IsOfAge == false)
            {
                gameObject.SetActive( false);
            }
        }
    }
