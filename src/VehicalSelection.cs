/*
 * Runs the vehicle-selection screen. The left and right buttons step BusNumber through vehicles 0
 * to 7, showing one entry of Busues at a time. Each step sets the lock overlay, unlock button and
 * price from the V{n}L PlayerPrefs keys that MainUtill seeds. Each frame Update eases four stat
 * bars toward the current vehicle's entries in the stat arrays. Buying spends PlayerCoins, sets
 * the key to 1 and asks MainUtill for the purchase sound through its static flag. Next stores the
 * chosen index under VS.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DanielLochner.Assets.SimpleScrollSnap;

public class VehicalSelection : MonoBehaviour
{
    /// <summary>
    /// Current is this panel, Next and Back are the panels it hands over to, and insufficent is the
    /// popup shown when coins are short.
    /// </summary>
    public GameObject Current, Next, Back, BlackScreen, insufficent;
    /// <summary>
    /// Defaults to 0 and stays within 0 to 7, because the step methods leave it unchanged at either
    /// end.
    /// </summary>
    int BusNumber;
    public Text userCoin;
    /// <summary>
    /// Each array is indexed by BusNumber, so it needs an entry for each of the eight vehicles;
    /// values are bar fill targets between 0 and 1.
    /// </summary>
    [Range(0f, 1f)]
    public float[] SpeedArr, ACCArr, HandArr, PowerArr;
    public Image Speed, Acceleration, Hand, Power;

    /// <summary>
    /// Indexed by BusNumber as well; compared against PlayerCoins in OnclickBuy and shown in
    /// priceTxt.
    /// </summary>
    public int[] VehicalPrices;
    public Text priceTxt;
    /// <summary>
    /// One object per vehicle, and only the one at BusNumber is switched on by the step methods.
    /// </summary>
    public GameObject[] Busues;
    public GameObject Lock, UnlockBtn;
    int playercoins;
    /// <summary>
    /// Built as "V" + index + "L", for example index 3 gives "V3L", matching the keys MainUtill
    /// creates.
    /// </summary>
    string unlockKey = "";
    bool Greater, lesser, Inc, Dec;
    /// <summary>
    /// Fades the shared overlay out whenever this panel is shown, then deactivates it after the
    /// same 0.25 s.
    /// </summary>
    void OnEnable()
    {
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.25f);
        Invoke("DisableBlackScreen", 0.25f);
    }

    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }

    /// <summary>
    /// Shows the saved coin total once at start; OnclickBuy refreshes the label after each
    /// purchase.
    /// </summary>
    void Start()
    {
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = playercoins.ToString();
    }
    /// <summary>
    /// Each bar moves 0.01 per frame. It steps down only while it is above target + 0.015 and steps
    /// up while it is below the target. For a target of 0.5, a fill of 0.53 goes to 0.52 and then
    /// 0.51, then stops, because 0.51 is neither above 0.515 nor below 0.5. The bars therefore
    /// settle in a band just above the target without oscillating, and they move faster at higher
    /// frame rates.
    /// </summary>
    void Update()
    {
        if (Speed.fillAmount > SpeedArr[BusNumber] && Speed.fillAmount > SpeedArr[BusNumber] + 0.015f)
        {
            Speed.fillAmount -= 0.01f;
        }

        else if (Speed.fillAmount < SpeedArr[BusNumber] && Speed.fillAmount < SpeedArr[BusNumber] + 0.015f)
        {
            Speed.fillAmount += 0.01f;
        }

        /////////Acceleration

        if (Acceleration.fillAmount > ACCArr[BusNumber] && Acceleration.fillAmount > ACCArr[BusNumber] + 0.015f)
        {
            // The same step-and-settle rule as the speed bar, applied to acceleration.
            Acceleration.fillAmount -= 0.01f;
        }

        else if (Acceleration.fillAmount < ACCArr[BusNumber] && Acceleration.fillAmount < ACCArr[BusNumber] + 0.015f)
        {
            Acceleration.fillAmount += 0.01f;
        }
        ////Hand


        if (Hand.fillAmount > HandArr[BusNumber] && Hand.fillAmount > HandArr[BusNumber] + 0.015f)
        {
            // The same step-and-settle rule, applied to the Hand bar.
            Hand.fillAmount -= 0.01f;
        }

        else if (Hand.fillAmount < HandArr[BusNumber] && Hand.fillAmount < HandArr[BusNumber] + 0.015f)
        {
            Hand.fillAmount += 0.01f;
        }
        //Power

        if (Power.fillAmount > PowerArr[BusNumber] && Power.fillAmount > PowerArr[BusNumber] + 0.015f)
        {
            // The same step-and-settle rule, applied to the Power bar.
            Power.fillAmount -= 0.01f;
        }

        else if (Power.fillAmount < PowerArr[BusNumber] && Power.fillAmount < PowerArr[BusNumber] + 0.015f)
        {
            Power.fillAmount += 0.01f;
        }
    }

    /// <summary>
    /// Saves the displayed index under VS before leaving, without reading its V{n}L flag.
    /// </summary>
    public void OnClickNext()
    {
        PlayerPrefs.SetInt("VS", BusNumber);

        // Unlike PanalController, this hides the current panel at once, with no 0.1 s delay.
        Current.SetActive(false);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Next.SetActive(true);

    }



    public void OnClickBack()
    {
        Current.SetActive(false);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Back.SetActive(true);


    }

    /// <summary>
    /// Hides Next as well as Current, so both this panel and the one after it are closed before
    /// returning to Back.
    /// </summary>
    public void levelOnClickBack()
    {
        Current.SetActive(false);
        Next.SetActive(false);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);
        Back.SetActive(true);


    }

    /// <summary>
    /// At index 0 there is no vehicle to the left, so the index and the shown bus stay the same.
    /// The lock and unlock button are hidden and the price is shown.
    /// </summary>
    public void OnClickLeft()
    {
        if (BusNumber == 0)
        {
            Lock.SetActive(false);
            UnlockBtn.SetActive(false);
            priceTxt.text = VehicalPrices[BusNumber].ToString();

        }
        else if (BusNumber == 1)
        {
            // Hide the old bus before changing the index, so only the newly selected one stays
            // active.
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            // A stored 0 means locked and shows the lock and buy button; any other value hides
            // them.
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            // The price is shown whether or not the vehicle is already owned.
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }

        else if (BusNumber == 2)
        {
            // Each branch from here down to index 7 repeats the same step-left sequence for its
            // own index.
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }

        else if (BusNumber == 3)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }

        else if (BusNumber == 4)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }

        else if (BusNumber == 5)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }

        else if (BusNumber == 6)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }

        else if (BusNumber == 7)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }
    }
    /// <summary>
    /// The mirror of OnClickLeft: each branch for index 0 to 6 hides the current bus, increments,
    /// shows the next one and refreshes lock state and price.
    /// </summary>
    public void OnClickRight()
    {
        // Moving right from 0 lands on vehicle 1, whose key defaults to locked.
        if (BusNumber == 0)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }
        else if (BusNumber == 1)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 2)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 3)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }
        else if (BusNumber == 4)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }
        else if (BusNumber == 5)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";


            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);

            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }

        else if (BusNumber == 6)
        {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";


            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();

        }

        else if (BusNumber == 7)
        {
            // At index 7 there is no vehicle to the right, so only the lock state and price of the
            // current vehicle are refreshed.
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0)
            {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);

            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();


        }

    }

    /// <summary>
    /// Buys the displayed vehicle if the saved coin total covers its price.
    /// </summary>
    public void OnclickBuy()
    {

        // Re-reads the saved total instead of trusting the cached field, so coins changed since
        // Start are counted.
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        print(BusNumber);

       
           
        // An exact balance is enough: with 300 coins and a price of 300 the purchase succeeds and
        // leaves 0.
        if (playercoins >= VehicalPrices[BusNumber])
        {
            // For example, 500 coins and a price of 300 leaves 200, which is saved and then shown.
            playercoins -= VehicalPrices[BusNumber];
            PlayerPrefs.SetInt("PlayerCoins", playercoins);
            // Raises MainUtill's static flag; its Update plays the purchase clip on the next
            // frame.
            MainUtill.PlayBuySound = true;
            
            // Writing 1 to V{n}L marks this vehicle unlocked for the step methods and for later
            // sessions.
            PlayerPrefs.SetInt("V" + BusNumber + "L", 1);

            userCoin.text = playercoins.ToString();
            Lock.SetActive(false);
            UnlockBtn.SetActive(false);

        }

        else
        {
            // Nothing is deducted; the popup stays open until onClickBackIn closes it.
            insufficent.SetActive(true);
        }

    }

    public void onClickBackIn()
    {
        insufficent.SetActive(false);
    }

}
