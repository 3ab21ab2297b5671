/*
 * A single scene dialog with a question text, an optional icon and up to three buttons. Callers
 * fill a ModalPanelDetails, or use the one- and two-button Choice overloads that build one, and
 * call Choice on the panel returned by Instance(). Choice shows the panel, hides the icon and
 * every button, then turns back on only the parts the details describe, rewiring each shown
 * button's click listeners. With autoClose, ClosePanel is wired ahead of the caller's action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Choice uses buttonTitle as the button label and adds action as a click listener.
/// </summary>
public class EventButtonDetails
{
    public string buttonTitle;
    public Sprite buttonBackground;
    public UnityAction action;
};

public class EventSliderDetails
{
};

/// <summary>
/// button1Details must be set; button2Details and button3Details may be null, which leaves those
/// buttons hidden.
/// </summary>
public class ModalPanelDetails
{
    public string title;
    public string question;
    // dialog icon
    public Sprite iconImage;
    public Sprite panelBackgroundImage;
    public EventButtonDetails button1Details;
    public EventButtonDetails button2Details;
    public EventButtonDetails button3Details;
    public EventButtonDetails button4Details;
    public EventSliderDetails sliderDetails;
};

public class ModalPanel : MonoBehaviour
{
    public Text question;
    public Image iconImage;
    public Button button1;
    public Button button2;
    public Button button3;

    public Text button1Text;
    public Text button2Text;
    public Text button3Text;

    public GameObject modalPanelObject;

    private static ModalPanel modalPanel;

    /// <summary>
    /// Searches the scene only when nothing is cached or the cached panel has been destroyed; if
    /// none is found it logs an error and returns null.
    /// </summary>
    public static ModalPanel Instance()
    {
        if (!modalPanel)
        {
            modalPanel = FindObjectOfType(typeof(ModalPanel)) as ModalPanel;
            if (!modalPanel)
                Logger.LogError("There needs to be one active ModalPanel script on a GameObject in your scene.");
        }

        return modalPanel;
    }

    public void Choice(ModalPanelDetails details, bool autoClose = true)
    {
        Logger.Log("dialog enable");
        modalPanelObject.SetActive(true);

        // Hiding everything first keeps buttons and icons from an earlier dialog from staying
        // visible.
        iconImage.gameObject.SetActive(false);
        button1.gameObject.SetActive(false);
        button2.gameObject.SetActive(false);
        button3.gameObject.SetActive(false);

        question.text = details.question;
        if (details.iconImage)
        {
            iconImage.sprite = details.iconImage;
            iconImage.gameObject.SetActive(true);
        }


        // Clears listeners added by earlier Choice calls so old actions no longer fire.
        button1.onClick.RemoveAllListeners();
        if (autoClose)
            button1.onClick.AddListener(ClosePanel);

        // A null button1Details throws here.
        button1.onClick.AddListener(details.button1Details.action);
        button1Text.text = details.button1Details.buttonTitle;
        button1.gameObject.SetActive(true);
        // Listeners on buttons 2 and 3 are cleared only when those buttons are described;
        // otherwise they stay hidden with their old listeners.
        if (details.button2Details != null)
        {
            button2.onClick.RemoveAllListeners();
            if (autoClose)
                button2.onClick.AddListener(ClosePanel);

            button2.onClick.AddListener(details.button2Details.action);
            button2Text.text = details.button2Details.buttonTitle;
            button2.gameObject.SetActive(true);
        }
        if (details.button3Details != null)
        {
            button3.onClick.RemoveAllListeners();
            if (autoClose)
                button3.onClick.AddListener(ClosePanel);

            button3.onClick.AddListener(details.button3Details.action);
            button3Text.text = details.button3Details.buttonTitle;
            button3.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// For example, Choice("Quit?", onQuit) shows a single "Yes" button that closes the panel and
    /// then calls onQuit.
    /// </summary>
    public void Choice(string question, UnityAction callback, string btnText = "Yes", string title = "", Sprite icon = null, bool autoClose = true)
    {
        var details = new ModalPanelDetails();
        details.question = question;
        details.title = title;
        details.iconImage = icon;
        details.button1Details = new EventButtonDetails();
        details.button1Details.buttonTitle = btnText;
        details.button1Details.action = callback;

        Choice(details, autoClose);
    }

    /// <summary>
    /// Button 1 is the confirm action and button 2 the alternative; button 3 stays hidden.
    /// </summary>
    public void Choice(string question, UnityAction callback1, UnityAction callback2, string btnText1 = "Yes", string btnText2 = "No", string title = "", Sprite icon = null, bool autoClose = true)
    {
        var details = new ModalPanelDetails();
        details.question = question;
        details.title = title;
        details.iconImage = icon;
        details.button1Details = new EventButtonDetails();
        details.button1Details.buttonTitle = btnText1;
        details.button1Details.action = callback1;
        details.button2Details = new EventButtonDetails();
        details.button2Details.buttonTitle = btnText2;
        details.button2Details.action = callback2;

        Choice(details, autoClose);
    }

    /// <summary>
    /// Only hides the panel; button listeners stay attached until the next Choice.
    /// </summary>
    public void ClosePanel()
    {
        Logger.Log("disable dialog.");
        modalPanelObject.SetActive(false);
    }
}
