using UnityEngine;

/// <summary>
/// Placed on each career level: its kind, objectives, vehicle slots (one for each vehicle number),
/// parking spots in the order they are taken, and end camera.
/// </summary>
public class LevelViewModel_Handler : ChalangeModehandler {

	public bool isVehicleLevel;
	public bool isPlaneLevel;
	public string[] secObjective;
	public GameObject[] VehicleNo;
	public GameObject[] parkingSpots;
	public GameObject levelCompleteCam;
	public bool simulatorHandling;

	int parkingIndex;
	Vector3 startPosition, startAngles;

	void Start ()
	{
		// Only the chosen vehicle's slot shows; its start pose is kept for ResetCar.
		for (int i = 0; i < VehicleNo.Length; i++) {
			VehicleNo [i].SetActive (i == GameConstant.vehicleNo);
		}
		startPosition = CurrentVehicle ().transform.position;
		startAngles = CurrentVehicle ().transform.eulerAngles;
	}

	GameObject CurrentVehicle ()
	{
		return VehicleNo [GameConstant.vehicleNo];
	}

	public void NextParking ()
	{
		parkingIndex++;
		parkingSpots [parkingIndex].SetActive (true);
	}

	public void ResetCar ()
	{
		CurrentVehicle ().transform.position = startPosition;
		CurrentVehicle ().transform.eulerAngles = startAngles;
	}

	public void SwitchSImulator ()
	{
		simulatorHandling = true;
	}

	public void SwitchFun ()
	{
		simulatorHandling = false;
	}

	public void LevelCompleteCamActive ()
	{
		levelCompleteCam.SetActive (true);
	}
}
