/*
 * Keeps a single audio manager alive across scenes and sends each sound to a child AudioSource
 * picked by index. Child 0 plays music, child 2 plays short effects, child 3 plays level fail or
 * complete clips, and child 4 plays rain. The sliders set the global and music volumes and save
 * them to PlayerPrefs, while the set_ methods push stored values back into the audio and the
 * sliders. Callers check _instance for null before playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager_Script : MonoBehaviour {

    /// <summary>
    /// The first instance to run Awake sets this field, and later copies destroy themselves, so it
    /// always points to the surviving manager.
    /// </summary>
    public static SoundManager_Script _instance;
    public Slider volumeSilder;
    public Slider musicSilder;
    public AudioClip mmSound;
    public AudioClip gpSound_2;
    public AudioClip gpSound;
    public AudioClip buttonClick;
    public AudioClip levelFail;
    public AudioClip levelComplete;  
    public AudioClip dingSound;
    public AudioClip blastsound;
    public AudioClip engineSound;
    public AudioClip slidingsound;
    public AudioClip doorSound;
    public AudioClip boxDrop;
    public AudioClip countdown;
    public AudioClip deathsound;
    public AudioClip planeSound;
    public AudioClip ranoutfuel;
    public AudioClip runwaybusy;

    public AudioClip rainSound;
    public AudioClip maydaysound;
    public AudioClip cashCollectSound;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            // A copy that arrives with a newly loaded scene removes itself along with its game
            // object, so the original manager and its music keep playing.
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    public void changeVolume() {
        // AudioListener.volume scales all game audio, music and effects alike, from 0 for silence
        // to 1.
        AudioListener.volume = volumeSilder.value;
        // Saved under "savedVolume" so set_AudioListinerVolume can reapply it later.
        PlayerPrefs.SetFloat("savedVolume", volumeSilder.value);
    }

    public void changeMusic_Vol() {
        // Only the music source on child 0 changes, while effects still follow the listener
        // volume.
        transform.GetChild(0).GetComponent<AudioSource>().volume = musicSilder.value;
        PlayerPrefs.SetFloat("savedMusicVolume", musicSilder.value);
        // Save music state.
    }

    /// <summary>
    /// Sets both the listener and the slider, so the UI shows the applied value.
    /// </summary>
    public void set_AudioListinerVolume(float temp) {
        AudioListener.volume = temp;
        volumeSilder.value = temp;
    }

    public void set_AudioListinerMusic(float temp)
    {
        transform.GetChild(0).GetComponent<AudioSource>().volume = temp;
        musicSilder.value = temp;
    }

    /// <summary>
    /// Swaps the clip on the music source and starts it at once.
    /// </summary>
    public void playMusic_Sound(AudioClip temp)
    {
        transform.GetChild(0).GetComponent<AudioSource>().clip = temp;
        transform.GetChild(0).GetComponent<AudioSource>().Play();
        // Every new track starts at 0.08, whatever the music slider shows, until changeMusic_Vol
        // or set_AudioListinerMusic runs again.
        transform.GetChild(0).GetComponent<AudioSource>().volume = 0.08f;
    }

    //_________________________________________________________MUSIc

    public void gp_Sound_Stop()
    {
        transform.GetChild(0).GetComponent<AudioSource>().Stop();
    }

    public void gp_Sound_Resume() {
        // Stop resets the playback position, so this Play starts the current clip from the
        // beginning rather than resuming it.
        transform.GetChild(0).GetComponent<AudioSource>().Play();
    }

    //______________________________________________________SOUNDEFFECT

    public void buttonClickSound()
    {
        // All effects share the single source on child 2, so starting any effect cuts off the one
        // already playing there.
        transform.GetChild(2).GetComponent<AudioSource>().clip = buttonClick;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void levelFail_Or_CompleteSound(AudioClip temp)
    {
        // A separate source keeps fail or complete clips from being cut off by effects on child 2,
        // and lets them be stopped on their own.
        transform.GetChild(3).GetComponent<AudioSource>().clip = temp;
        transform.GetChild(3).GetComponent<AudioSource>().Play();
    }

    public void Stop_levelFail_Or_CompleteSound()
    {
        // Stops only the fail or complete clip, leaving music and effects running.
        transform.GetChild(3).GetComponent<AudioSource>().Stop();
    }

    public void dingSoundEffect()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = dingSound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void BladtSoundEffect()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = blastsound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void EngineSoundEffect() {
        transform.GetChild(2).GetComponent<AudioSource>().clip = engineSound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void PlaneDoorEffect() {
        transform.GetChild(2).GetComponent<AudioSource>().clip = doorSound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }
    //BoxDrop
    public void DropBoxEffect() {
        transform.GetChild(2).GetComponent<AudioSource>().clip = boxDrop;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void CountDownEffect() {
        transform.GetChild(2).GetComponent<AudioSource>().clip = countdown;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }
    public void DeathSoundEffect()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = deathsound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }
    public void PlaneFlyingSound() {
        transform.GetChild(2).GetComponent<AudioSource>().clip = planeSound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void slidingClickSound()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = slidingsound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

   public void RanOutFuelSound()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = ranoutfuel;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void MayDaySound()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = maydaysound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    public void RunWayBusySound()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = runwaybusy;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }

    //_________________________________________________WeatherSound
    public void playRainMusic_Sound()
    {
        // Rain plays on its own source at full volume, so it can run alongside the music on child
        // 0.
        transform.GetChild(4).GetComponent<AudioSource>().clip = rainSound;
        transform.GetChild(4).GetComponent<AudioSource>().volume = 1;
        transform.GetChild(4).GetComponent<AudioSource>().Play();
    }

    public void cashAddupSound()
    {
        // This shares the effects source on child 2 too, so a cash sound interrupts any effect
        // that is still playing.
        transform.GetChild(2).GetComponent<AudioSource>().clip = cashCollectSound;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }
}
