/*
 * Drives a depot screen that has two modes: choosing a train, then choosing a level. The left and
 * right buttons step the current index on the sibling DepoController. Buy takes the price from
 * Stats.Money and marks the item available. Play either moves on to level choice or loads the next
 * scene. After each change of selection or mode, SwapButtons shows the play button when the
 * selected item is available, or else the buy button labelled with its price. The money label is
 * refreshed from Stats every frame.
 */
using UnityEngine;

public class DepoInterface : MonoBehaviour
{
    private DepoController controller;
    public Mode currentMode = Mode.trainChooser;

    public GameObject buyButton;
    public GameObject playButton;
    public GameObject money;

    public GameObject  levelChooserWidget;

    private UILabel buyLabel;
    private UILabel moneyLabel;


    public enum Mode
    {
        trainChooser,
        levelChooser
    }

    private void Awake()
    {
        // Awake expects a DepoController on the same object, and it selects train 0 before
        // SwapButtons reads the current train index.
        controller = GetComponent<DepoController>();
        controller.ChooseTrain(0);
        SwapButtons();
    }

    private void Update()
    {
        // The money label is looked up lazily on the first Update and then cached.
        if (!moneyLabel)
        {
            moneyLabel = money.GetComponentInChildren<UILabel>();
        }
        moneyLabel.text = Stats.Money.ToString();
    }


    public void OnLeftButtonClick()
    {
        if (currentMode == Mode.trainChooser)
        {
            var NewNum = controller.currentTrainNum - 1;
            // Stepping left below 0 wraps to the last price entry, e.g. from 0 with three train
            // prices to index 2.
            if (NewNum < 0)
            {
                NewNum = controller.trainPrices.Length - 1;
            }
            controller.ChooseTrain(NewNum);
        }
        else
        {
            var NewNum = controller.currentLevelNum - 1;
            if (NewNum < 0)
            {
                NewNum = controller.levelPrices.Length - 1;
            }
            controller.ChooseLevel(NewNum);
        }
        SwapButtons();
    }

    public void OnRightButtonClick()
    {
        if (currentMode == Mode.trainChooser)
        {
            // Stepping right wraps modulo 3, e.g. from index 2 back to 0.
            var NewNum = (controller.currentTrainNum + 1) % 3;
            controller.ChooseTrain(NewNum);
        }
        else
        {
            var NewNum = (controller.currentLevelNum + 1) % 3;
            controller.ChooseLevel(NewNum);
        }

        SwapButtons();
    }

    public void OnPlayButtonClick()
    {
        if (currentMode == Mode.trainChooser)
        {
            ChangeMode(Mode.levelChooser);
        }
        else
        {
            // In level mode, play loads the scene that follows the current one in the build order.
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    public void OnBackButtonClick()
    {
        if (currentMode == Mode.levelChooser)
        {
            ChangeMode(Mode.trainChooser);
        }
        else
        {
            // In train mode, back loads the scene before the current one in the build order.
            Application.LoadLevel(Application.loadedLevel - 1);
        }
    }

    private void ChangeMode(Mode newMode)
    {
        if (newMode == Mode.levelChooser)
        {
            levelChooserWidget.gameObject.SetActive(true);
            // Entering level mode always resets the selection to level 0.
            controller.ChooseLevel(0);
            currentMode = Mode.levelChooser;
        }
        else
        {
            levelChooserWidget.gameObject.SetActive(false);
            currentMode = Mode.trainChooser;
        }
        SwapButtons();
    }

    public void OnBuyButtonClick()
    {
        if (currentMode == Mode.trainChooser)
        {
            // The purchase only proceeds when the money covers the price; otherwise nothing
            // changes and no message is shown.
            if (Stats.Money >= controller.trainPrices[controller.currentTrainNum])
            {
                Stats.Money -= controller.trainPrices[controller.currentTrainNum];
                Stats.MakeTrainAvailable(controller.currentTrainNum);
                // Choosing the same train again refreshes the controller once the train is
                // available, and the buttons then switch to play.
                controller.ChooseTrain(controller.currentTrainNum);
                SwapButtons();
            }
        }
        else if (currentMode == Mode.levelChooser)
        {
            if (Stats.Money >= controller.levelPrices[controller.currentLevelNum])
            {
                Stats.Money -= controller.levelPrices[controller.currentLevelNum];
                Stats.MakeLevelAvailable(controller.currentLevelNum);
                controller.ChooseLevel(controller.currentLevelNum);
                SwapButtons();
            }
        }
    }



    private void SwapButtons()
    {
        // buyLabel is cached on the first call, found as a LocalizedUILabel among the buy button's
        // children.
        if (!buyLabel)
        {
            buyLabel = buyButton.GetComponentInChildren<LocalizedUILabel>();
        }

        if (currentMode == Mode.trainChooser)
        {
            if (Stats.IsTrainAvailable(controller.currentTrainNum))
            {
                // Доступно
                buyButton.gameObject.SetActive(false);
                playButton.gameObject.SetActive(true);
            }
            else
            {
                // Ещё не купили
                playButton.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(true);
                // Concatenating with an empty string turns the price into the label text.
                buyLabel.text = "" + controller.trainPrices[controller.currentTrainNum];
            }
        }
        else if (currentMode == Mode.levelChooser)
        {
            if (Stats.IsLevelAvailable(controller.currentLevelNum))
            {
                buyButton.gameObject.SetActive(false);
                playButton.gameObject.SetActive(true);
            }
            else
            {
                playButton.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(true);
                buyLabel.text = "" + controller.levelPrices[controller.currentLevelNum];
            }
        }
    }
}
