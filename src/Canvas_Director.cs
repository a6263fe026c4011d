/*
 * Drives the HUD: button-prompt tips, hand tips, the black fade screen, the death screen, the skip
 * prompt and timed panels. Other scripts show or hide each piece through the static instance.
 * Awake copies inspector references into static fields and fetches child components, so the
 * methods rely on Awake having run first. Each prompt picks its sprite from TipsSprites by whether
 * Input_Determinant reports a joystick, with one index for gamepad and another for keyboard. Timed
 * pieces hide themselves through Invoke or through coroutines started by name on the instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Canvas_Director : MonoBehaviour
{
    public CanvasGroup_Manager CoinsPanel;
    Animator CoinsPanel_Animator;

    static CanvasGroup TipGroup;
    static Image TipImage;

    /// <summary>
    /// Read by fixed slots, in gamepad/keyboard pairs: 0/1 E tip, 2/3 F tip, 4–7 hand tips, 8–11
    /// activate tips, 12/13 crawl, 14/15 info tab. The array therefore needs at least 16 entries.
    /// </summary>
    public Sprite[] TipsSprites;
    static Sprite[] TSprites;

    public CanvasGroup HandsGroup; //Кинуть:нажмите:
    public CanvasGroup[] HandsActivate; //Активируйте:нажмите
    //0-Lhand,1 -Rhand

    public Image LHandTip;
    public Image RHandTip;

    public Image LAHandTip;
    public Image RAHandTip;

    public Animator BlackScreen;
    static Animator BlackScreenAnim;

    static CanvasGroup GearLoadPanel;



    public Animator BiohazardPanel;
    static Animator HazardSliderAnim;

    static Slider HazardSlider;

    public CanvasGroup ConditionTips;
    static CanvasGroup ConditTips;
    public Image Hands;
    public static Image HandsImage;

    public CanvasGroup SceneSkipper;
    public static CanvasGroup SkipScene;

    public static bool CanSkipScene;

    public Animator DeathScreen;
    static Animator DeathScreenAnimator;

    public Scene_Loader SceneReloader;

    public CanvasGroup_Manager Consequences_Panel;
    public CanvasGroup_Manager Reloaded_Panel;

    public Animator WorldFlegmaLevel;

    public Image E_Circle;
    public Image E_Tip_Info;
    public Image E_Exclam;


    public Image CrawlButton;
    public Image TabButton;

    public CanvasGroup_Manager InfoTipManager;

    public static Canvas_Director instance;

    /// <summary>
    /// Goes through the static instance rather than this, so it acts on whichever director last ran
    /// Awake.
    /// </summary>
    public void DisableAllCanvasOnCutscene()
    {
        instance.CloseETip();
        instance.CloseHandsTip();
        instance.CloseLActivateTip();
        instance.CloseRActivateTip();
    }

    public void ShowInfoTip()
    {
        if (Input_Determinant.instance.JoystickConnected)
            TabButton.sprite = TipsSprites[15];
        else TabButton.sprite = TipsSprites[14];

        InfoTipManager.FadeIn();

    }


    private void Awake()
    {
        TSprites = TipsSprites;

        HandsImage = Hands;

        CoinsPanel_Animator = CoinsPanel.GetComponent<Animator>();

        // GetComponentsInChildren lists this object first when it has a CanvasGroup, then its
        // children depth-first. Index 1 is the second CanvasGroup found, and the tip's Image is
        // the first Image under it.
        TipGroup = GetComponentsInChildren<CanvasGroup>()[1];
        TipImage = TipGroup.GetComponentInChildren<Image>();

        BlackScreenAnim = BlackScreen;

        HazardSliderAnim = BiohazardPanel;
        HazardSlider = HazardSliderAnim.GetComponentInChildren<Slider>();

        ConditTips = ConditionTips;

        // The same indexing under the black screen: the second CanvasGroup found is the loading
        // panel, which stays hidden until FadeInLoadNext.
        GearLoadPanel = BlackScreenAnim.GetComponentsInChildren<CanvasGroup>()[1];
        GearLoadPanel.gameObject.SetActive(false);

        SkipScene = SceneSkipper;

        DeathScreenAnimator = DeathScreen;

        instance = this;
    }


    private void Start()
    {
        // Each scene opens by playing the black screen's BlackScreenIn state.
        FadeOut();
    }

    public void ShowEProgress(float Progress)
    {
        E_Exclam.gameObject.SetActive(true);
        // A Progress of 1.4 fills the circle and 0.7 gives 0.5; Image clamps anything past 1.4 to
        // a full circle.
        E_Circle.fillAmount = Progress / 1.4f;
    }

    public void ShowExclamation()
    {
        E_Exclam.gameObject.SetActive(true);
    }

    public void ShowWorldFlegmaLevel()
    {
        WorldFlegmaLevel.SetTrigger("ShowLevel");
    }

    public void ShowReloadAwakeningPanel()
    {
        Reloaded_Panel.FadeIn();

    }

    void CloseReloadAwakeningPanel()
    {
        Reloaded_Panel.FadeOut();
    }




    public void AddGaikaCanvas()
    {
    }

    public void ShowGaikaDeny()
    {
        CoinsPanel.FadeIn();
        CoinsPanel_Animator.SetTrigger("Deny");
    }


    public  void ShowCanSkipScene()
    {
        SkipScene.alpha = 1;
        CanSkipScene = true;
        // Each call starts its own 1.5 s coroutine, so after a second call within that time the
        // prompt hides when the first coroutine ends.
        instance.StartCoroutine("FadeOutSkipper");

    }

    IEnumerator FadeOutSkipper()
    {
        yield return new WaitForSeconds(1.5f);
        SkipScene.alpha = 0;
        CanSkipScene = false;
    }

    public void ShowDeathScreen()
    {
        GetComponent<UnlockAchievement>().Unlock();
        DeathScreenAnimator.SetTrigger("Dead");
        instance.StartCoroutine("StartDeathReload");

    }

    /// <summary>
    /// After 7 s the black screen plays BlackScreenEntry, and the Scene_Loader on the object tagged
    /// GameController starts loading.
    /// </summary>
    IEnumerator StartDeathReload()
    {
        yield return new WaitForSeconds(7);

        FadeIn();

        GameObject.FindGameObjectWithTag("GameController").GetComponent<Scene_Loader>().StartLoad();

    }

    public void ShowCrawlButton()
    {
        if (Input_Determinant.instance.JoystickConnected)
            CrawlButton.sprite = TSprites[13];
        else
            CrawlButton.sprite = TSprites[12];

        // The button is shown through both its CanvasGroup alpha and its active flag;
        // CloseCrawlButton resets both.
        CrawlButton.GetComponent<CanvasGroup>().alpha = 1;
        CrawlButton.gameObject.SetActive(true);
    }

    public void CloseCrawlButton()
    {
        CrawlButton.GetComponent<CanvasGroup>().alpha = 0;
        CrawlButton.gameObject.SetActive(false);
    }


    public void ShowETip()
    {
        if (Input_Determinant.instance.JoystickConnected)
        {
            TipImage.sprite = TSprites[0];
            E_Tip_Info.sprite = TSprites[0];

        }
        else
        {
            TipImage.sprite = TSprites[1];
            E_Tip_Info.sprite = TSprites[1];

        }
        // The E and F tips share TipGroup and TipImage, so showing one replaces the other.
        TipGroup.alpha = 1;
    }

    public void ShowFTip()
    {
        if (Input_Determinant.instance.JoystickConnected)
        {
            TipImage.sprite = TSprites[2];

        }
        else
        {
            TipImage.sprite = TSprites[3];
        }
        TipGroup.alpha = 1;
    }

    public void ShowHandsTip()
    {
        if (HandsGroup != null)
        {
            if (Input_Determinant.instance.JoystickConnected)
            {
                LHandTip.sprite = TSprites[4];
                RHandTip.sprite = TSprites[5];
            }
            else
            {
                LHandTip.sprite = TSprites[6];
                RHandTip.sprite = TSprites[7];
            }
            HandsGroup.alpha = 1;

            // The tip hides itself after 4 s; CloseHandsTip is public, so it can also be closed
            // sooner.
            Invoke("CloseHandsTip", 4);
        }
    }


    public void ShowLActivateTip()
    {
        if (Input_Determinant.instance.JoystickConnected)
        {
            LAHandTip.sprite = TSprites[10];
        }
        else
        {
            LAHandTip.sprite = TSprites[8];

        }
        HandsActivate[0].alpha = 0.6f;
    }
    public void ShowRActivateTip()
    {
        if (Input_Determinant.instance.JoystickConnected)
        {
            RAHandTip.sprite = TSprites[11];
        }
        else
        {
            RAHandTip.sprite = TSprites[9];

        }

        HandsActivate[1].alpha = 0.6f;
    }


    public void CloseLActivateTip()
    {

        HandsActivate[0].alpha = 0;
    }
    public void CloseRActivateTip()
    {

        HandsActivate[1].alpha = 0;
    }

    public void CloseHandsTip()
    {
        // As in ShowHandsTip, a scene may have no HandsGroup.
        if (HandsGroup != null)
        {
            HandsGroup.alpha = 0;
        }
    }


    public void CloseETip()
    {
        // Also empties the E progress circle and hides the exclamation mark that ShowEProgress
        // turned on.
        TipGroup.alpha = 0;
        E_Circle.fillAmount = 0;
        E_Exclam.gameObject.SetActive(false);
    }

    /// <summary>
    /// Transitions: FadeIn plays BlackScreenEntry, FadeOut plays BlackScreenIn, and FadeInLoadNext
    /// plays BlackScreen and also shows the loading panel.
    /// </summary>
    public void FadeIn()
    {
        BlackScreenAnim.Play("BlackScreenEntry");
    }

    public void FadeOut()
    {
        BlackScreenAnim.Play("BlackScreenIn");
    }

    public void FadeInLoadNext()
    {
        BlackScreenAnim.Play("BlackScreen");
        GearLoadPanel.gameObject.SetActive(true);


    }



    public void ShowFlegmaHazard()
    {

    }

    public void FlegmaHazardInPause()
    {

    }

    public void FlegmaHazardClose()
    {

    }

    public void ShowFlegmaHands()
    {
        ConditTips.alpha = 1;
        HandsImage.gameObject.SetActive(true);
        // The condition tip and hands image hide again after 5 s; repeated calls each start their
        // own timer.
        instance.StartCoroutine("CloseFlegmaHands");
    }

    IEnumerator CloseFlegmaHands()
    {
        yield return new WaitForSeconds(5);
        ConditTips.alpha = 0;
        HandsImage.gameObject.SetActive(false);
    }


    public void ShowConsequences()
    {
        Consequences_Panel.FadeIn();
        // FadeIn already fades the panel out 2 s after it is fully shown. At 5 s, FadeOut restarts
        // from full alpha if that fade-out is still running; otherwise its coroutine finds alpha
        // at 0 and ends at once.
        Invoke("CloseConsequence", 5);
    }

    void CloseConsequence()
    {
        Consequences_Panel.FadeOut();
    }


}
