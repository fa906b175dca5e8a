/*
 * Runs the opening splash: Awake can tear down the manager objects when a game reset is flagged,
 * then StartSplash shows panelKakao, fades it out, optionally shows and fades panelPublisher_1,
 * fades in panelPublisher_2 and turns on the loading panel. On Android with expansion files
 * enabled it waits for the main OBB through GooglePlayDownloader before loading the next scene;
 * otherwise it loads the tutorial or title scene at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartSceneController : MonoBehaviour {


    public UIPanel panelKakao;
    public UIPanel panelPublisher_1;      // 플랫폼 홍보
    public UIPanel panelPublisher_2;      // 퍼블리셔 홍보
    public UIPanel panelLoading;

    public AudioSource splash_audio;
    public string tutorialScene;
    public string titleScene;

    public GameObject[] firstLoadPrefabs;

    string expPath;
    bool alreadyLogged;
    bool downloadStarted;

	// Use this for initialization
	void Awake () {
        print(Application.persistentDataPath);
        ImmersiveMode.Instance.EnableImmersiveMode();
        BRANELORSysUtil.getCurrentResultion();
        // On a flagged reset the manager objects are destroyed and server and level state cleared,
        // so no earlier session's managers remain; unused assets are then unloaded.
        if(GameProgressManager.GetInstance() != null && GameProgressManager.GetInstance().NeedResetGame)
        {
            Destroy(GameProgressManager.GetInstance().gameObject);
            Destroy(RemoteLevelLoadManager.instance.gameObject);
            Destroy(BRANELORFacebookManager.instance.gameObject);
            Destroy(FindObjectOfType<OS_GameData>().gameObject);

            BRANELORServerUtil.instance.clear();

            GameUtil.onNeedResetLevel();
            Resources.UnloadUnusedAssets();
        }
    }
	
	void Start () {
        print("panelKakao:" + panelKakao);
        panelKakao.alpha = 1f;
        if (panelPublisher_1 != null)
        {
            panelPublisher_1.alpha = 0;
        }
        if (panelPublisher_2 != null)
        {
            panelPublisher_2.alpha = 0;
        }
        StartCoroutine("StartSplash");
    }

    IEnumerator StartSplash()
    {

        panelLoading.gameObject.SetActive(false);

        splash_audio.Play();

        panelKakao.gameObject.SetActive(true);
        OnFadeOutUpdate1(1f);
        // panelKakao is held for one second, then faded over 0.25 s; the 1.5 s wait covers the
        // fade plus a 1.25 s pause.
        yield return new WaitForSeconds(1.0f);

        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.25f, "onupdate", "OnFadeOutUpdate1"));
        yield return new WaitForSeconds(1.50f);


        // The first publisher panel is optional: shown at full alpha for one second, faded over
        // 0.25 s, then followed by 0.75 s of waiting.
        if (panelPublisher_1 != null)
        {
            OnFadeOutUpdate2(1f);
            yield return new WaitForSeconds(1.0f);
            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.25f, "onupdate", "OnFadeOutUpdate2"));
            yield return new WaitForSeconds(0.50f);
            yield return new WaitForSeconds(0.25f);
        }


        if(panelPublisher_2 != null)
        {
            // The 0.1 s fade-in is not waited on; the loading panel is switched on in the same
            // frame.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.1f, "onupdate", "OnFadeInUpdate2"));
        }

        panelLoading.gameObject.SetActive(true);
        // Yielding one frame lets the loading panel render before the scene load or expansion
        // checks begin.
        yield return null;

        if (Application.platform == RuntimePlatform.Android && AppConfig.useExpansion)
        {
            print("k2");
            yield return StartCoroutine(coHandleExpansionFile());
        }
        else
        {
            print("k3");
            doNextScene();
        }
    }

    void doNextScene()
    {
        print("k4");
        // An empty tutorialScene skips the tutorial check and always loads titleScene.
        if( tutorialScene != string.Empty && OS_GameUtil.shouldStartTutorial()){
            Application.LoadLevelAsync(tutorialScene);
        }else{
            Application.LoadLevelAsync(titleScene);
        }


    }

    void OnFadeOutUpdate1(float amount)
    {
        panelKakao.alpha = amount;
    }

    void OnFadeOutUpdate2(float amount)
    {
        panelPublisher_1.alpha = amount;
    }

    void OnFadeInUpdate1(float amount)
    {
        panelPublisher_1.alpha = amount;
    }

    void OnFadeInUpdate2(float amount)
    {
        panelPublisher_2.alpha = amount;
    }

    IEnumerator coHandleExpansionFile()
    {
        expPath = GooglePlayDownloader.GetExpansionFilePath();

        if (expPath == null)
        {
            // No expansion storage to look in: go on with what the build holds.
            doNextScene();
        }
        else
        {
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

            string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);

            // alreadyLogged limits this start to the first call; later calls with a missing main
            // file still start another loadLevel, and downloadStarted there keeps the load to one
            // run.
            if (!alreadyLogged)
            {
                alreadyLogged = true;
                print("expPath = " + expPath);
                print("Main = " + mainPath);
                if (mainPath != null) StartCoroutine(loadLevel());
            }

            if (mainPath == null)
            {
                // The main file is not there yet: fetch it and wait for it, as the alert's confirm does.
                GooglePlayDownloader.FetchOBB();
                StartCoroutine(loadLevel());
            }
        }

        // The loadLevel coroutines run on their own, so StartSplash resumes after this one frame
        // without waiting for the OBB.
        yield return null;
    }

    void alertButtonClickedEvent(string positiveButton)
    {
        Debug.Log("alertButtonClickedEvent: " + positiveButton);
        // Only the exact positive-button label starts the fetch; any other button does nothing
        // here.
        if (positiveButton.Equals("확인"))
        {
            print("FetchOBB");
            GooglePlayDownloader.FetchOBB();
            print("loadLevel");
            StartCoroutine(loadLevel());
        }
    }

    protected IEnumerator loadLevel()
    {
        print("loadLevel2");
        string mainPath;

        do
        {
            // Polls every half second until GetMainOBBPath returns a path, so the load waits for
            // the fetched file to appear.
            yield return new WaitForSeconds(.5f);

            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            print("waiting mainPath " + mainPath);
        } while (mainPath == null);

        

        if (!downloadStarted)
        {// avoid init again
            downloadStarted = true;
            string uri = "file://" + mainPath;
            print("downloading " + uri);

            WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
            yield return www;

            if (www.error != null)
            {
                print("wwww error " + www.error);
                // The next scene loads even when the expansion file fails to open.
                doNextScene();
            }
            else
            {
                doNextScene();
            }
        }
    }


    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    void HandleOnExpensionDownloadCancelClose()
    {
        print(" HandleOnExpensionDownloadCancelClose : restart splash");
        // Reloading the splash scene runs Awake and the whole splash sequence again.
        Application.LoadLevel("splash");
    }
}
