/*
 * Runs the vehicle-selection menu, with shownId as the index into the camera positions, stats
 * panels, color pickers and rev sounds. Left and right presses move the camera along z with iTween
 * and refresh the buttons. The lock state comes from PlayerPrefs keys such as "Car3", and
 * unlocking spends coins through MyStoreHandler. The first select press on a vehicle opens its
 * color picker. A later press saves the choice and loads scene 2 after two seconds. initializeData
 * picks city or mountain scenery from the saved level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VehicleSelection_Handler : MonoBehaviour
{
    /// <summary>
    /// Index of the shown vehicle, kept within 0 to cameraLookAt_ZAxis.Length - 1 only by hiding
    /// the arrow buttons at each end; vehicle 0 is treated as always unlocked.
    /// </summary>
    public int shownId;
    /// <summary>
    /// Camera z target for each vehicle; its length sets how many vehicles can be browsed.
    /// </summary>
    public float[] cameraLookAt_ZAxis;
    public GameObject rightButton;
    public GameObject leftButton;
    public GameObject vehicleSelection_Cam;
    public GameObject selectButton;
    public GameObject carLocked;
    public GameObject unlockButton;
    public GameObject insufficientCoins;
    public GameObject videoCoins;
    public GameObject unlockCarsOnly;
    public GameObject coinBar;
    public GameObject vehicleSelectionObject;
    public bool showStats;
    public bool inColorPicker;
    /// <summary>
    /// This array and the two below are indexed by shownId, so each needs an entry for every camera
    /// position.
    /// </summary>
    public GameObject[] vehicleStats;
    public GameObject[] colorPicker;
    public GameObject[] vehicleRev;


    public GameObject mountains;
    public GameObject City;
    public int selectedLevel_Prefs;

    public Material citySkybox;
    public Material MountainSkybox;




    public void initializeData()
    {
        AdsUtility.hideBanner();
        leftRight_Button_Activity();
        selectedLevel_Prefs = PlayerPrefs.GetInt(GameConstant.currentLevelpref, 1);
        // Levels 6, 7, 9 and 10 get the city scenery and skybox, and every other level, including
        // the default 1, gets the mountains.
        if (selectedLevel_Prefs == 6 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 9 || selectedLevel_Prefs == 10)
        {
            City.SetActive(true);
            mountains.SetActive(false);
            RenderSettings.skybox = citySkybox;
        }
        else
        {
            mountains.SetActive(true);
            City.SetActive(false);
            RenderSettings.skybox = MountainSkybox;
        }
    }

    /// <summary>
    /// Refreshes the arrows and lock state for shownId; with five camera positions, shownId 4 hides
    /// the right arrow and shownId 0 hides the left.
    /// </summary>
    void leftRight_Button_Activity()
    {
        if (shownId == 0)
        {
            leftButton.SetActive(false);
            carLocked.SetActive(false);
            selectButton.SetActive(true);
            unlockButton.SetActive(false);
        }
        else
        {
            leftButton.SetActive(true);
        }

        if (shownId == cameraLookAt_ZAxis.Length - 1)
        {
            rightButton.SetActive(false);
        }
        else
        {
            rightButton.SetActive(true);
        }

        if (showStats)
        {
            showVehicleStats(shownId);
        }
        // Vehicle 0 skips the PlayerPrefs lock check because the branch above already set its
        // buttons as unlocked.
        if (shownId != 0)
        {
            checkCarUnlock();
        }
    }

    void checkCarUnlock()
    {
        // A missing key reads as 0, so every vehicle other than 0 starts locked, and its price is
        // written into the first child Text of carLocked.
        if (PlayerPrefs.GetInt("Car" + shownId, 0) == 0)
        {
            carLocked.SetActive(true);
            unlockButton.SetActive(true);
            selectButton.SetActive(false);
            carLocked.transform.GetChild(0).GetComponent<Text>().text = MyStoreHandler.myStoreInstance.returnCostOfProduct(shownId).ToString();
        }
        else
        {
            carLocked.SetActive(false);
            selectButton.SetActive(true);
            unlockButton.SetActive(false);
        }
    }

    void showVehicleStats(int vehicleId)
    {
        for (int i = 0; i < vehicleStats.Length; i++)
        {
            vehicleStats[i].SetActive(false);
        }
        // All panels are hidden first so that exactly one stats panel stays visible.
        vehicleStats[vehicleId].SetActive(true);

    }

    public void unlockCar()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Equal coins are enough: with 500 coins and a cost of 500, the balance becomes 0 and
        // "Car" + shownId is saved as 1.
        if (MyStoreHandler.myStoreInstance.getTotalCoins() >= MyStoreHandler.myStoreInstance.returnCostOfProduct(shownId))
        {
            MyStoreHandler.myStoreInstance.setTotalCoins(MyStoreHandler.myStoreInstance.getTotalCoins() - MyStoreHandler.myStoreInstance.returnCostOfProduct(shownId));
            carLocked.SetActive(false);
            selectButton.SetActive(true);
            unlockButton.SetActive(false);
            PlayerPrefs.SetInt("Car" + shownId, 1);
        }
        else
        {
            // Nothing is deducted here; only the insufficient-coins panel is shown.
            insufficientCoins.SetActive(true);
        }
    }

    /// <summary>
    /// As shown, this and notOpenStore both just play the click and close the insufficient-coins
    /// panel.
    /// </summary>
    public void openStore()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        insufficientCoins.SetActive(false);
        
    }

    public void notOpenStore()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        insufficientCoins.SetActive(false);
        
    }


    public void SelectionButtonEvent(string temp)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // The current vehicle's rev audio is turned off before shownId changes and the new one is
        // turned on after, so the sound follows the shown vehicle; any other string turns the same
        // audio off and on again.
        vehicleRev[shownId].GetComponent<AudioSource>().enabled = false;
        if (temp.Equals("Left"))
        {
            shownId--;
            leftRight_Button_Activity();
            // Only z changes, over 2 seconds, so the camera slides along a line of vehicles.
            iTween.MoveTo(vehicleSelection_Cam, new Vector3(vehicleSelection_Cam.transform.position.x, vehicleSelection_Cam.transform.position.y, cameraLookAt_ZAxis[shownId]), 2);

        }
        else if (temp.Equals("Right"))
        {
            shownId++;
            leftRight_Button_Activity();
            iTween.MoveTo(vehicleSelection_Cam, new Vector3(vehicleSelection_Cam.transform.position.x, vehicleSelection_Cam.transform.position.y, cameraLookAt_ZAxis[shownId]), 2);
        }
        vehicleRev[shownId].GetComponent<AudioSource>().enabled = true;
    }


   public void backVehicleSelection()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        vehicleSelectionObject.SetActive(false);

    }

    public void selectCurrentCar()
    {
        // The key is, for example, "Car2 Color"; it is set to 1 in the else branch, so the picker
        // opens only on the first select press for each vehicle.
        if(PlayerPrefs.GetInt("Car" + shownId+" Color",0) == 1)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            // The selection is saved both to PlayerPrefs and to GameConstant.vehicleNo, which
            // destructionProps reads during gameplay.
            PlayerPrefs.SetInt("selectedCar", shownId);
            GameConstant.vehicleNo = shownId;
            StartCoroutine(delayedSceneStart());
        }
        else
        {
            inColorPicker = true;
            leftButton.SetActive(false);
            rightButton.SetActive(false);
            videoCoins.SetActive(false);
            unlockCarsOnly.SetActive(false);
            coinBar.SetActive(false);
            selectButton.SetActive(true);
            colorPicker[shownId].SetActive(true);
            PlayerPrefs.SetInt("Car" + shownId + " Color", 1);
        }
    }

    IEnumerator delayedSceneStart()
    {
        // Hiding the select button during the two-second wait stops a second press from starting
        // another load.
        selectButton.SetActive(false);
        yield return new WaitForSeconds(2);
        Menus_Script_Handler.msh.loadingScreenObject.SetActive(true);
        SceneManager.LoadScene(2);
    }
}
