using UnityEngine;

/// <summary>
/// Marks a car that ParkingSpot counts.
/// </summary>
public class CarDistCalculator : MonoBehaviour {
}
