/*
 * Switches between menu panels behind a shared BlackScreen overlay that fades in before a switch
 * and out when the next panel enables. Next or Back is activated first, and Current is hidden 0.1
 * s later, so a panel is always visible underneath. The incoming panel's OnEnable fades the
 * overlay back out.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class PanalController : MonoBehaviour
{
    public GameObject Current, Next, Back, BlackScreen, Setting, exit;

    private void OnEnable()
    {

        // Restores normal time so the scaled-time Invoke delay below still fires if a previous
        // screen had paused the game.
        Time.timeScale = 1;
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.25f);
        // The delay matches the 0.25 s fade, so the overlay is deactivated only once it is fully
        // transparent.
        Invoke("DisableBlackScreen", 0.25f);
    }

    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }
    void Start()
    {

    }

    void Update()
    {

    }

    public void OnClickNext()
    {
        // The overlay must be active before the fade to opaque, or the covering tween would not be
        // seen.
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Next.SetActive(true);
        Invoke("DisableCurrent", 0.1f);
    }


    public void DisableCurrent()
    {
        Current.SetActive(false);
    }

    public void OnClickBack()
    {
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Back.SetActive(true);
        Invoke("DisableCurrent", 0.1f);
    }

    public void OnClickExit()
    {
        exit.SetActive(true);
    }
    public void OnSetting()
    {
        Setting.SetActive(true);
    }

    public void OnBackSetting()
    {
        Setting.SetActive(false);
    }

    public void OnClickMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void OnClickRatesUs()
    {
        Application.OpenURL("market://details?id=com.example.citycoachbussimulatorusa");
    }


}
