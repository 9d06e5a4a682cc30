/*
 * Runs a menu where the player browses cars, bikes, planes and trucks, spends XP saved in
 * PlayerPrefs to unlock them, and picks one into GameConstant before leaving the menu. Each
 * category keeps its own model index (carNo, bikeNo, planeNo, truckNo) and a select-button index,
 * and the two move together on next and back. Each step hides the old select button and calls the
 * category's Check method, which shows either the select button or a locked dialog with the price.
 * It then starts a short coroutine that shows only the chosen model and the arrows that still lead
 * somewhere. Unlock state lives in PlayerPrefs keys made from a prefix and a one-based number, so
 * index 0 reads unLockCar1. XP purchases, rewarded videos, store purchases and rewards all write
 * these same keys and the shared XP value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Implements the purchase and rewarded-video interfaces, and passes itself as the listener to
/// AdsUtility.showRewardedVideo and to PurchaseItem.
/// </summary>
public class VehicleSelection : MonoBehaviour , IGSSInAppPurchases,RewardedVideoListenrer {
		/// <summary>
		/// Arrow buttons per category; the wait coroutines hide the left one at index 0 and the
		/// right one at the category's last index.
		/// </summary>
		public GameObject left,right,left_bike,right_bike,left_plane,right_plane,left_truck,right_truck;
		/// <summary>
		/// Model roots per category, indexed by the matching index field; the first child of each
		/// root is the part switched on when that model is chosen.
		/// </summary>
		public GameObject[] cars;
		public GameObject[] bikes;
		public GameObject[] planes;
		public GameObject[] trucks;
		public GameObject main_menu_screen;
		public GameObject levelselection;
		public GameObject truckselection;
		public GameObject modeSelection;	
		public GameObject modeSelection2;	
		public GameObject freeModeScreen;	
		/// <summary>
		/// These counters change only in the next and back handlers; the shown model is picked by
		/// carNo and the other index fields instead.
		/// </summary>
		int counter;
		int counter_bike;
		int counter_plane;
		int counter_truck;
		public Text XPText;
		public GameObject Lockeddialoge,Bike_Lockeddialoge,Plane_Lockeddialoge,Truck_Lockeddialoge;
		/// <summary>
		/// Current model per category, kept in 0..3 for cars and bikes and 0..2 for planes and
		/// trucks by the next and back handlers; Awake resets all of them to 0.
		/// </summary>
		public int carNo,bikeNo,planeNo,truckNo;
		/// <summary>
		/// Index into the matching select-button array. It starts at 0 with the model index and
		/// moves with it on every step, so both stay equal and each button array needs as many
		/// entries as that index can reach.
		/// </summary>
		public int SelectButtonIndex,Bike_SelectButtonIndex,Plane_SelectButtonIndex,Truck_SelectButtonIndex;
		/// <summary>
		/// XP price per model, indexed by the category index; cars and bikes need at least four
		/// entries, planes and trucks three.
		/// </summary>
		public int[] xps;
		public int[] xps_bike;
		public int[] xps_plane;
		public int[] xps_truck;
		public Text buyText,buyText_bike,buyText_Plane,buyText_Truck;
		public GameObject []  CarSelectButtons;
		public GameObject []  BikeSelectButtons;
		public GameObject []  PlaneSelectButtons;
		public GameObject []  TruckSelectButtons;
		public GameObject  carParent;
		public GameObject  bikeParent;
		public GameObject  planeParent;
		public GameObject  truckParent;
		public GameObject  carControls;
		public GameObject  bikeControls;
		public GameObject  planeControls;
		public GameObject  truckControls;
		/// <summary>
		/// Set to each model array's length in Awake.
		/// </summary>
		int backcountercar,backcounterbike,backcounterplane,backcountertruck;

    public Texture[] carTextures,greycarTextures,bikeTexture,truckTexture,planeTexture; 		
		public Material carMaterial,greycarMaterial,bikeMaterial,truckMaterial,planeMaterial; 	

		// for inapp
		public GameObject notEnoughCash;

		public GameObject unlockButton_cars,unlockButton_bikes,unlockButton_planes,unlockButton_trucks;
		public Button unlockButton_cars_Inapp,unlockButton_bikes_Inapp,unlockButton_planes_Inapp,unlockButton_trucks_Inapp;

		public GameObject liveMenu;
		public GameObject city;

		public string achievment;

		#region mechanics Changes

		/// <summary>
		/// Subscribes to the static sign-in events only while enabled; OnDisable removes the same
		/// handlers so a disabled or destroyed menu is not called back.
		/// </summary>
		private void OnEnable() {
			GoogleGameCenter.OnSignInSuccessEvent += OnSignInEventSuccess;
			GoogleGameCenter.OnSignInFailEvent += OnSignInEventFail;
		}

		private void OnDisable() {
			GoogleGameCenter.OnSignInSuccessEvent -= OnSignInEventSuccess;
			GoogleGameCenter.OnSignInFailEvent -= OnSignInEventFail;
		}

		/// <summary>
		/// Adds 200 XP to the stored total and saves it; unlike the other XP displays this one uses
		/// plain ToString, so no group separators appear.
		/// </summary>
		public void RewardedVideoComplete()
		{
			int XP_tem;
			XP_tem = PlayerPrefs.GetInt ("XP", 0);
			XP_tem=XP_tem + 200;
			XPText.text="   "+ XP_tem.ToString ();
			PlayerPrefs.SetInt ("XP", XP_tem);

		}

		/// <summary>
		/// Hands this component to AdsUtility as the listener for the rewarded video.
		/// </summary>
		public void showRewardedAd(){
			AdsUtility.showRewardedVideo (this);
		}
		#endregion mechanics Changes

		[Header("######### Other Important Variables Stuff #########")]
		public bool stop;

		// Use this for initialization
		void Awake () {
			// Starting every category at its first model with both index fields at 0 makes each
			// model index and its button index equal from the start.
			carNo = 0;
			bikeNo = 0;
			planeNo = 0;
			truckNo = 0;
			SelectButtonIndex = 0;
			Bike_SelectButtonIndex = 0;
			Plane_SelectButtonIndex = 0;
			Truck_SelectButtonIndex = 0;



			#region mechanics Changes

			// Marks the first model of each category unlocked on every load, so there is always
			// one choice per category whatever was saved before.
			PlayerPrefs.SetInt ("unLockCar1", 1);
			PlayerPrefs.SetInt ("unLockBike1", 1);
			PlayerPrefs.SetInt ("unLockPlane1", 1);
			PlayerPrefs.SetInt ("unLockTruck1", 1);
			int XP_tem;
			XP_tem = PlayerPrefs.GetInt ("XP", 0);
			// The n0 format prints the number with the current culture's group separators and no
			// decimals, e.g. 12345 as 12,345 in an English culture.
			XPText.text="   "+ XP_tem.ToString("n0");
         
            // Also marks cars 1 and 2 unlocked, so car indexes 0 and 1 never show the lock dialog.
            for (int i = 0; i <2; i++)
			{
				PlayerPrefs.SetInt("unLockCar" + (i + 1), 1);
			}

			// The Check calls run after the unlock keys are written, so each first model shows its
			// select button instead of the lock dialog.
			CheckCar (carNo);
			backcountercar = cars.Length;

			CheckBike (bikeNo);
			backcounterbike = bikes.Length;

			CheckPlane (planeNo);
			backcounterplane = planes.Length;

			CheckTruck (truckNo);
			backcountertruck = trucks.Length;

			#endregion mechanics Changes

			// inapps
			InAppButtons_Check();
		}

		#region mechanics Changes
		/// <summary>
		/// Shows only the car parent and car controls and hides the other three; the three sibling
		/// methods do the same for their own category, so after any of them exactly one category is
		/// visible.
		/// </summary>
		public void CarsActive()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
        carParent.SetActive (true);
			bikeParent.SetActive (false);
			planeParent.SetActive (false);
			truckParent.SetActive (false);

			carControls.SetActive (true);
			bikeControls.SetActive (false);
			planeControls.SetActive (false);
			truckControls.SetActive (false);
		}

		public void BikesActive()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
        bikeParent.SetActive (true);
			carParent.SetActive (false);
			planeParent.SetActive (false);
			truckParent.SetActive (false);

			carControls.SetActive (false);
			bikeControls.SetActive (true);
			planeControls.SetActive (false);
			truckControls.SetActive (false);
		}

		public void PlanesActive()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
        planeParent.SetActive (true);
			bikeParent.SetActive (false);
			carParent.SetActive (false);
			truckParent.SetActive (false);

			carControls.SetActive (false);
			bikeControls.SetActive (false);
			planeControls.SetActive (true);
			truckControls.SetActive (false);
		}

		public void TrucksActive()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
        bikeParent.SetActive (false);
			carParent.SetActive (false);
			planeParent.SetActive (false);
			truckParent.SetActive (true);

			carControls.SetActive (false);
			bikeControls.SetActive (false);
			planeControls.SetActive (false);
			truckControls.SetActive (true);
		}

		#endregion mechanics Changes

		#region CarSelection Changes
		/// <summary>
		/// Shows the select button when the car at the given index is unlocked, otherwise the lock
		/// dialog with its price; the button is picked by SelectButtonIndex, which matches carNo
		/// because the two move together.
		/// </summary>
		public void CheckCar(int carNo)
		{
			#region mechanics Changes
			if (PlayerPrefs.GetInt ("unLockCar" + (carNo + 1), 0) == 1) {
				Lockeddialoge.SetActive (false);
				CarSelectButtons [SelectButtonIndex].SetActive (true);
            // For unlocked cars 0 and 1 the buy text is set to xps[0]; for an unlocked car 2 or 3
            // the text keeps whatever price was last written.
            if (carNo < 2)
            {
					buyText.text = xps [0].ToString ();
            }
        } 
			else {
				buyText.text = xps [carNo].ToString ();
				Debug.Log ("price carNo " + carNo + " " + xps [carNo]);
				Lockeddialoge.SetActive (true);
				CarSelectButtons [SelectButtonIndex].SetActive (false);
			}
			#endregion mechanics Changes
		}

		/// <summary>
		/// Hides the current select button first, because CheckCar only turns on the button for the
		/// new index; at carNo 3 the index stays put and the same car is checked again.
		/// </summary>
		public void OnNextButton()
		{
			#region mechanics Changes
			CarSelectButtons[SelectButtonIndex].SetActive (false);
			if (carNo < 3) {
				carNo++;
				SelectButtonIndex++;
			}
			CheckCar (carNo);


		if (counter == cars.Length-1) {
				counter=-1;
		}
		// The coroutine is started by its name string, so renaming wait means changing this string
		// too.
		StartCoroutine ("wait");
		#endregion mechanics Changes
		}

		/// <summary>
		/// Mirror of OnNextButton: at carNo 0 the index stays 0 and the same car is rechecked.
		/// </summary>
		public void OnBackButton()
		{
			#region mechanics Changes
			CarSelectButtons[SelectButtonIndex].SetActive (false);
			if (carNo > 0) {
				carNo--;
				SelectButtonIndex--;
			}
			CheckCar (carNo);
			// counter goes from 0 up to the array length and then drops by one while it is above
			// 3; for four cars it goes 0, 4, then 3.
			if (counter == 0) {
			counter = cars.Length;
			}
				if (counter > 3) {
				counter--;

			}
		StartCoroutine ("wait");
		#endregion mechanics Changes
		}

		/// <summary>
		/// Waits 0.1 s after the slide sound and only then reads carNo, so after quick taps the
		/// latest index is the one shown.
		/// </summary>
		IEnumerator wait()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.slidingClickSound ();
		}

		yield return new WaitForSeconds (0.1f);

			// Turns off the first child of every car, then turns on only the one for carNo, so
			// exactly one model is visible.
			for(int i=0;i<cars.Length;i++)
			{
				cars[i].transform.GetChild(0).gameObject.SetActive(false);
			}

			cars[carNo].transform.GetChild(0).gameObject.SetActive(true);

			// The right arrow hides at index 3 and the left at 0, the same limits the next and
			// back handlers use.
			if(carNo==3)
			{
				right.SetActive(false);
			}
			else
			{
				right.SetActive(true);
			}
			if(carNo==0)
			{
				left.SetActive(false);
			}
			else
			{
				left.SetActive(true);
			}
			
		}

		/// <summary>
		/// Maps the chosen index to a texture slot: 0 and 2 set the red texture to 0 and 1, while 1
		/// and 3 set the grey texture to 0 and 1. Any other value leaves the textures and
		/// vehicle_no unchanged.
		/// </summary>
		public void SelectButton(int vehicle)
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
			if (vehicle == 0) {
				GameConstant.Red_carTexture_no = 0;
				GameConstant.vehicle_no = vehicle;
			} else if (vehicle == 2) {
				GameConstant.Red_carTexture_no = 1;
				GameConstant.vehicle_no = vehicle;
			} else if (vehicle == 1) {
				GameConstant.Grey_carTexture_no = 0;
				GameConstant.vehicle_no = vehicle;
			} else if (vehicle == 3) {
				GameConstant.Grey_carTexture_no = 1;
				GameConstant.vehicle_no = vehicle;
			}
			Debug.Log("vehicle" + GameConstant.vehicle_no);

			// In free mode, starts car mode through the Menus_Script_Handler on this same
			// GameObject and clears the flag. Otherwise it hides this screen and shows the main
			// menu, the live menu and the city.
			if (GameConstant.isFreeMod) {
			this.gameObject.GetComponent<Menus_Script_Handler>().CarMode();
				GameConstant.isFreeMod = false;
			} else {
				truckselection.SetActive (false);
				main_menu_screen.SetActive (true);
				liveMenu.SetActive (true);
				city.SetActive (true);
			}
	}

		public void BackButton()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
			// Free mode returns to the second mode screen and clears the flag; otherwise the same
			// main-menu objects as in SelectButton are restored.
			if (GameConstant.isFreeMod) {
				truckselection.SetActive (false);
				modeSelection2.SetActive (true);
				GameConstant.isFreeMod = false;
			} else {
				truckselection.SetActive (false);
				main_menu_screen.SetActive (true);
				city.SetActive (true);
				liveMenu.SetActive (true);
			}
	}
		#endregion CarSelection Changes

		#region Purchase

		/// <summary>
		/// Spends XP on the car at carNo when the saved XP is at least its price. For example, 500
		/// XP and a price of 300 saves 200, sets unLockCarN with N = carNo + 1, and swaps the lock
		/// dialog for the select button. With less XP nothing is saved and the notice shows.
		/// </summary>
		public void BuyButtonClicked()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
			int XP_tem;
			XP_tem = PlayerPrefs.GetInt ("XP", 0);


			if (XP_tem >= xps [carNo]) {
				XP_tem = XP_tem - xps [carNo];
				Lockeddialoge.SetActive (false);
				CarSelectButtons[SelectButtonIndex].SetActive (true);

				PlayerPrefs.SetInt ("unLockCar" + (carNo + 1), 1);
				PlayerPrefs.SetInt ("XP", XP_tem);
				// The label is refreshed from the value just saved in PlayerPrefs.
				XPText.text = " " + PlayerPrefs.GetInt ("XP", 0).ToString ("n0");

			} else {
				StartCoroutine (NotEnoughCash ());
			}
	}

		/// <summary>
		/// Shows the not-enough-cash notice for three seconds, then hides it; all four buy methods
		/// use it.
		/// </summary>
		IEnumerator NotEnoughCash()
		{
			notEnoughCash.SetActive (true);

			yield return new WaitForSeconds (3f);

			notEnoughCash.SetActive (false);
		}

		/// <summary>
		/// Gives the same 200 XP as RewardedVideoComplete, but shows the total with n0 formatting.
		/// </summary>
		public void onRewardedVideoAdShownEvent()
		{
			int XP_tem;
			XP_tem = PlayerPrefs.GetInt ("XP", 0);
			XP_tem = XP_tem + 200;
			PlayerPrefs.SetInt ("XP", XP_tem);
			XPText.text = "   " + XP_tem.ToString ("n0");
		}

		#endregion

		#region Bikes Changes
		/// <summary>
		/// Works like CheckCar for bikes, but leaves the price text alone for unlocked bikes.
		/// </summary>
		public void CheckBike(int bikeNo)
		{
			#region mechanics Changes
			if (PlayerPrefs.GetInt ("unLockBike" + (bikeNo + 1), 0) == 1) {
				Bike_Lockeddialoge.SetActive (false);
				BikeSelectButtons [Bike_SelectButtonIndex].SetActive (true);
			}else {
				buyText_bike.text = xps_bike [bikeNo].ToString ();

				Bike_Lockeddialoge.SetActive (true);
				BikeSelectButtons [Bike_SelectButtonIndex].SetActive (false);
			}
		}

		/// <summary>
		/// The bike index stops at 3, so bikes, BikeSelectButtons and xps_bike need four entries.
		/// </summary>
		public void OnNextButton_Bikes()
		{

		BikeSelectButtons[Bike_SelectButtonIndex].SetActive (false);
			if (bikeNo < 3) {
				bikeNo++;
				Bike_SelectButtonIndex++;
			}
			CheckBike (bikeNo);

			if(counter_bike==bikes.Length-1)
			{
				counter_bike=-1;
			}
			StartCoroutine ("wait_Bikes");
		}

		public void OnBackButton_Bikes()
		{
		BikeSelectButtons[Bike_SelectButtonIndex].SetActive (false);
			if (bikeNo > 0) {
				bikeNo--;
				Bike_SelectButtonIndex--;
			}
			CheckBike (bikeNo);
			if(counter_bike==0)
			{
				counter_bike=bikes.Length;
			}
				if (counter_bike > 3) {
				counter_bike--;
			}
			#endregion mechanics Changes
			StartCoroutine ("wait_Bikes");
		}

		/// <summary>
		/// Started by name from the bike handlers; it shows only the bike at bikeNo and hides the
		/// arrows at bike 0 and 3.
		/// </summary>
		IEnumerator wait_Bikes()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.slidingClickSound ();
		}
		yield return new WaitForSeconds (0.1f);

			for(int i=0;i<bikes.Length;i++)
			{
				bikes[i].transform.GetChild(0).gameObject.SetActive(false);
			}

			bikes[bikeNo].transform.GetChild(0).gameObject.SetActive(true);
			
			if(bikeNo==3)
			{
				right_bike.SetActive(false);
			}
			else
			{
				right_bike.SetActive(true);
			}
			if(bikeNo==0)
			{
				left_bike.SetActive(false);
			}
			else
			{
				left_bike.SetActive(true);
			}
		}

		/// <summary>
		/// Same XP purchase as BuyButtonClicked, using bike prices and unLockBike keys.
		/// </summary>
		public void Bike_BuyButtonClicked()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
			int XP_tem;
			XP_tem = PlayerPrefs.GetInt ("XP", 0);

			if (XP_tem >= xps_bike [bikeNo]) {
				XP_tem = XP_tem - xps_bike [bikeNo];
				Bike_Lockeddialoge.SetActive (false);
				BikeSelectButtons [Bike_SelectButtonIndex].SetActive (true);
				PlayerPrefs.SetInt ("unLockBike" + (bikeNo + 1), 1);
				PlayerPrefs.SetInt ("XP", XP_tem);
				XPText.text = " " + PlayerPrefs.GetInt ("XP", 0).ToString ("n0");

			} else {
				StartCoroutine (NotEnoughCash ());

			}

	}

		/// <summary>
		/// Marks bikes 1 and 2 and the current bike unlocked and shows its select button; no XP is
		/// read or spent.
		/// </summary>
		public void Bike_Rewawd()
		{
		for (int i = 0; i < 2; i++) {
			PlayerPrefs.SetInt ("unLockBike" + (i + 1), 1);
		}
		Bike_Lockeddialoge.SetActive (false);
		BikeSelectButtons [Bike_SelectButtonIndex].SetActive (true);
		PlayerPrefs.SetInt ("unLockBike" + (bikeNo + 1), 1);
		}

		/// <summary>
		/// Marks cars 1 to 3 and the current car unlocked, so the current car is always selectable
		/// afterwards; no XP changes.
		/// </summary>
		public void car_Rewawd()
		{
		for (int i = 0; i < 3; i++) {
			PlayerPrefs.SetInt ("unLockCar" + (i + 1), 1);
		}
		Lockeddialoge.SetActive (false);
		CarSelectButtons [SelectButtonIndex].SetActive (true);
		PlayerPrefs.SetInt ("unLockCar" + (carNo + 1), 1);
		}

		#endregion

		#region bikeSelection Changes
		/// <summary>
		/// Stores the same index as both bike number and bike texture, then leaves the menu as
		/// SelectButton does, going through BikeMode in free mode.
		/// </summary>
		public void Bike_SelectButton(int bike)
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		GameConstant.bike_no = bike;
		GameConstant.Bike_Texture_no = bike;

		Debug.Log("Bike" + bike);

		if (GameConstant.isFreeMod) {
			this.gameObject.GetComponent<Menus_Script_Handler>().BikeMode();
			GameConstant.isFreeMod = false;
		} else {
			truckselection.SetActive (false);
			main_menu_screen.SetActive (true);
			liveMenu.SetActive (true);
			city.SetActive (true);

		}

		GameConstant.Bike_Texture_no = bike;

	}
		#endregion 

	#region Plane Changes
		/// <summary>
		/// Plane version of CheckCar, without the price reset for unlocked models.
		/// </summary>
		public void CheckPlane(int planeNo)
		{
			#region mechanics Changes
			if (PlayerPrefs.GetInt ("unLockPlane" + (planeNo + 1), 0) == 1) {
				Plane_Lockeddialoge.SetActive (false);
				PlaneSelectButtons [Plane_SelectButtonIndex].SetActive (true);
			} else {
				buyText_Plane.text = xps_plane [planeNo].ToString ();

				Plane_Lockeddialoge.SetActive (true);
				PlaneSelectButtons [Plane_SelectButtonIndex].SetActive (false);
			}
			#endregion mechanics Changes
		}
	
		/// <summary>
		/// The plane index stops at 2, so three entries cover every plane array indexed by it.
		/// </summary>
		public void OnNextButton_Planes()
		{
			#region mechanics Changes
		PlaneSelectButtons[Plane_SelectButtonIndex].SetActive (false);
			if (planeNo < 2)
			{
				planeNo++;
				Plane_SelectButtonIndex++;
			}
			CheckPlane (planeNo);
			if(counter_plane==planes.Length-1)
			{
				counter_plane=-1;
			}
			StartCoroutine ("wait_Planes");
			#endregion mechanics Changes
		}

	public void OnBackButton_Planes()
	{
		#region mechanics Changes
		PlaneSelectButtons[Plane_SelectButtonIndex].SetActive (false);
		if (planeNo > 0) {
			planeNo--;
			Plane_SelectButtonIndex--;
		}
		CheckPlane (planeNo);
		if (counter_plane == 0) {
			counter_plane=planes.Length;
		}

		if (counter_plane > 2) {
			counter_plane--;
		}

		StartCoroutine ("wait_Planes");
		#endregion mechanics Changes
	}

		/// <summary>
		/// Started by name from the plane handlers; the right arrow hides at index 2, the plane
		/// maximum.
		/// </summary>
		IEnumerator wait_Planes()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.slidingClickSound ();
		}
		yield return new WaitForSeconds (0.1f);

			for(int i=0;i<planes.Length;i++)
			{
				planes[i].transform.GetChild(0).gameObject.SetActive(false);
			}

			planes[planeNo].transform.GetChild(0).gameObject.SetActive(true);
			
			if(planeNo==2)
			{
				right_plane.SetActive(false);
			}
			else
			{
				right_plane.SetActive(true);
			}
			if(planeNo==0)
			{
				left_plane.SetActive(false);
			}
			else
			{
				left_plane.SetActive(true);
			}
		}

		/// <summary>
		/// Same XP purchase as the car version, using plane prices and unLockPlane keys; this one
		/// plays no click sound.
		/// </summary>
		public void Plane_BuyButtonClicked()
		{
			int XP_tem;
			XP_tem = PlayerPrefs.GetInt ("XP", 0);
			if (XP_tem >= xps_plane [planeNo]) {
			XP_tem = XP_tem - xps_plane [planeNo];
				Plane_Lockeddialoge.SetActive (false);
				PlaneSelectButtons [Plane_SelectButtonIndex].SetActive (true);
				PlayerPrefs.SetInt ("unLockPlane" + (planeNo + 1), 1);
				PlayerPrefs.SetInt ("XP", XP_tem);
				XPText.text = " " + PlayerPrefs.GetInt ("XP", 0).ToString ("n0");

			} else {
				StartCoroutine(NotEnoughCash());

			}

		}

	/// <summary>
	/// Stores the index as plane number and plane texture, then leaves the menu, going through
	/// PlaneMode in free mode.
	/// </summary>
	public void Plane_SelectButton(int plane)
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		GameConstant.plane_no = plane;
		GameConstant.Plane_Texture_no = plane;

		if (GameConstant.isFreeMod) {
			this.gameObject.GetComponent<Menus_Script_Handler>().PlaneMode();
			GameConstant.isFreeMod = false;
		} else {
			truckselection.SetActive (false);
			main_menu_screen.SetActive (true);
			liveMenu.SetActive (true);
			city.SetActive (true);

		}
			
		GameConstant.Plane_Texture_no = plane;
	}


		#endregion 

		#region TruckChanges
		/// <summary>
		/// Truck version of CheckCar, without the price reset for unlocked models.
		/// </summary>
		public void CheckTruck(int truckNo) {

			#region mechanics Changes
			if (PlayerPrefs.GetInt ("unLockTruck" + (truckNo + 1), 0) == 1) {
				Truck_Lockeddialoge.SetActive (false);
				TruckSelectButtons [Truck_SelectButtonIndex].SetActive (true);
			} else {
				buyText_Truck.text = xps_truck [truckNo].ToString ();

				Truck_Lockeddialoge.SetActive (true);
				TruckSelectButtons [Truck_SelectButtonIndex].SetActive (false);
			}
			#endregion mechanics Changes
		}

		/// <summary>
		/// The truck index stops at 2, as for planes, so three truck entries are enough.
		/// </summary>
		public void OnNextButton_Truck()
		{
			#region mechanics Changes
			TruckSelectButtons[Truck_SelectButtonIndex].SetActive (false);
			if (truckNo < 2)
			{
				truckNo++;
				Truck_SelectButtonIndex++;
			}
			CheckTruck (truckNo);
			if(counter_truck==trucks.Length-1)
			{
				counter_truck=-1;
			}
			StartCoroutine ("wait_Truck");
			#endregion mechanics Changes
		}

		public void OnBackButton_Truck()
		{
			#region mechanics Changes
			TruckSelectButtons[Truck_SelectButtonIndex].SetActive (false);
			if (truckNo > 0) {
				truckNo--;
				Truck_SelectButtonIndex--;
			}
			CheckTruck (truckNo);
			if (counter_truck == 0) {
			counter_truck=trucks.Length;
			}

			if (counter_truck > 2) {
				counter_truck--;
			}
			StartCoroutine ("wait_Truck");
			#endregion mechanics Changes
			
		}

		/// <summary>
		/// Started by name from the truck handlers; the right arrow hides at index 2.
		/// </summary>
		IEnumerator wait_Truck()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.slidingClickSound ();
		}
		yield return new WaitForSeconds (0.1f);

			for(int i=0;i<trucks.Length;i++)
			{
				trucks[i].transform.GetChild(0).gameObject.SetActive(false);
			}

			trucks[truckNo].transform.GetChild(0).gameObject.SetActive(true);
			
			if(truckNo==2)
			{
				right_truck.SetActive(false);
			}
			else
			{
				right_truck.SetActive(true);
			}
			if(truckNo==0)
			{
				left_truck.SetActive(false);
			}
			else
			{
				left_truck.SetActive(true);
			}
		}

		/// <summary>
		/// Same XP purchase as the car version, using truck prices and unLockTruck keys.
		/// </summary>
		public void Truck_BuyButtonClicked()
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
			int XP_tem;
			XP_tem = PlayerPrefs.GetInt ("XP", 0);
			if (XP_tem >= xps_truck [truckNo]) {
				XP_tem = XP_tem - xps_truck [truckNo];
				Truck_Lockeddialoge.SetActive (false);
				TruckSelectButtons [Truck_SelectButtonIndex].SetActive (true);
				PlayerPrefs.SetInt ("unLockTruck" + (truckNo + 1), 1);
				PlayerPrefs.SetInt ("XP", XP_tem);
				XPText.text = " " + PlayerPrefs.GetInt ("XP", 0).ToString ("n0");

			} else {
				StartCoroutine(NotEnoughCash());

			}
		}

		/// <summary>
		/// Truck number and truck texture take the same index; free mode goes through TruckMode.
		/// </summary>
		public void Truck_SelectButton(int truck)
		{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		GameConstant.truck_no = truck;
		GameConstant.Truck_Texture_no = truck;
		GameConstant.Truck_Texture_no = truck;

		if (GameConstant.isFreeMod) {
			this.gameObject.GetComponent<Menus_Script_Handler>().TruckMode();
			GameConstant.isFreeMod = false;
		} else {
			truckselection.SetActive (false);
			main_menu_screen.SetActive (true);
			liveMenu.SetActive (true);
			city.SetActive (true);

		}
	}
		#endregion 


		//******************************************InApp******************************************************//
		#region InApp
	public void PurchaseFailed(string Id)
	{

	
		// Compares the failed ID against the first four SKU entries and only logs; nothing is
		// changed when a purchase fails.
		if (PELDERIXInAppPurchases.instance.SKUS [0].ID.Equals (Id)) {
			Debug.Log ("######################## Remove Ads InApp Canceled ###########################");
		}

		if (PELDERIXInAppPurchases.instance.SKUS [1].ID.Equals (Id)) {
			Debug.Log ("######################## Unlock All(Levels) InApp Canceled ###########################");
		}

		if (PELDERIXInAppPurchases.instance.SKUS [2].ID.Equals (Id)) {
			Debug.Log ("######################## Unlock All(challange Levels) InApp Canceled ###########################");
		}

		if (PELDERIXInAppPurchases.instance.SKUS [3].ID.Equals (Id)) {
			Debug.Log ("######################## Unlock All(Everything) InApp Canceled ###########################");
		}
	}

	/// <summary>
	/// SKU entries 5 to 8 each map to one category unlock: 5 cars, 6 bikes, 7 planes, 8 trucks.
	/// Each check is separate, so an ID that matches none of them changes nothing.
	/// </summary>
	public void PurchaseSuccessful(string Id)
	{
		if (Id.Equals (PELDERIXInAppPurchases.instance.SKUS [5].ID)) {

			UnlockAllCarMech ();
		}

		if (Id.Equals (PELDERIXInAppPurchases.instance.SKUS [6].ID)) {

			UnlockAllBikeMech ();
		}
		if (Id.Equals (PELDERIXInAppPurchases.instance.SKUS [7].ID)) {

			UnlockAllPlaneMech ();
		}

		if (Id.Equals (PELDERIXInAppPurchases.instance.SKUS [8].ID)) {

			UnlockAllTruckMech ();
		}
	}

	public void handlerIAPItem(string id)
	{
		// Passes this component, which implements IGSSInAppPurchases, as the receiver for the
		// purchase.
		PELDERIXInAppPurchases.PurchaseItem (id, this);
	}

	/// <summary>
	/// These button handlers only start the store purchase; unlocking happens later in
	/// PurchaseSuccessful.
	/// </summary>
	public void UnlockAllCars()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS [5].ID);
	}

	public void UnlockAllBikes()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS [6].ID);
	}

	public void UnlockAllPlanes()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS [7].ID);
	}

	public void UnlockAllTrucks()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS [8].ID);
	}

	/// <summary>
	/// Marks cars 1 to 4 unlocked, hides the lock dialog and the unlock-all button, then reports
	/// the achievement.
	/// </summary>
	public void UnlockAllCarMech()
	{

		Lockeddialoge.SetActive (false);
		unlockButton_cars.SetActive (false);
			for (int i = 0; i < 4; i++) {
		

					PlayerPrefs.SetInt ("unLockCar" + (i + 1), 1);
				}

		// The id is kept in a field so that, when the player is not signed in,
		// OnSignInEventSuccess can send it after beginSignIn succeeds.
		achievment = GoogleGameCenter.achievement_unlock_vehicle;
				if (GoogleGameCenter.isSignedIn ()) {
					GoogleGameCenter.unlockAchievement (achievment);
				} else {
					GoogleGameCenter.beginSignIn ();
				}
	}

	/// <summary>
	/// Bikes use four keys like cars; planes and trucks below use three.
	/// </summary>
	public void UnlockAllBikeMech()
	{

		for (int i = 0; i < 4; i++) {
			PlayerPrefs.SetInt("unLockBike" + (i + 1), 1);
		}
		Bike_Lockeddialoge.SetActive (false);
		unlockButton_bikes.SetActive (false);
	}

	public void UnlockAllPlaneMech()
	{

		for (int i = 0; i < 3; i++) {
			PlayerPrefs.SetInt("unLockPlane" + (i + 1), 1);
		
			}
		Plane_Lockeddialoge.SetActive (false);
		unlockButton_planes.SetActive (false);
	}

	public void UnlockAllTruckMech()
	{
		for (int i = 0; i < 3; i++) {
			PlayerPrefs.SetInt("unLockTruck" + (i + 1), 1);
		
			}
		Truck_Lockeddialoge.SetActive (false);
		unlockButton_trucks.SetActive (false);
	}

	#endregion

	#region mechanics Changes

	/// <summary>
	/// Sends the id held in achievment, which UnlockAllCarMech sets before it starts sign-in.
	/// </summary>
	public void OnSignInEventSuccess() {
		GoogleGameCenter.unlockAchievement (achievment);
	}

	public void OnSignInEventFail() {
		Debug.Log ("Unable to SignIn Google Game Center:");
	}

	#endregion mechanics Changes


	/// <summary>
	/// Disables the unlock-all buttons of each category whose keys are all 1: cars 1 to 4, bikes 1
	/// to 4, trucks 1 to 3 and planes 1 to 3. Because Awake writes cars 1 and 2 and bike 1 first,
	/// the car check rests on cars 3 and 4 alone.
	/// </summary>
	public void InAppButtons_Check()
	{
		if(( PlayerPrefs.GetInt("unLockCar1", 0) == 1) &&
			( PlayerPrefs.GetInt("unLockCar2", 0) == 1) &&
			( PlayerPrefs.GetInt("unLockCar3", 0) == 1) &&
			( PlayerPrefs.GetInt("unLockCar4", 0) == 1))
		{
			unlockButton_cars.SetActive (false);
			unlockButton_cars_Inapp.interactable = false;
		}

		if(( PlayerPrefs.GetInt("unLockBike1", 0) == 1) &&
			( PlayerPrefs.GetInt("unLockBike2", 0) == 1) &&
			( PlayerPrefs.GetInt("unLockBike3", 0) == 1) &&
			( PlayerPrefs.GetInt("unLockBike4", 0) == 1))
		{
			unlockButton_bikes.SetActive (false);
			unlockButton_bikes_Inapp.interactable = false;
		}

		if(( PlayerPrefs.GetInt("unLockTruck1", 0) == 1) &&
			((PlayerPrefs.GetInt("unLockTruck2", 0) == 1)) &&
			((PlayerPrefs.GetInt("unLockTruck3", 0) == 1)) 
		  )
		{
			unlockButton_trucks.SetActive (false);
			unlockButton_trucks_Inapp.interactable = false;
		}

		if(((PlayerPrefs.GetInt("unLockPlane1", 0) == 1)) &&
			((PlayerPrefs.GetInt("unLockPlane2", 0) == 1)) &&
			((PlayerPrefs.GetInt("unLockPlane3", 0) == 1))
		  )
		{
			unlockButton_planes.SetActive (false);
			unlockButton_planes_Inapp.interactable = false;
		}
	}
}
