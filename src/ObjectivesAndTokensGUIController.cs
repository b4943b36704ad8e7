/*
 * Runs an end-of-round results panel. On ShowEffect it lays out the objective slots and decides
 * which bonus tokens were earned from score, round time and survival. It then starts a chain of
 * coroutines that reveals the earned tokens and a rank label, animates objective progress bars,
 * and plays completion and replacement animations for finished objectives. Start must run first,
 * because it caches the sprites, FX players, labels, slot transforms and button that every later
 * method indexes. m_objectiveSortOrder maps each active objective type to its slot and changes as
 * objectives complete. WaitForResultSequence polls m_introFinished, the flag IntroSequence writes
 * as its final step.
 */
using System.Collections;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

public partial class ObjectivesAndTokensGUIController : AnimatedTextBase
{
    /// <summary>
    /// Token sprites, token FX players and collected flags are indexed in parallel by token index.
    /// RevealResultSequence loops over m_collectedTokens.Length and indexes m_tokenSprites with it,
    /// so the table sizes must agree.
    /// </summary>
    private tk2dSprite[] m_tokenSprites = new tk2dSprite[ValueTable.GetInt(1808)];
    private FXPlayer[] m_tokenFXPlayers = new FXPlayer[ValueTable.GetInt(1812)];
    private bool[] m_collectedTokens = new bool[ValueTable.GetInt(1816)];
    private tk2dTextMesh m_tokenCountLabel;
    /// <summary>
    /// Filled by GetComponentsInChildren on the count label, which in Unity includes the label's
    /// own component, so this array also contains m_tokenCountLabel.
    /// </summary>
    private tk2dTextMesh[] m_tokenCountLabelsScalable;
    /// <summary>
    /// Objective slot transforms; the slot numbers stored in m_objectiveSortOrder index into this
    /// array.
    /// </summary>
    private Transform[] m_TrackedObjectives = new Transform[ValueTable.GetInt(1820)];
    /// <summary>
    /// The base scale is applied to every token in TokenSetup; the large scale is used only by
    /// CountdownSequence.
    /// </summary>
    private Vector3 m_TokenSpriteScale = Vector3.one * ValueTable.GetFloat(1824);
    private Vector3 m_TokenSpriteLargeScale = Vector3.one * ValueTable.GetFloat(1828);
    /// <summary>
    /// Vector3.forward is (0,0,1), so scaling a sprite to it collapses x and y; CountdownSequence
    /// uses it to shrink tokens out of view.
    /// </summary>
    private Vector3 m_objSpriteScale = Vector3.forward;
    /// <summary>
    /// Maps each displayed objective type to its slot index; rebuilt in ObjectiveSetup and updated
    /// by RefreshObjectivesSequence as objectives are replaced or retired.
    /// </summary>
    private Dictionary<Constants.ObjectiveType, int> m_objectiveSortOrder = new Dictionary<Constants.ObjectiveType, int>();
    private bool m_introFinished;
    /// <summary>
    /// Integer multiplier applied to most tween durations and waits; Action case 0 rewrites it for
    /// the exit phase.
    /// </summary>
    private int m_timeScale = ValueTable.GetInt(1832);
    private FXPlayer m_PopupFxPlayer;
    private tk2dTextMesh m_Tease;
    private Button m_resetButton;
    /// <summary>
    /// Static, so the name-to-case map is built once on the first Action call and then shared by
    /// every instance.
    /// </summary>
    private static Dictionary<string, int> s_actionIndices;

    void Start()
    {
        // Find already returns a Transform, so .transform yields the same object; each token child
        // is looked up under it by a formatted name.
        Transform tokenTransform = transform.Find(StringTable.Get(2143)).transform;
        for (int tokenIndex = ValueTable.GetInt(1492); tokenIndex < m_tokenSprites.Length; tokenIndex += ValueTable.GetInt(1500))
        {
            // The child name uses the index plus a table offset, so child numbering need not start
            // where the array index does.
            m_tokenSprites[tokenIndex] = tokenTransform.FindChild(string.Format(StringTable.Get(2156), (tokenIndex + ValueTable.GetInt(1496)))).GetComponent<tk2dSprite>();
            m_tokenFXPlayers[tokenIndex] = m_tokenSprites[tokenIndex].GetComponent<FXPlayer>();
        }

        m_tokenCountLabel = tokenTransform.FindChild(StringTable.Get(2173)).GetComponent<tk2dTextMesh>();
        m_tokenCountLabelsScalable = m_tokenCountLabel.transform.GetComponentsInChildren<tk2dTextMesh>();

        Transform objectiveTransform = transform.Find(StringTable.Get(2122));
        for (int i = ValueTable.GetInt(1504); i < m_TrackedObjectives.Length; i += ValueTable.GetInt(1512))
        {
            m_TrackedObjectives[i] = objectiveTransform.FindChild(string.Format(StringTable.Get(2198), (i + ValueTable.GetInt(1508))));
        }

        // GameObject.Find searches the whole scene rather than this hierarchy, and it only finds
        // active objects.
        m_resetButton = GameObject.Find(StringTable.Get(2223)).GetComponent<Button>();
        // This FX player on the objectives root plays once per completed objective in
        // RefreshObjectivesSequence.
        m_PopupFxPlayer = objectiveTransform.GetComponent<FXPlayer>();
        // Each step of this chained lookup must exist; a missing child makes the next call throw
        // NullReferenceException.
        m_Tease = objectiveTransform.FindChild(StringTable.Get(2252)).Find(StringTable.Get(2273)).FindChild(StringTable.Get(2298)).GetComponent<tk2dTextMesh>();
    }

    /// <summary>
    /// ObjectiveSetup fills m_objectiveSortOrder, and TokenSetup recomputes BonusCounter and the
    /// collected flags, before IntroSequence reads any of them.
    /// </summary>
    public override void ShowEffect()
    {
        base.ShowEffect();
        ObjectiveSetup();
        TokenSetup();

        m_resetButton.Selected = ValueTable.GetInt(1516) == 0;
        m_timeScale = ValueTable.GetInt(1520);
        // Assigned before the coroutine starts, so WaitForResultSequence sees this showing's value
        // rather than one left from an earlier run.
        m_introFinished = ValueTable.GetInt(1524) != 0;
        StartCoroutine(IntroSequence());
    }

    /// <summary>
    /// Resets the token visuals and BonusCounter. Each of three conditions (score, time, still
    /// alive) then adds to BonusCounter and marks one token slot. The result may complete a group
    /// of objectives, and finally the analytics report is filled.
    /// </summary>
    private void TokenSetup()
    {
        float threshold = ValueTable.GetFloat(1528);
        // Bonus mode depends on a named player counter. It lowers the score threshold by
        // ScoreAllowance and scales the star time by TimeMultiplier.
        bool bonusMode = PlayerController.Instance.GetNamedCounter(StringTable.Get(2329)) == ValueTable.GetInt(1532);

        for (int tokenIndex = ValueTable.GetInt(1536); tokenIndex < m_tokenSprites.Length; tokenIndex += ValueTable.GetInt(1544))
        {
            // Color.black is (0,0,0,1), so subtracting a multiple of it lowers only alpha. A
            // factor of 0.5 gives (1,1,1,0.5).
            m_tokenSprites[tokenIndex].color = Color.white - (Color.black * ValueTable.GetFloat(1540));
            m_tokenSprites[tokenIndex].scale = m_TokenSpriteScale;
        }

        // The count label is hidden at zero scale until RevealResultSequence scales it up.
        m_tokenCountLabel.transform.localScale = Vector3.zero;

        for (int tokenIndex = ValueTable.GetInt(1548); tokenIndex < m_collectedTokens.Length; tokenIndex += ValueTable.GetInt(1556))
        {
            m_collectedTokens[tokenIndex] = ValueTable.GetInt(1552) != 0;
        }

        // BonusCounter is set here before the three conditions add to it, so repeated ShowEffect
        // calls do not accumulate.
        LevelManager.Instance.BonusCounter = (uint)ValueTable.GetInt(1560);

        // The rank is cast to int to index RoundConfig.Scores, so the array needs an entry for
        // every rank. If the rank score is 1000 and the allowance is 100, bonus mode passes at
        // 900, so a score of 950 earns the token only in bonus mode.
        threshold = bonusMode ? RoundConfig.Scores[(int)PlayerController.Instance.Rank] - GameTuning.ScoreAllowance : RoundConfig.Scores[(int)PlayerController.Instance.Rank];
        if (LevelManager.Instance.PlayerStats.Stats.ComputedScore >= threshold)
        {
            LevelManager.Instance.BonusCounter += (uint)ValueTable.GetInt(1564);
            m_collectedTokens[ValueTable.GetInt(1568)] = ValueTable.GetInt(1572) != 0;
        }

        // Multiplication binds before addition, so only the star time is scaled. With total 60,
        // star 30 and multiplier 1.5, the limit is 105, and an elapsed time of 100 passes.
        threshold = bonusMode ? LevelManager.Instance.PlayerStats.Stats.TotalRoundTime + RoundConfig.StarTimes[(int)PlayerController.Instance.Rank] * GameTuning.TimeMultiplier : LevelManager.Instance.PlayerStats.Stats.TotalRoundTime + RoundConfig.StarTimes[(int)PlayerController.Instance.Rank];
        if (LevelManager.Instance.PlayerStats.Stats.ElapsedRoundTime <= threshold)
        {
            LevelManager.Instance.BonusCounter += (uint)ValueTable.GetInt(1576);
            m_collectedTokens[ValueTable.GetInt(1580)] = ValueTable.GetInt(1584) != 0;
        }

        if (!LevelManager.Instance.PlayerHealth.IsDead)
        {
            LevelManager.Instance.BonusCounter += (uint)ValueTable.GetInt(1588);
            m_collectedTokens[ValueTable.GetInt(1592)] = ValueTable.GetInt(1596) != 0;
        }

        // Only when BonusCounter equals a table count and a prerequisite flag is held does this
        // award another flag and complete the tracker of every active objective in the matching
        // group.
        if ((int)LevelManager.Instance.BonusCounter == ValueTable.GetInt(1600))
        {
            if (GameData.Instance.HasFlag((ObjectiveFlag)ValueTable.GetInt(1604)))
            {
                GameData.Instance.AwardFlag((ObjectiveFlag)ValueTable.GetInt(1608), (uint)ValueTable.GetInt(1612));
                foreach (KeyValuePair<Constants.ObjectiveType, Objective> kvp in GameData.Instance.ActiveObjectives)
                {
                    if ((int)kvp.Value.Group == ValueTable.GetInt(1616))
                    {
                        kvp.Value.Tracker.Complete();
                    }
                }
            }
        }

        // This overwrites IsDead after the survival check above has read it. Moving the line
        // earlier would change the third token's outcome.
        LevelManager.Instance.PlayerHealth.IsDead = ValueTable.GetInt(1620) != 0;
        // FillReport copies m_collectedTokens, so it must come after every token decision.
        FillReport();
    }

    /// <summary>
    /// Offsets are added to each slot's current localPosition rather than assigned, so every call
    /// shifts the three slots again.
    /// </summary>
    private void ObjectiveSetup()
    {
        Transform firstSlot = m_TrackedObjectives[ValueTable.GetInt(1624)].transform;
        firstSlot.localPosition += Vector3.left * ValueTable.GetFloat(1628);

        Transform secondSlot = m_TrackedObjectives[ValueTable.GetInt(1632)].transform;
        secondSlot.localPosition += Vector3.right * ValueTable.GetFloat(1636);

        Transform thirdSlot = m_TrackedObjectives[ValueTable.GetInt(1640)].transform;
        thirdSlot.localPosition += Vector3.left * ValueTable.GetFloat(1644);

        // With no active objectives, the slots are toggled and the tease label is enabled with its
        // localized text instead.
        if (GameData.Instance.GetActiveObjectiveCount() == 0)
        {
            m_TrackedObjectives[ValueTable.GetInt(1648)].gameObject.SetActive(ValueTable.GetInt(1652) != 0);
            m_TrackedObjectives[ValueTable.GetInt(1656)].gameObject.SetActive(ValueTable.GetInt(1660) != 0);
            m_TrackedObjectives[ValueTable.GetInt(1664)].FindChild(StringTable.Get(2346)).gameObject.SetActive(ValueTable.GetInt(1668) != 0);
            m_TrackedObjectives[ValueTable.GetInt(1672)].FindChild(StringTable.Get(2369)).gameObject.SetActive(ValueTable.GetInt(1676) != 0);
            m_TrackedObjectives[ValueTable.GetInt(1680)].FindChild(StringTable.Get(2394)).gameObject.SetActive(ValueTable.GetInt(1684) != 0);
            m_Tease.renderer.enabled = ValueTable.GetInt(1688) != 0;
            Localizer2.Instance.ApplyText(m_Tease, StringTable.Get(2423));
        }
        else
        {
            // Slots are filled in ActiveObjectives enumeration order, and each type's slot is
            // recorded. The labels are set to white so a slot starts from white regardless of the
            // gray or highlight tints that the completion tweens leave on them.
            int slot = ValueTable.GetInt(1692);
            // Cleared first, because Add throws on a key that is already present.
            m_objectiveSortOrder.Clear();
            m_Tease.renderer.enabled = ValueTable.GetInt(1696) != 0;
            tk2dTextMesh label = null;
            foreach (KeyValuePair<Constants.ObjectiveType, Objective> kvp in GameData.Instance.ActiveObjectives)
            {
                m_TrackedObjectives[slot].gameObject.SetActive(ValueTable.GetInt(1700) != 0);
                SetupObjectiveDetails(slot, kvp.Value);

                label = m_TrackedObjectives[slot].FindChild(StringTable.Get(2346)).FindChild(StringTable.Get(2462)).GetComponent<tk2dTextMesh>();
                label.color = Color.white;
                label.Commit();
                label = m_TrackedObjectives[slot].FindChild(StringTable.Get(2346)).FindChild(StringTable.Get(2491)).GetComponent<tk2dTextMesh>();
                label.color = Color.white;
                label.Commit();
                m_objectiveSortOrder.Add(kvp.Key, slot);
                // If there are more active objectives than slots, the next index runs past
                // m_TrackedObjectives and throws.
                slot += ValueTable.GetInt(1704);
            }

            // Slots past the last filled one, up to a table bound, have their active state set
            // from a table value.
            for (int i = slot; i < ValueTable.GetInt(1716); i += ValueTable.GetInt(1712))
            {
                m_TrackedObjectives[i].gameObject.SetActive(ValueTable.GetInt(1708) != 0);
            }
        }
    }

    /// <summary>
    /// Writes the title, the description and the formatted prize text. maxChars is set to each
    /// text's exact length so the mesh shows the whole string. The progress bar starts at the
    /// tracker's Previous value, and IntroSequence later animates it to Current.
    /// </summary>
    private void SetupObjectiveDetails(int orderID, Objective objective)
    {
        Transform section = m_TrackedObjectives[orderID].FindChild(StringTable.Get(2346));
        tk2dTextMesh label = section.FindChild(StringTable.Get(2462)).GetComponent<tk2dTextMesh>();
        label.text = objective.Title;
        label.maxChars = label.text.Length;
        label.Commit();
        label = section.FindChild(StringTable.Get(2491)).GetComponent<tk2dTextMesh>();
        label.text = objective.Description;
        label.maxChars = label.text.Length;
        label.Commit();
        section = m_TrackedObjectives[orderID].FindChild(StringTable.Get(2369));
        label = section.FindChild(StringTable.Get(2532)).GetComponent<tk2dTextMesh>();
        // The localized format receives the prize amount and the currency name, which is indexed
        // by the prize kind's integer value.
        label.text = string.Format(Localizer2.Instance.GetLocalizedString(StringTable.Get(1397)), objective.Prize.Amount.ToString(), Data.Catalog.CurrencyNames[(int)objective.Prize.Kind]);
        label.maxChars = label.text.Length;
        label.Commit();
        m_TrackedObjectives[orderID].FindChild(StringTable.Get(2394)).renderer.enabled = ValueTable.GetInt(1720) != 0;
        ProgressBar progressBar = section.FindChild(StringTable.Get(2553)).GetComponent<ProgressBar>();
        // Target is a uint compared against a non-negative bound, so passing this test implies
        // Target is at least 1 and the division cannot be by zero. For example, Previous 3 and
        // Target 10 gives 0.3.
        if (objective.Tracker.Target > (uint)ValueTable.GetInt(1724))
        {
            progressBar.Value = (float)objective.Tracker.Previous / (float)objective.Tracker.Target;
        }
        else
        {
            progressBar.Value = ValueTable.GetFloat(1728);
        }
    }

    /// <summary>
    /// Reveals tokens and rank, moves the slots into place, animates each bar from Previous to
    /// Current, then processes completed objectives before writing m_introFinished last.
    /// </summary>
    private IEnumerator IntroSequence()
    {
        yield return StartCoroutine(RevealResultSequence());

        for (int i = ValueTable.GetInt(73014); i < ValueTable.GetInt(73050); i += ValueTable.GetInt(73046))
        {
            // Each slot's target height is k times (N minus i), so slots step down by k. With k 2
            // and N 3, slot 0 goes to 6 and slot 1 to 4. These tweens are not awaited, so the
            // slots move together while the following WaitFor covers them.
            StartCoroutine(Tweener.MoveTo(m_TrackedObjectives[i].gameObject, ValueTable.GetInt(73018) != 0, Vector3.up * ValueTable.GetFloat(73022) * (float)(ValueTable.GetInt(73026) - i), ValueTable.GetFloat(73030) * m_timeScale, (EaseType)ValueTable.GetInt(73034), ValueTable.GetFloat(73038), ValueTable.GetInt(73042) != 0));
        }

        yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(73054), ValueTable.GetInt(73058) != 0));

        int slot = ValueTable.GetInt(73066);
        // This relies on ActiveObjectives enumerating in the same order as in ObjectiveSetup, so
        // that each bar belongs to the objective shown in its slot.
        foreach (KeyValuePair<Constants.ObjectiveType, Objective> kvp in GameData.Instance.ActiveObjectives)
        {
            // Uses the same uint Target guard as SetupObjectiveDetails, so a zero Target shows the
            // fixed table value instead of dividing.
            m_TrackedObjectives[slot].FindChild(StringTable.Get(2369)).FindChild(StringTable.Get(2553)).GetComponent<ProgressBar>().AnimateTo(kvp.Value.Tracker.Target > (uint)ValueTable.GetInt(1724) ? (float)kvp.Value.Tracker.Current / (float)kvp.Value.Tracker.Target : ValueTable.GetFloat(1728), ValueTable.GetFloat(73070));
            slot += ValueTable.GetInt(73074);
        }

        yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(73078), ValueTable.GetInt(73082) != 0));
        yield return StartCoroutine(RefreshObjectivesSequence());
        m_introFinished = ValueTable.GetInt(73094) != 0;
    }

    /// <summary>
    /// Each pass collects completed objectives and plays their completion animations, then asks
    /// GameData for each one's successor. A sentinel successor retires the slot. Any other
    /// successor takes over the same slot, gets its details and sound, and forces another pass,
    /// because it may already be complete.
    /// </summary>
    private IEnumerator RefreshObjectivesSequence()
    {
        List<Constants.ObjectiveType> completed = new List<Constants.ObjectiveType>();
        bool checkAgain = ValueTable.GetInt(73118) != 0;
        while (checkAgain)
        {
            checkAgain = ValueTable.GetInt(73122) != 0;
            // The list is passed by ref and reused across passes.
            GameData.Instance.CollectCompletedObjectives(ref completed);
            if (completed.Count <= ValueTable.GetInt(73126))
            {
                continue;
            }

            for (int index = ValueTable.GetInt(73130); index < completed.Count; index += ValueTable.GetInt(73166))
            {
                m_PopupFxPlayer.Play(StringTable.Get(22220));
                // Looks up the slot through m_objectiveSortOrder, so every completed type must
                // have been registered by ObjectiveSetup or an earlier replacement; otherwise a
                // KeyNotFoundException is thrown.
                yield return StartCoroutine(CompleteObjectiveSequence(m_objectiveSortOrder[completed[index]], completed[index]));

                if (GameData.Instance.HasObjectiveSound(completed[index]))
                {
                    if (GameData.Instance.ObjectiveSounds.ContainsKey(completed[index]))
                    {
                        string finishedSound = GameData.Instance.ObjectiveSounds[completed[index]];
                        if (!string.IsNullOrEmpty(finishedSound))
                        {
                            // The finished objective's sound is stopped only when a sound is
                            // registered for it and its name is non-empty.
                            AudioPlayer.Notifier.Stop(finishedSound);
                        }
                    }
                }

                Constants.ObjectiveType nextType = GameData.Instance.NextObjective(completed[index]);
                int slot = m_objectiveSortOrder[completed[index]];
                // The old type is removed before the successor is added at the same slot; Add
                // would throw if nextType were already a key.
                m_objectiveSortOrder.Remove(completed[index]);

                if ((int)nextType == ValueTable.GetInt(73138))
                {
                    // Retired slot: it is toggled off, and the remaining slots are set back to
                    // white after the gray tint that CompleteObjectiveSequence applied.
                    m_TrackedObjectives[slot].gameObject.SetActive(ValueTable.GetInt(73150) != 0);
                    tk2dTextMesh label = null;
                    foreach (KeyValuePair<Constants.ObjectiveType, int> item in m_objectiveSortOrder)
                    {
                        label = m_TrackedObjectives[item.Value].FindChild(StringTable.Get(2346)).FindChild(StringTable.Get(2462)).GetComponent<tk2dTextMesh>();
                        label.color = Color.white;
                        label.Commit();
                        label = m_TrackedObjectives[item.Value].FindChild(StringTable.Get(2346)).FindChild(StringTable.Get(2491)).GetComponent<tk2dTextMesh>();
                        label.color = Color.white;
                        label.Commit();
                    }

                    yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(73154), ValueTable.GetInt(73158) != 0));
                }
                else
                {
                    m_objectiveSortOrder.Add(nextType, slot);
                    if (GameData.Instance.HasObjectiveSound(nextType))
                    {
                        if (GameData.Instance.ObjectiveSounds.ContainsKey(nextType))
                        {
                            string nextSound = GameData.Instance.ObjectiveSounds[nextType];
                            if (!string.IsNullOrEmpty(nextSound))
                            {
                                AudioPlayer.Notifier.Play(nextSound);
                            }
                        }
                    }

                    // ActiveObjectives must already contain nextType, or the indexer throws.
                    SetupObjectiveDetails(m_objectiveSortOrder[nextType], GameData.Instance.ActiveObjectives[nextType]);
                    checkAgain = ValueTable.GetInt(73142) != 0;
                    yield return StartCoroutine(SlideSlotSequence(m_objectiveSortOrder[nextType]));
                }
            }
        }

        completed.Clear();
        completed = null;
        // All objectives are gone: this applies the same empty layout as ObjectiveSetup plus one
        // more slot toggle, and shows the tease text.
        if (GameData.Instance.GetActiveObjectiveCount() == 0)
        {
            m_TrackedObjectives[ValueTable.GetInt(73170)].gameObject.SetActive(ValueTable.GetInt(73174) != 0);
            m_TrackedObjectives[ValueTable.GetInt(73178)].gameObject.SetActive(ValueTable.GetInt(73182) != 0);
            m_TrackedObjectives[ValueTable.GetInt(73186)].FindChild(StringTable.Get(2346)).gameObject.SetActive(ValueTable.GetInt(73190) != 0);
            m_TrackedObjectives[ValueTable.GetInt(73194)].FindChild(StringTable.Get(2369)).gameObject.SetActive(ValueTable.GetInt(73198) != 0);
            m_TrackedObjectives[ValueTable.GetInt(73202)].FindChild(StringTable.Get(2394)).gameObject.SetActive(ValueTable.GetInt(73206) != 0);
            m_Tease.renderer.enabled = ValueTable.GetInt(73210) != 0;
            m_TrackedObjectives[ValueTable.GetInt(73214)].gameObject.SetActive(ValueTable.GetInt(73218) != 0);
            Localizer2.Instance.ApplyText(m_Tease, StringTable.Get(2423));
        }

        // Level drops and stats tracking both follow objective flags, which the completions above
        // may have changed.
        LevelManager.Instance.DropsEnabled = GameData.Instance.HasFlag((ObjectiveFlag)ValueTable.GetInt(73222));
        LevelManager.Instance.PlayerStats.IsTracking = GameData.Instance.HasFlag((ObjectiveFlag)ValueTable.GetInt(73226));
    }

    /// <summary>
    /// Grays the other slots and highlights this one, then pulses it. Next it pops a check mark and
    /// animates the prize into the HUD. Finally it flattens the details, fades the check and slides
    /// the slot left.
    /// </summary>
    private IEnumerator CompleteObjectiveSequence(int orderId, Constants.ObjectiveType objectiveType)
    {
        Transform components = m_TrackedObjectives[orderId].FindChild(StringTable.Get(2346));
        Transform title = m_TrackedObjectives[orderId].FindChild(StringTable.Get(2369));
        Transform check = m_TrackedObjectives[orderId].FindChild(StringTable.Get(2394));

        foreach (KeyValuePair<Constants.ObjectiveType, int> item in m_objectiveSortOrder)
        {
            if (item.Value != orderId)
            {
                // Started without yield, so the gray tints run during the wait below.
                StartCoroutine(Tweener.ColorTo(m_TrackedObjectives[item.Value].FindChild(StringTable.Get(2346)).FindChild(StringTable.Get(2462)).gameObject, Color.gray, ValueTable.GetFloat(73250) * m_timeScale, (EaseType)ValueTable.GetInt(73254), ValueTable.GetFloat(73258), ValueTable.GetInt(73262) != 0));
                StartCoroutine(Tweener.ColorTo(m_TrackedObjectives[item.Value].FindChild(StringTable.Get(2346)).FindChild(StringTable.Get(2491)).gameObject, Color.gray, ValueTable.GetFloat(73266) * m_timeScale, (EaseType)ValueTable.GetInt(73270), ValueTable.GetFloat(73274), ValueTable.GetInt(73278) != 0));
            }
        }

        yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(73282) * m_timeScale, ValueTable.GetInt(73286) != 0));

        // The title tween is not awaited and the description tween is, so both run together and
        // the method continues when the second ends.
        StartCoroutine(Tweener.ColorTo(components.FindChild(StringTable.Get(2462)).gameObject, ColorPalette.Highlight, ValueTable.GetFloat(73294) * m_timeScale, (EaseType)ValueTable.GetInt(73298), ValueTable.GetFloat(73302), ValueTable.GetInt(73306) != 0));
        yield return StartCoroutine(Tweener.ColorTo(components.FindChild(StringTable.Get(2491)).gameObject, ColorPalette.Highlight, ValueTable.GetFloat(73310) * m_timeScale, (EaseType)ValueTable.GetInt(73314), ValueTable.GetFloat(73318), ValueTable.GetInt(73322) != 0));

        for (int pulse = ValueTable.GetInt(73330); pulse < ValueTable.GetInt(73362); pulse += ValueTable.GetInt(73358))
        {
            // Each pulse is awaited, so repeats run one after another toward the same fixed scale.
            yield return StartCoroutine(Tweener.ScaleTo(m_TrackedObjectives[orderId].gameObject, Vector3.one * ValueTable.GetFloat(73334), ValueTable.GetFloat(73338) * m_timeScale, (EaseType)ValueTable.GetInt(73342), ValueTable.GetFloat(73346), ValueTable.GetInt(73350) != 0));
        }

        AnimateTitle(title, ValueTable.GetFloat(73366), ValueTable.GetFloat(73370), (EaseType)ValueTable.GetInt(73374), ValueTable.GetFloat(73378), ValueTable.GetInt(73382) != 0);
        check.gameObject.SetActive(ValueTable.GetInt(73386) != 0);
        check.renderer.enabled = ValueTable.GetInt(73390) != 0;
        // The check starts at zero scale, overshoots to a table scale, then settles at one. These
        // two durations are not multiplied by m_timeScale.
        check.GetComponent<tk2dBaseSprite>().scale = Vector3.zero;
        yield return StartCoroutine(Tweener.ScaleTo(check.gameObject, Vector3.one * ValueTable.GetFloat(73394), ValueTable.GetFloat(73398), (EaseType)ValueTable.GetInt(73402), ValueTable.GetFloat(73406), ValueTable.GetInt(73410) != 0));

        yield return StartCoroutine(Tweener.ScaleTo(check.gameObject, Vector3.one, ValueTable.GetFloat(73418), (EaseType)ValueTable.GetInt(73422), ValueTable.GetFloat(73426), ValueTable.GetInt(73430) != 0));

        // Animates the HUD stat from the current inventory count to count plus Amount; this method
        // itself does not change InventoryCounts.
        AnimatePrize(GameData.Instance.ActiveObjectives[objectiveType], ValueTable.GetFloat(73438) * m_timeScale);
        // Vector3.right is (1,0,0), so the details keep their width and collapse vertically;
        // SlideSlotSequence later scales them back to one.
        StartCoroutine(Tweener.ScaleTo(components.gameObject, Vector3.right, ValueTable.GetFloat(73442) * m_timeScale, (EaseType)ValueTable.GetInt(73446), ValueTable.GetFloat(73450), ValueTable.GetInt(73454) != 0));
        yield return StartCoroutine(Tweener.FadeTo(check.gameObject, ValueTable.GetFloat(73458), ValueTable.GetFloat(73462) * m_timeScale, (EaseType)ValueTable.GetInt(73466), ValueTable.GetFloat(73470), ValueTable.GetInt(73474) != 0));

        yield return StartCoroutine(Tweener.MoveTo(m_TrackedObjectives[orderId].gameObject, ValueTable.GetInt(73482) != 0, m_TrackedObjectives[orderId].localPosition + Vector3.left * ValueTable.GetFloat(73486), ValueTable.GetFloat(73490) * m_timeScale, (EaseType)ValueTable.GetInt(73494), ValueTable.GetFloat(73498), ValueTable.GetInt(73502) != 0));

        // Restores the check sprite's color to white after the fade, for when the slot's check is
        // shown again.
        check.GetComponent<tk2dBaseSprite>().color = Color.white;
    }

    private void AnimatePrize(Objective objective, float duration)
    {
        // InventoryCounts is indexed by the prize kind's integer value, the same index used for
        // currency names in SetupObjectiveDetails.
        LevelManager.Instance.Hud.AnimateStatValue(objective.Prize.Kind, PlayerController.Instance.InventoryCounts[(int)objective.Prize.Kind], PlayerController.Instance.InventoryCounts[(int)objective.Prize.Kind] + (int)objective.Prize.Amount, duration);
    }

    /// <summary>
    /// Brings a replacement objective into a slot: it shifts the slot right and slides it back,
    /// restores the other slots to white, and unflattens the details.
    /// </summary>
    private IEnumerator SlideSlotSequence(int orderId)
    {
        Transform components = m_TrackedObjectives[orderId].FindChild(StringTable.Get(2346));
        Transform title = m_TrackedObjectives[orderId].FindChild(StringTable.Get(2369));
        m_TrackedObjectives[orderId].FindChild(StringTable.Get(2394)).renderer.enabled = ValueTable.GetInt(73530) != 0;
        title.localScale = Vector3.one;
        AnimateTitle(title, ValueTable.GetFloat(73534), ValueTable.GetFloat(73538), (EaseType)ValueTable.GetInt(73542), ValueTable.GetFloat(73546), ValueTable.GetInt(73550) != 0);
        components.localScale = Vector3.right;
        Transform slotTransform = m_TrackedObjectives[orderId];
        slotTransform.localPosition += Vector3.right * ValueTable.GetFloat(73554);
        // The target is Vector3.up times y, so x and z become zero; the slot ends at x = 0 rather
        // than at the horizontal offset ObjectiveSetup added.
        yield return StartCoroutine(Tweener.MoveTo(m_TrackedObjectives[orderId].gameObject, ValueTable.GetInt(73558) != 0, Vector3.up * m_TrackedObjectives[orderId].localPosition.y, ValueTable.GetFloat(73562) * m_timeScale, (EaseType)ValueTable.GetInt(73566), ValueTable.GetFloat(73570), ValueTable.GetInt(73574) != 0));

        foreach (KeyValuePair<Constants.ObjectiveType, int> item in m_objectiveSortOrder)
        {
            if (item.Value != orderId)
            {
                StartCoroutine(Tweener.ColorTo(m_TrackedObjectives[item.Value].FindChild(StringTable.Get(2346)).FindChild(StringTable.Get(2462)).gameObject, Color.white, ValueTable.GetFloat(73582) * m_timeScale, (EaseType)ValueTable.GetInt(73586), ValueTable.GetFloat(73590), ValueTable.GetInt(73594) != 0));
                StartCoroutine(Tweener.ColorTo(m_TrackedObjectives[item.Value].FindChild(StringTable.Get(2346)).FindChild(StringTable.Get(2491)).gameObject, Color.white, ValueTable.GetFloat(73598) * m_timeScale, (EaseType)ValueTable.GetInt(73602), ValueTable.GetFloat(73606), ValueTable.GetInt(73610) != 0));
            }
        }

        AnimateTitle(title, ValueTable.GetFloat(73614), ValueTable.GetFloat(73618) * m_timeScale, (EaseType)ValueTable.GetInt(73622), ValueTable.GetFloat(73626), ValueTable.GetInt(73630) != 0);
        yield return StartCoroutine(Tweener.ScaleTo(components.gameObject, Vector3.one, ValueTable.GetFloat(73634) * m_timeScale, (EaseType)ValueTable.GetInt(73638), ValueTable.GetFloat(73642), ValueTable.GetInt(73646) != 0));
    }

    /// <summary>
    /// Collected tokens play their FX and fade one at a time with a pause after each; uncollected
    /// ones are skipped with no delay. The rank text then goes onto every count label, and the
    /// label scales in two stages.
    /// </summary>
    private IEnumerator RevealResultSequence()
    {
        for (int tokenIndex = ValueTable.GetInt(73674); tokenIndex < m_collectedTokens.Length; tokenIndex += ValueTable.GetInt(73690))
        {
            if (m_collectedTokens[tokenIndex])
            {
                yield return StartCoroutine(FlyTokenSequence(m_tokenSprites[tokenIndex].gameObject, m_tokenFXPlayers[tokenIndex]));
                yield return new WaitForSeconds(ValueTable.GetFloat(73682) * m_timeScale);
            }
        }

        string rank = GetRankText();
        string rankText = rank;
        // Every rank except one matching string gets a random number from RandomUtil.Range
        // appended.
        if (!rankText.Equals(StringTable.Get(2684)))
        {
            rankText = rankText.Insert(rankText.Length, Localizer.RandomUtil.Range(ValueTable.GetInt(73694), ValueTable.GetInt(73698)).ToString());
        }

        Localizer2.Instance.ApplyText(m_tokenCountLabel, string.Format(StringTable.Get(22251), rankText));
        int labelIndex = ValueTable.GetInt(73702);
        while (labelIndex < m_tokenCountLabelsScalable.Length)
        {
            // m_tokenCountLabelsScalable includes the main label, so it receives the same text
            // twice.
            Localizer2.Instance.ApplyText(m_tokenCountLabelsScalable[labelIndex], string.Format(StringTable.Get(22251), rankText));
            labelIndex += ValueTable.GetInt(73706);
        }

        // FxPlayer is fetched lazily from this object on first use.
        if (FxPlayer == null)
        {
            FxPlayer = GetComponent<FXPlayer>();
        }

        // The unsuffixed rank is used here, so the random suffix never changes the FX name, which
        // is a prefix plus the lowercased rank.
        FxPlayer.Play(StringTable.Get(6191) + rank.ToLower());
        yield return StartCoroutine(Tweener.ScaleTo(m_tokenCountLabel.gameObject, Vector3.one * ValueTable.GetFloat(73710), ValueTable.GetFloat(73714) * m_timeScale, (EaseType)ValueTable.GetInt(73718), ValueTable.GetFloat(73722), ValueTable.GetInt(73726) != 0));
        yield return StartCoroutine(Tweener.ScaleTo(m_tokenCountLabel.gameObject, Vector3.one * ValueTable.GetFloat(73734), ValueTable.GetFloat(73738) * m_timeScale, (EaseType)ValueTable.GetInt(73742), ValueTable.GetFloat(73746), ValueTable.GetInt(73750) != 0));
    }

    private IEnumerator FlyTokenSequence(GameObject target, FXPlayer targetFXPlayer)
    {
        targetFXPlayer.Play(StringTable.Get(22282));
        yield return StartCoroutine(Tweener.FadeTo(target, ValueTable.GetFloat(73778), ValueTable.GetFloat(73782) * m_timeScale, (EaseType)ValueTable.GetInt(73786), ValueTable.GetFloat(73790), ValueTable.GetInt(73794) != 0));
    }

    /// <summary>
    /// Resets BonusCounter, enlarges three token sprites together, then collapses them and closes
    /// the page. None of these durations use m_timeScale.
    /// </summary>
    private IEnumerator CountdownSequence()
    {
        m_tokenCountLabel.gameObject.transform.localScale = Vector3.zero;
        LevelManager.Instance.BonusCounter = (uint)ValueTable.GetInt(73822);
        // The first two tweens of each trio are started without yield and only the third is
        // awaited, so all three play together.
        StartCoroutine(Tweener.ScaleTo(m_tokenSprites[ValueTable.GetInt(73826)].gameObject, m_TokenSpriteLargeScale, ValueTable.GetFloat(73830), (EaseType)ValueTable.GetInt(73834), ValueTable.GetFloat(73838), ValueTable.GetInt(73842) != 0));
        StartCoroutine(Tweener.ScaleTo(m_tokenSprites[ValueTable.GetInt(73846)].gameObject, m_TokenSpriteLargeScale, ValueTable.GetFloat(73850), (EaseType)ValueTable.GetInt(73854), ValueTable.GetFloat(73858), ValueTable.GetInt(73862) != 0));
        yield return StartCoroutine(Tweener.ScaleTo(m_tokenSprites[ValueTable.GetInt(73866)].gameObject, m_TokenSpriteLargeScale, ValueTable.GetFloat(73870), (EaseType)ValueTable.GetInt(73874), ValueTable.GetFloat(73878), ValueTable.GetInt(73882) != 0));

        StartCoroutine(Tweener.ScaleTo(m_tokenSprites[ValueTable.GetInt(73890)].gameObject, m_objSpriteScale, ValueTable.GetFloat(73894), (EaseType)ValueTable.GetInt(73898), ValueTable.GetFloat(73902), ValueTable.GetInt(73906) != 0));
        StartCoroutine(Tweener.ScaleTo(m_tokenSprites[ValueTable.GetInt(73910)].gameObject, m_objSpriteScale, ValueTable.GetFloat(73914), (EaseType)ValueTable.GetInt(73918), ValueTable.GetFloat(73922), ValueTable.GetInt(73926) != 0));
        yield return StartCoroutine(Tweener.ScaleTo(m_tokenSprites[ValueTable.GetInt(73930)].gameObject, m_objSpriteScale, ValueTable.GetFloat(73934), (EaseType)ValueTable.GetInt(73938), ValueTable.GetFloat(73942), ValueTable.GetInt(73946) != 0));

        yield return new WaitForSeconds(ValueTable.GetFloat(73954));

        // Pops the page before refreshing the GUI manager.
        PageNavigator.Instance.Pop();
        LevelManager.Instance.GuiManager.Refresh();
    }

    /// <summary>
    /// A null name or a name not in the map does nothing. Case 0 starts the exit sequence. Cases 1
    /// to 3 differ only in the table values they write before loading the same scene.
    /// </summary>
    public override void Action(string name)
    {
        if (name != null)
        {
            if (s_actionIndices == null)
            {
                // The dictionary capacity is read from the table; four names are then added.
                Dictionary<string, int> dictionary = new Dictionary<string, int>(ValueTable.GetInt(1732));
                dictionary.Add(StringTable.Get(1315), ValueTable.GetInt(1736));
                dictionary.Add(StringTable.Get(2576), ValueTable.GetInt(1740));
                dictionary.Add(StringTable.Get(2597), ValueTable.GetInt(1744));
                dictionary.Add(StringTable.Get(2622), ValueTable.GetInt(1748));
                s_actionIndices = dictionary;
            }

            int caseSelection;
            if (s_actionIndices.TryGetValue(name, out caseSelection))
            {
                switch (caseSelection)
                {
                    case 0:
                        // Selected is set and m_timeScale rewritten before the exit waits, so the
                        // countdown and any remaining intro tweens use the new scale.
                        m_resetButton.Selected = ValueTable.GetInt(1752) == 0;
                        m_timeScale = ValueTable.GetInt(1756);
                        StartCoroutine(WaitForResultSequence());
                        break;
                    case 1:
                        Data.Catalog.PendingRestart = ValueTable.GetInt(1760) != 0;
                        Data.Catalog.StartScreen = ValueTable.GetInt(1764);
                        Preferences.Instance.LoadScene(StringTable.Get(2651), ValueTable.GetInt(1768) != 0);
                        break;
                    case 2:
                        Data.Catalog.PendingRestart = ValueTable.GetInt(1772) != 0;
                        Data.Catalog.StartScreen = ValueTable.GetInt(1776);
                        Preferences.Instance.LoadScene(StringTable.Get(2651), ValueTable.GetInt(1780) != 0);
                        break;
                    case 3:
                        Data.Catalog.PendingRestart = ValueTable.GetInt(1784) != 0;
                        Data.Catalog.StartScreen = ValueTable.GetInt(1788);
                        Preferences.Instance.LoadScene(StringTable.Get(2651), ValueTable.GetInt(1792) != 0);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Polls once per frame until IntroSequence writes its flag. BonusCounter then chooses between
    /// the countdown and popping the page with a game-state change.
    /// </summary>
    private IEnumerator WaitForResultSequence()
    {
        while (!m_introFinished)
        {
            yield return null;
        }

        if ((int)LevelManager.Instance.BonusCounter == ValueTable.GetInt(73986))
        {
            StartCoroutine(CountdownSequence());
        }
        else
        {
            PageNavigator.Instance.Pop();
            LevelManager.Instance.ChangeGameState((Constants.GameStateType)ValueTable.GetInt(73990));
        }
    }

    /// <summary>
    /// Maps BonusCounter minus a table offset to one of three rank strings, with a default for any
    /// other result.
    /// </summary>
    private string GetRankText()
    {
        string rank = string.Empty;
        uint tokensCollected = LevelManager.Instance.BonusCounter;
        // The uint is cast to int before subtracting, so a count below the offset gives a negative
        // value and lands in default.
        switch ((int)tokensCollected - ValueTable.GetInt(1796))
        {
            case 0:
                rank = StringTable.Get(2660);
                break;
            case 1:
                rank = StringTable.Get(2669);
                break;
            case 2:
                rank = StringTable.Get(2684);
                break;
            default:
                rank = StringTable.Get(2699);
                break;
        }

        return rank;
    }

    /// <summary>
    /// Copies the player score, elapsed round time and computed score into the analytics report,
    /// then copies each token's collected flag. report.Flags must be at least as long as
    /// m_collectedTokens.
    /// </summary>
    private void FillReport()
    {
        ReportData report = AnalyticsManager.Instance.Tracker.Data;
        report.Level = PlayerController.Instance.Score;
        report.Ratio = LevelManager.Instance.PlayerStats.Stats.ElapsedRoundTime;
        report.Size = LevelManager.Instance.PlayerStats.Stats.ComputedScore;
        for (int tokenIndex = ValueTable.GetInt(1800); tokenIndex < m_collectedTokens.Length; tokenIndex += ValueTable.GetInt(1804))
        {
            report.Flags[tokenIndex] = m_collectedTokens[tokenIndex];
        }
    }
}
