/*
 * Hides the parent object when RemoveMe is called; nothing here destroys it.
 */
using UnityEngine;

public class DestroyPowerUp : MonoBehaviour {

    void RemoveMe()
    {
        transform.parent.gameObject.SetActive(false);
    }


}
