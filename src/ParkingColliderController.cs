/*
 * Tracks whether the car is inside the parking spot: a Player-tagged collider entering sets
 * MyPlayerProvider.ParkingSuccess, and leaving clears it.
 */
using UnityEngine;

public class ParkingColliderController : MonoBehaviour
{
    protected void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            MyPlayerProvider.Instance.ParkingSuccess = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            MyPlayerProvider.Instance.ParkingSuccess = false;
        }
    }
}
