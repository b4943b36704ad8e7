/*
 * Keeps a registry of buttons that a derived screen adds through RegisterButton, and folds their
 * states into one value in CurrentState. An enabled flag and a lock-level check are both read from
 * ValueTable entries. Derived classes handle button presses through Action.
 */
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

public abstract partial class GUIManager : MonoBehaviour
{
    /// <summary>
    /// The starting value, and the values written by SetFlagOn and SetFlagOff, are each whether a
    /// table entry is nonzero, so the method names alone do not fix true or false.
    /// </summary>
    protected bool IsEnabled = ValueTable.GetInt(3112) != 0;

    /// <summary>
    /// Keyed by Unity instance ID, so one Button object is stored at most once.
    /// </summary>
    private Dictionary<int, Button> _buttons = new Dictionary<int, Button>();
    public ButtonId CurrentState
    {
        get
        {
            // Starts from a table value, and then each active button overwrites the result
            // according to its own state and the current result, so later buttons can override
            // earlier ones.
            var result = (ButtonId)ValueTable.GetInt(3052);

            foreach (var pair in _buttons)
            {
                // Once the result matches the GetInt(3056) value, every later button is skipped,
                // so that value holds to the end.
                if ((int)result == ValueTable.GetInt(3056)) continue;
                var btn = pair.Value;
                // Inactive buttons have no effect on the result.
                if (!btn.IsActive) continue;

                if ((int)btn.CurrentState == ValueTable.GetInt(3060))
                {
                    result = (int)result == ValueTable.GetInt(3064)
                                 ? (ButtonId)ValueTable.GetInt(3068)
                                 : (ButtonId)ValueTable.GetInt(3072);
                }
                else if ((int)btn.CurrentState == ValueTable.GetInt(3076))
                {
                    result = (int)result == ValueTable.GetInt(3080)
                                 ? (ButtonId)ValueTable.GetInt(3084)
                                 : (ButtonId)ValueTable.GetInt(3088);
                }
                else
                {
                    result = (ButtonId)ValueTable.GetInt(3092);
                }
            }

            return result;
        }
    }

    protected virtual bool IsUnderLimit()
    {
        // Compares the settings lock level, as an int, against a threshold from the table.
        return (int)GameSettings.Instance.LockLevel < ValueTable.GetInt(3100);
    }

    public void SetFlagOn()
    {
        IsEnabled = ValueTable.GetInt(3104) != 0;
    }

    public void SetFlagOff()
    {
        IsEnabled = ValueTable.GetInt(3108) != 0;
    }

    /// <summary>
    /// Если дочерний класс содержит кнопки, то они должны регистрироваться через метод RegisterButton
    /// </summary>
    public void RegisterButton(Button button)
    {
        // A repeat registration of the same button is ignored rather than letting Add throw on a
        // duplicate key.
        if (!_buttons.ContainsKey(button.GetInstanceID()))
        {
            _buttons.Add(button.GetInstanceID(), button);
        }
    }

    /// <summary>
    /// функция для действий (нажатия на кнопки)
    /// </summary>
    public abstract void Action(string action);
}
