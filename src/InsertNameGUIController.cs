/*
 * Runs a name-entry dialog. ShowEffect opens the touch keyboard and starts a fade pulse on the
 * input text. Update copies the keyboard text into the input mesh each frame and reopens the
 * keyboard when asked. CheckInput accepts a name only if it differs from the localized
 * placeholder, then closes the page and reports true through the callback given to
 * SetResultCallback. ShowEffect assigns InputText and keyboard, which Update reads.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using Gameplay;
public class InsertNameGUIController : AnimatedTextBase
{
    private tk2dTextMesh ConfirmText;
    private tk2dTextMesh CounterText;
    private tk2dTextMesh InputText;
    private TouchScreenKeyboard keyboard;
    /// <summary>
    /// While true, PulseInput keeps looping. CheckInput clears it, so the pulse stops after its
    /// current cycle.
    /// </summary>
    private bool waitForKeyboard;
    private int frame = 0;
    int framecounter = 0;
    private int lastamount = 0;
    private int lasttimesamount = 0;
    private int lastframe = 0;

    private Action<bool> _confirmCallback;

    /// <summary>
    /// Set by a failed confirm or by Escape, Menu or Backspace; Update reopens the keyboard on a
    /// frame where it is hidden, then clears the flag.
    /// </summary>
    private bool reopenKeyboard;

	void Start () {
        TouchScreenKeyboard.hideInput = true;
        CounterText = transform.FindChild("NameDialog").FindChild("CounterText").GetComponent<tk2dTextMesh>();
        ConfirmText = transform.FindChild("NameDialog").FindChild("ConfirmMessage").GetComponent<tk2dTextMesh>();
    }
    /// <summary>
    /// Localized placeholder shown while the input is empty; CheckInput treats text equal to it as
    /// no name entered.
    /// </summary>
    string oldText = string.Empty;
    void Update()
    {
        if (!TouchScreenKeyboard.visible)
        {

            if (reopenKeyboard)
            {
                
                keyboard = TouchScreenKeyboard.Open("");
                reopenKeyboard = false;
            }
        }
        // Live keyboard text takes priority over the other branches and allows 30 characters,
        // while the placeholder uses a 22-character limit.
        if (TouchScreenKeyboard.visible && keyboard.text != string.Empty)
        {
            InputText.text = keyboard.text;
            InputText.maxChars = 30;
            InputText.Commit();
            waitForKeyboard = true;
        }
        else if (InputText.text.Length == 30)
        {
            // Text exactly 30 characters long, with no live keyboard text, is cleared; the next
            // frame then restores the placeholder.
            InputText.text = string.Empty;
            InputText.Commit();

        }
        else if (InputText.text.Equals(string.Empty))
        {
            InputText.text = oldText;
            InputText.maxChars = 22;
            InputText.Commit();
            // The pulse starts only if no loop is flagged as running, so coroutines do not stack.
            if (!waitForKeyboard)
            {
                waitForKeyboard = true;

                StartCoroutine(PulseInput());
            }
        }

        // A finished keyboard whose text is still the placeholder or empty leaves the dialog open
        // and queues a reopen.
        if (keyboard.done)
        {
            // CheckInput closes the dialog itself when it accepts the name.
            if (!CheckInput())
            {
                reopenKeyboard = true;
            }
            
        }

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Backspace))
        {
            reopenKeyboard = true;
        }
        return;
    }

    public override void ShowEffect()
    {
        base.ShowEffect();
        if (InputText == null)
        {
            InputText = transform.FindChild("NameDialog").FindChild("NameInput").GetComponent<tk2dTextMesh>();
        }
        Localizer2.Instance.ApplyText(InputText, "NAME");
        // oldText must equal the string applied to InputText so CheckInput can recognize the
        // unchanged placeholder.
        oldText = Localizer2.Instance.GetLocalizedString("NAME");
        if (ConfirmText == null)
        {
            // Start fills the counter and confirm meshes, so it is called directly when ShowEffect
            // runs before them.
            Start();
        }
        UpdateCounter();
        keyboard = TouchScreenKeyboard.Open("");
        waitForKeyboard = true;

        StartCoroutine(PulseInput());

    }

    private bool CheckInput()
    {
        if (!InputText.text.Equals(oldText))
        {
            if (!InputText.text.Equals(string.Empty))
            {
                waitForKeyboard = false;
                Close();
                if (_confirmCallback != null)
                    _confirmCallback(true);
                return true;
            }
        }
        return false;
    }

    public override void Action(string action)
    {
        // BackButton tries to confirm; back closes without the callback; backbutton and other
        // actions do nothing.
        switch (action)
        {
            case "BackButton":
                CheckInput();
                break;
            case "backbutton":
                break;
            case "back":
                Close();
                break;
            default:
                break;
        }
    }

    public void SetResultCallback(Action<bool> onfinish)
    {
        _confirmCallback = onfinish;
    }

    private IEnumerator PulseInput()
    {
        // One cycle fades out over 0.5 s, waits 0.2 s, fades in over 0.5 s and waits 0.2 s, 1.4 s
        // in all; the flag is read only between cycles.
        while (waitForKeyboard)
        {
            yield return StartCoroutine(Tweener.FadeTo(InputText.gameObject, 0f, 0.5f, EaseType.Linear, 0f, false));

            yield return StartCoroutine(Tweener.WaitFor(0.2f, false));

            yield return StartCoroutine(Tweener.FadeTo(InputText.gameObject, 1f, 0.5f, EaseType.Linear, 0f, false));

            yield return StartCoroutine(Tweener.WaitFor(0.2f, false));
        }

    }

    private void UpdateCounter()
    {
        // Three random digits, one per line.
        ConfirmText.text = string.Concat(Localizer.RandomUtil.Range(0, 10), "\n", Localizer.RandomUtil.Range(0, 10), "\n", Localizer.RandomUtil.Range(0, 10));
        ConfirmText.Commit();
        int amount = Localizer.RandomUtil.Range(0, 4);
        switch (amount)
        {
            case 0: CounterText.text = "player_does_not_want_to_postfix";
                break;
            case 1: CounterText.text = "player_does_not_like_the_answers";
                break;
            case 2: CounterText.text = "player_is_ready";
                break;
            case 3: CounterText.text = "player_wants";
                break;
        }

        // Even picks get the name key appended, odd ones a newline; for example, 2 gives
        // player_is_ready followed by talked_character_name.
        if (amount % 2 == 0)
        {
            CounterText.text += "talked_character_name";
        }
        else
        {
            CounterText.text += "\n";
        }
        CounterText.Commit();
    }
    private void Close()
    {
        if (TouchScreenKeyboard.visible)
            keyboard.active = false;
        PageNavigator.Instance.Pop();
    }

}
