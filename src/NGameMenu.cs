using UnityEngine;

/// <summary>
/// The in-level menu's state: playing, paused, won or lost.
/// </summary>
public class NGameMenu : MonoBehaviour
{
    public static NGameMenu Instance;

    public enum NGameMenuState
    {
        Play,
        Pause,
        Win,
        Loss
    }

    public NGameMenuState State { get; private set; }

    void Awake()
    {
        Instance = this;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Pauses while playing and resumes while paused; game time stands still during the pause.
    /// </summary>
    public void OnPauseButton_Click()
    {
        if (State == NGameMenuState.Play)
        {
            State = NGameMenuState.Pause;
            Time.timeScale = 0;
        }
        else if (State == NGameMenuState.Pause)
        {
            State = NGameMenuState.Play;
            Time.timeScale = 1;
        }
    }

    public void OnWon()
    {
        State = NGameMenuState.Win;
        GameController.Instance.StopTrain();
    }

    public void OnLost()
    {
        State = NGameMenuState.Loss;
        GameController.Instance.StopTrain();
    }
}
