/*
 * Runs one play session: remaining time, score and coin counters, a difficulty curve and the
 * end-of-run sequences. Init resets counters and loads the level, and startGame raises
 * OnGameWillStart and puts the Ball into play. While isGameRunning, Update drains timeRemaining
 * and advances difficulty. A run ends by doGameClear, which the Ball calls in phase 3, or by
 * timeout, and both coroutines clear isGameRunning before raising OnGameWillOver and then
 * OnGameOver after fixed delays.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Lanlara
{
    public class ToyEngine : MonoBehaviour
    {
        /// <summary>
        /// These events are static, so handlers hear every instance and stay attached until
        /// removed.
        /// </summary>
        public static event Action<ToyEngine> OnGameWillOver;
        public static event Action<ToyEngine> OnGameOver;

        public static event Action<ToyEngine> OnAcquireCoin;

        public static event Action<ToyEngine> OnGameWillStart;

        public bool demoMode;
        public GAMEOVER_TYPE gameOverReason;

        public enum GAMEOVER_TYPE { timeout, crash};
        public OWNER owner;
        public enum OWNER { player, other };

        public ScorePanel scorePanel;

        public ObscuredInt score;

        public ObscuredInt coin;
        public ObscuredInt exp;

        public ObscuredBool isGameCleared;
        
        public ObscuredFloat timeDropRate;
        public ObscuredFloat timeDropRateStart;

        public ObscuredFloat timeMax;
        public ObscuredFloat timeRemaining;
        public UIProgressBar timeBar;

        public ObscuredFloat punchBonusTime;

        public ObscuredFloat playTime;

        public AudioInfo ai;

        public Camera gameCamera;
        public Camera uiCamera;

        public OS_PlayerData hostPlayerData;
        public OS_DB_Commander activePlayerCharacter;

        public ObscuredInt zombieSmashedCnt; 
        public ObscuredInt citizenRescuedCnt;



        int spawnLocationIndex;

        public LevelDifficulty difficulty;

        public GameObject playerCharacter;

        float elapsedCitizen;
        float elapsedZombie;

        public float spawnCitizenInterval = 5.0f;
        public float spawnZombieInterval = 1.0f;

        void updateTimeBar()
        {
            if (timeBar != null)
            {
                // Example: 30 s left of 60 shows a half bar.
                timeBar.value = (float)timeRemaining / (float)timeMax;
            }
        }

        void OnEnable()
        {
            
        }

        void OnDisable()
        {
            
        }

        void Awake()
        {
            GameUtil.clearChildren(transform);
        }

        /// <summary>
        /// Must run through StartCoroutine, because createPC runs only after loadLevel yields one
        /// frame.
        /// </summary>
        public IEnumerator Init()
        {
            
            score = 0;
            playTime = 0;
            timeDropRate = timeDropRateStart;
            zombieSmashedCnt = 0;
            citizenRescuedCnt = 0;

            hostPlayerData = OS_PlayerData.instance;
            activePlayerCharacter = hostPlayerData.getCommander(hostPlayerData.primaryCommanderInventoryId).db;

            yield return StartCoroutine(loadLevel());
            createPC();

        }

        private IEnumerator loadLevel()
        {
     
            yield return null;
        }

        private void createPC()
        {
            
        }

        void Start()
        {       
            initTime();
        }

        public void addRemainingTime(int delta)
        {
            // The time is capped above only: 55 + 10 with a maximum of 60 gives 60.
            timeRemaining += delta;
            timeRemaining = Mathf.Min(timeRemaining, timeMax);
        }

        void initTime()
        {
            isGameCleared = false;
            timeRemaining = timeMax;
            updateTimeBar();
        }

        public void startGame()
        {
            // The event fires before isGameRunning is set, so handlers still see the pre-run
            // state.
            if (OnGameWillStart != null) OnGameWillStart(this);
            isGameRunning = true;
            Ball.instance.setPhase(2);
        }

        public bool isGameRunning;

        void Update()
        {
            if (isGameRunning)
            {
                playTime += Time.deltaTime;

                processElapsedTime();
       
                
            }
        }

        float timeItemCross = 0.0f;

        float elapsed;
        private void processElapsedTime()
        {
            if (timeItemCross == 0.0f)
            {
                // This is set once, on the first call, to a time 5 to 15 s ahead.
                timeItemCross = Time.time + UnityEngine.Random.Range(5f, 15f);
            }

            elapsed += Time.deltaTime;

            // The remaining time drops by timeDropRate a second; at zero the run times out.
            timeRemaining -= timeDropRate * Time.deltaTime;
            // This repeats while time stays at or below zero, but doTimeout acts only while the
            // run is on.
            if (timeRemaining <= 0) doTimeout();

            updateTimeBar();

            // elapsed grows only while the run is on, so difficulty follows playing time.
            difficulty.setElapsedTime(elapsed);
        }

        void createAnimal(int locationIndex)
        {

        }

        int genHeight()
        {
            
            return UnityEngine.Random.Range(0, 10);
        }

        public void doGameClear()
        {
            StartCoroutine(coGameClear());
        }

        public void doGameFail(GAMEOVER_TYPE gameOverType)
        {
            StartCoroutine(coGameFail(gameOverType));
        }

        IEnumerator coGameClear()
        {
            // The flags are cleared before the first wait. OnGameWillOver fires at once, the
            // high-score panel shows after 1 s and OnGameOver fires 3 s later.
            isGameCleared = true;
            isGameRunning = false;
            if (OnGameWillOver != null) OnGameWillOver(this);
            if (ai.sound) AudioController.Play(ai.clear);

            yield return new WaitForSeconds(1);
            HighScorePanel.instance.show();
            yield return new WaitForSeconds(3);

            if (OnGameOver != null) OnGameOver(this);
        }

        IEnumerator coGameFail(GAMEOVER_TYPE gameOverType)
        {
            // Clearing the flag first stops repeat timeouts. A timeout shows its panel 2 s before
            // "mission failed", then OnGameWillOver fires after 1.6 s and OnGameOver 1.5 s later.
            isGameRunning = false;
            
            gameOverReason = gameOverType;
            

            if (gameOverType == GAMEOVER_TYPE.timeout)
            {
                GameUtil.loadUI("Panel time out");
                yield return new WaitForSeconds(2f);
            }
     
            GameUtil.loadUI("Panel mission failed");
            yield return new WaitForSeconds(1.6f);

            if (OnGameWillOver != null) OnGameWillOver(this);

            yield return new WaitForSeconds(1.5f);

            if (OnGameOver != null) OnGameOver(this);

        }

        void doTimeout()
        {
            print("time out");
            if (isGameRunning)
            {
                doGameFail(GAMEOVER_TYPE.timeout);
            }
        }

        void acquireCoin()
        {
            coin = coin + 1;
            if (OnAcquireCoin != null) OnAcquireCoin(this);
        }



        public void addScore(int delta)
        {
            // Every call rebuilds the score label through the panel.
            score = score + delta;
            scorePanel.setScore(score);
        }
    }

    [Serializable]
    public class AudioInfo
    {
        public bool sound;
        public string clear;
        public string dead;
        public string timeout;
    }

    [Serializable]
    public class LevelDifficulty
    {
        public float startVal;
        public float maxVal;
        public float deltaPerSecond;
        public float currentVal;
        public float effectiveTimeFrom;

        /// <summary>
        /// Before effectiveTimeFrom, currentVal keeps its value. Example: start 0, 0.5 a second and
        /// maximum 4 give 1.5 at 3 s and 4 at 10 s.
        /// </summary>
        public void setElapsedTime(float elapsed)
        {
            if (elapsed > effectiveTimeFrom)
            {
                currentVal = startVal + (elapsed * deltaPerSecond);
                if(currentVal > maxVal)
                {
                    currentVal = maxVal;
                }
            }
        }
    }
    [Serializable]
    public class ToyParam
    {
        
    }
}
