/*
 * Runs the loading screen. Start hooks the Cockpit progress and initialization events, keeps the
 * menu music alive across scenes, and begins loading the GamePlay scene asynchronously with
 * activation held back. Progress callbacks update the percent text, the status text and the fill
 * bar. When Cockpit finishes initializing, the shop variant is chosen and a flag is set; Update
 * then activates the scene once loading has reached 0.9 and the bar is full.
 */
using System;
using QUADETRA.QUADETRACockpit;
using UnityEngine;
using System.Collections;
using Prime31;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManagerScript : MonoBehaviour
{
    public GameObject LoadingCanvas;
    public GameObject ProgressPercentGameObject;
    public GameObject ProgressTextGameObject;
    public GameObject MenuBackGroundMusic;

    private Cockpit cockpit;
    private Text progressPercent;
    private Text progressText;
    public Image loadingBar;
    private Vector3 startScale;
    private Vector3 endScale;
    private float lerpTime = 1f;
    private bool bDoLoadScene = false;
    private AsyncOperation async;

    void Awake()
    {
        progressPercent=ProgressPercentGameObject.GetComponent<Text>();
        progressText=ProgressTextGameObject.GetComponent<Text>();
        startScale=new Vector3(0f,1f,1f);
        endScale=new Vector3(0f, 1f, 1f);
    }
    void Cockpit_OnProgress(int progress, string text)
    {
        lerpTime = 0f;
        endScale=new Vector3(progress / 100f, 1f, 1f);
    }
    // Use this for initialization
    void Start () {

        Cockpit.OnInitialized += CockpitOnInitialized;
        Cockpit.OnProgress += CockpitOnProgress;
        cockpit=Cockpit.Instance;
        Application.targetFrameRate = 60;
        // Keeps the music playing through the switch to GamePlay.
        DontDestroyOnLoad(MenuBackGroundMusic);
        initAF();
        StartLoading();
    }
  
    private void initAF()
    {
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_ID");
    }

    void CockpitOnProgress(int progress, string text)
    {
        progressPercent.text = progress + "%";
        progressText.text = text;
        loadingBar.fillAmount = progress / 100f;
    }
    void CockpitOnInitialized()
    {
        RandomizeShop();
        LoadingFinished();
    }

    void RandomizeShop()
    {
        // A value of 1 means the remotely supplied shop number wins on every launch.
        if (PL_Prefs.CPIsCockpitABTesting == 1)
        {
            PL_Prefs.ActiveShop = PL_Prefs.CPActiveShop;
            PL_Prefs.Flush();
        }
        else if (!PL_Prefs.IsStoreSelected)
        {
            PL_Prefs.IsStoreSelected = true;
            // Integer Range excludes the top value, giving 1 to 100, so each shop gets half of new
            // players; IsStoreSelected keeps that choice on later launches.
            var randomShopNumber = UnityEngine.Random.Range(1, 101);
            if (randomShopNumber <= 50)
                PL_Prefs.ActiveShop = 1;
            else
                PL_Prefs.ActiveShop = 2;
            PL_Prefs.Flush();
        }
    }
      
    public void StartLoading()
    {
        StartCoroutine(load());
    }

    IEnumerator load()
    {
        Application.backgroundLoadingPriority = ThreadPriority.High;
        async = SceneManager.LoadSceneAsync("GamePlay");
        // With activation disabled, Unity holds the reported progress at 0.9 until Update sets
        // allowSceneActivation.
        async.allowSceneActivation = false;
        yield return async;
    }

    void LoadingFinished()
    {
        bDoLoadScene = true;
    }

    void Update()
    {
        // fillAmount must be exactly 1, which only a reported progress of 100 produces.
        if (bDoLoadScene && async != null && async.progress >= 0.9f && loadingBar.fillAmount == 1)
        {
            // The flag is cleared first so the scene is activated only once.
            bDoLoadScene = false;
            async.allowSceneActivation = true;
        }
    }
}
