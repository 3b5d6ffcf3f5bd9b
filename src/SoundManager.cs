/*
 * Plays voice prompts during play. Each frame Update runs six checks in a fixed order, and a check
 * that fires plays its clip and stamps lastSpeechTime. Because every check first compares against
 * that shared stamp, at most one prompt starts per frame, and earlier checks take priority. Most
 * checks wait generalDelay (5 s); CheckOverSpeed waits slowDownDelay (15 s). Update also notices
 * station arrival so the open-doors prompt plays once per stop. All clips go through one
 * AudioSource added in Start, so a new prompt replaces one still playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public bool checkStart = true;
    public AudioClip startIdle;
    public AudioClip overSpeedAndStop;
    public AudioClip openDoors;
    public AudioClip stationIdle;
    public AudioClip slowDown;
    public AudioClip speedUp;

    /// <summary>
    /// Caps how many times the start idle prompt can play; startIdleCurCount counts toward it.
    /// </summary>
    private int startIdleMaxCount = 2;
    private AudioSource source;

    private int startIdleCurCount = 0;
    private float lastSpeechTime = 0;
    private float lastStationIdleTime = 0;
    private float lastStopTime = 0;

    private float startIdleDelay = 10;
    private float generalDelay = 5;
    private float stopingTimeDelay = 10;
    private float slowDownDelay = 15;

    private bool stoppedWithDoorsOpen = false;
    private bool anySoundPlayed = false;

    private bool onStation;
    /// <summary>
    /// Set when the train arrives at a station and cleared once the open-doors prompt plays,
    /// limiting that prompt to one per arrival.
    /// </summary>
    private bool isFirstTimeOnStation;

    void Start()
    {
        if (!UserSettings.SoundEnabled)
            Destroy(this);

        source = gameObject.AddComponent<AudioSource>();
        source.playOnAwake = false;
    }

    void Update()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
        {
            CheckStartIdle();
            CheckOverSpeedOnStation();
            CheckOnStationIdleDoorsClosed();
            CheckOnStationIdleDoorsOpen();
            CheckOverSpeed();
            CheckTooSlow();
        }

        // Detects arrival: isFirstTimeOnStation is set only on the frame currentStation changes
        // from null to non-null. This runs outside the Play check, so arrivals are tracked in any
        // menu state.
        if (onStation)
        {
            if (Train.player.currentStation == null)
            {
                onStation = false;
            }
        }
        else
        {
            if (Train.player.currentStation != null)
            {
                onStation = true;
                isFirstTimeOnStation = true;
            }
        }
    }

    private bool CheckStartIdle()
    {
        // After the cooldown, this either prompts while checkStart holds and throttle input is
        // zero, or clears checkStart for good once input is nonzero. If the player stays idle from
        // load, prompts come just after 5 s and 10 s, then stop at the cap.
        if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay)
        {
            if (checkStart && Train.player.trainUserController.vertical == 0)
            {
                if (TrainSpawnManager.currentSpawner < 1 && startIdleCurCount < startIdleMaxCount)
                {
                    Play(startIdle);
                    lastSpeechTime = Time.timeSinceLevelLoad;
                    startIdleCurCount++;
                    return true;
                }
            }
            else
            {
                checkStart = false;
            }
        }
        return false;
    }

    private bool CheckOverSpeedOnStation()
    {
        if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay)
        {
            if (Train.player.currentStation != null)
            {
                if (TrainSpeedControlManager.Instance.isOverSpeeding)
                {
                    Play(overSpeedAndStop);
                    lastSpeechTime = Time.timeSinceLevelLoad;
                    return true;
                }
            }
        }
        return false;
    }

    private bool CheckOnStationIdleDoorsClosed()
    {
        if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay)
        {
            if (Train.player.currentStation != null)
            {
                if (GameController.Instance.IsTrainStopped)
                {
                    if (!DoorsController.Instance.isOpenDoors())
                    {
                        // Prompts to open doors only when someone is waiting to leave or to board.
                        if (GameController.Instance.HasAnyHoldersToRelease() || Train.player.currentStation.HasAnyPassangersToGoToTrain())
                        {
                            if (isFirstTimeOnStation)
                            {
                                isFirstTimeOnStation = false;
                                Debug.Log("open doors");
                                Play(openDoors);
                                lastSpeechTime = Time.timeSinceLevelLoad;
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// stoppedWithDoorsOpen records the moment the train became stopped with open doors; it resets
    /// whenever either condition drops.
    /// </summary>
    private bool CheckOnStationIdleDoorsOpen()
    {
        if (GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors())
        {
            if (!stoppedWithDoorsOpen)
            {
                stoppedWithDoorsOpen = true;
                lastStopTime = Time.timeSinceLevelLoad;
            }
        }
        else
        {
            stoppedWithDoorsOpen = false;
        }

        if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay)
        {
            if (Train.player.currentStation != null)
            {
                if (GameController.Instance.IsTrainStopped)
                {
                    if (DoorsController.Instance.isOpenDoors())
                    {
                        // This is the reverse of the closed-doors condition: doors are open and
                        // nobody remains to exchange. While that holds, the station idle prompt
                        // repeats each time the 5 s cooldown passes.
                        if (!GameController.Instance.HasAnyHoldersToRelease() && !Train.player.currentStation.HasAnyPassangersToGoToTrain())
                        {
                            Play(stationIdle);
                            lastSpeechTime = Time.timeSinceLevelLoad;
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    private bool CheckOverSpeed()
    {
        // While overspeeding between stations, the slow-down prompt repeats at most every 15 s,
        // and any other prompt also restarts this wait.
        if (Time.timeSinceLevelLoad > lastSpeechTime + slowDownDelay)
        {
            if (Train.player.currentStation == null)
            {
                if (TrainSpeedControlManager.Instance.isOverSpeeding)
                {
                    Play(slowDown);
                    lastSpeechTime = Time.timeSinceLevelLoad;
                    return true;
                }
            }
        }
        return false;
    }

    private bool CheckTooSlow()
    {
        // Runs only after the start phase has ended, so it does not compete with the start idle
        // prompt.
        if (!checkStart)
        {
            if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay)
            {
                if (Train.player.currentStation == null)
                {
                    if (Train.player.trainController.speed < 1)
                    {
                        Play(speedUp);
                        lastSpeechTime = Time.timeSinceLevelLoad;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private void Play(AudioClip clip)
    {
        source.clip = clip;
        // Volume is read from settings on each play, so a change applies from the next prompt.
        source.volume = UserSettings.SoundVolume;
        source.Play();
    }
}
