/*
 * Halts the parent car when a Cop-mode player enters this trigger, spreads the halt to cars
 * touching a halted car ahead, and restarts cars when the cause leaves.
 */
using UnityEngine;

public class Deceleration : MonoBehaviour {

    public Car myCar;
    Car carInFront;
    float haltTimer = -1.0f;

    void Start()
    {
        myCar = transform.parent.GetComponent<Car>();
    }

    void Update()
    {
        if (haltTimer >= 0.0f)
        {
            haltTimer += Time.deltaTime;
            if (haltTimer > 2.0f)
            {
                haltTimer = -1.0f;
                myCar.ZoomCar();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (myCar.carState == Car.CarState.Running ||
                myCar.carState == Car.CarState.Halt)
        {
            // While carsOnHold is set, touching the Deccel collider of a halted car ahead halts
            // this car too, so the stop spreads from car to car.
            if (other.gameObject.tag == "Deccel"
                && CarGarage.carGarage.carsOnHold)
            {
                carInFront = other.transform.parent.GetComponent<Car>();
                if (carInFront.carState == Car.CarState.Halt)
                {
                    myCar.HaltCar();
                }
            }

            if (other.gameObject.tag == "Player" && Player._playerManager.powerUp == Player.PowerUp.Cop)
            {
                haltTimer = -1.0f;
                CarGarage.carGarage.carsOnHold = true;
                myCar.HaltCar();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (myCar.carState == Car.CarState.Halt)
        {
            if (other.gameObject.tag == "Player")
            {
                Debug.Log("Get Ready!");
                // Update counts up from 0 and calls ZoomCar once more than 2 seconds pass; -1
                // means idle, and a Cop-mode re-entry sets it back to -1 first.
                haltTimer = 0.0f;
            }
            else if (other.gameObject.tag == "Deccel")
            {
                myCar.ZoomCar();
            }
        }
    }
}
