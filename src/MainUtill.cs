/*
 * Seeds default PlayerPrefs values on start and plays the menu's click and purchase sounds. Start
 * writes 0 for every key that is missing, so later GetInt reads see a stored value. Other scripts
 * ask for the purchase sound by setting the static PlayBuySound flag. Update then consumes that
 * flag on the next frame. The remaining methods are UI callbacks that toggle panels, open store
 * pages or quit.
 */
using UnityEngine;
public class MainUtill : MonoBehaviour
{
    /// <summary>
    /// Single source shared by both sounds, so starting one clip cuts off any clip still playing.
    /// </summary>
    public AudioSource AS;
    /// <summary>
    /// Index 0 is the button click and index 1 is the purchase, so at least two clips are required.
    /// </summary>
    public AudioClip[] ACC;
    /// <summary>
    /// Static so other components can raise it without a reference to this instance; cleared in
    /// Update once handled.
    /// </summary>
    public static bool PlayBuySound = false;
    public GameObject BlackScreen, Setting, Exit;
    void Start()
    {
        // Each block below adds a key only when it is absent, leaving saved progress alone; VS,
        // Mission and PlayerCoins therefore start at 0 on a fresh install.
        if(PlayerPrefs.HasKey("Control"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("Control", 0);
        }

        if (PlayerPrefs.HasKey("Sound"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
        }

        if (PlayerPrefs.HasKey("VS"))
        {
            
        }
        else
        {
            PlayerPrefs.SetInt("VS", 0);
        }

     

        if (PlayerPrefs.HasKey("MS"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("MS", 0);
        }

        if (PlayerPrefs.HasKey("ML"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("ML", 0);
        }

        // Both branches write 1, so vehicle 0 is marked unlocked on every start, whatever was
        // stored before.
        if (PlayerPrefs.HasKey("V0L"))
        {
            PlayerPrefs.SetInt("V0L",1);
        }
        else
        {
            PlayerPrefs.SetInt("V0L", 1);
        }

        // V1L through V8L default to 0, which the selection screen treats as locked.
        if (PlayerPrefs.HasKey("V1L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V1L", 0);
        }

        if (PlayerPrefs.HasKey("V2L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V2L", 0);
        }

        if (PlayerPrefs.HasKey("V3L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V3L", 0);
        }

        if (PlayerPrefs.HasKey("V4L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V4L", 0);
        }

        if (PlayerPrefs.HasKey("V5L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V5L", 0);
        }

        if (PlayerPrefs.HasKey("V6L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V6L", 0);
        }

        if (PlayerPrefs.HasKey("V7L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V7L", 0);
        }

        if (PlayerPrefs.HasKey("V8L"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("V8L", 0);
        }

        if (PlayerPrefs.HasKey("Mission"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("Mission", 0);
        }

        if (PlayerPrefs.HasKey("PlayerCoins"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("PlayerCoins", 0);
        }




    }
    private void Update()
    {

        // Resetting the flag before playing means several requests in one frame still produce one
        // sound.
        if (PlayBuySound)
        {
            PlayBuySound = false;
            OnBuySound();
        }
    }
    public void DisableGameObject(GameObject Target)
    {
        Target.SetActive(false);
    }
    public void EnableGameObject(GameObject Target)
    {
        Target.SetActive(true);
    }


    public void OnClickExit()
    {
        Exit.SetActive(true);
    }
    public void OnClickSetting()
    {
        Setting.SetActive(true);
    }

    public void OnClickMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void OnClickRatesUs()
    {
        Application.OpenURL("market://details?id=com.example.citycoachbussimulatorusa");
    }

    /// <summary>
    /// Application.Quit has no effect in the editor; it only ends a built player.
    /// </summary>
    public void OnClickYes()
    {
        Application.Quit();
    }

    public void OnBtnClickSound()
    {
        AS.clip = ACC[0];
        AS.Play();
    }
    public void OnBuySound()
    {
        AS.clip = ACC[1];
        AS.Play();
    }

}
