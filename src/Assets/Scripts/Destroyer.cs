/*
 * Hands the parent of any Car1- or CarSide-tagged collider entering this trigger to
 * CarGarage.DestroyCar; other tags are ignored.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {

    void Start ()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Car1")
        {
            CarGarage.carGarage.DestroyCar(other.transform.parent.gameObject);
        }
        else if (other.gameObject.tag == "CarSide")
        {
            CarGarage.carGarage.DestroyCar(other.transform.parent.gameObject);
        }
    }
}
