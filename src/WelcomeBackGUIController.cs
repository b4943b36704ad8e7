/// <summary>
/// Shows the welcome-back login-streak panel and hands out the daily streak rewards. Start reads
/// the player's login streak, caps it at a table value, and stores it in both displayStreak and
/// rewardStreak. ShowEffect then caches the labels and sprites, dims the five icons and starts
/// RunSequence, which reveals one icon per reached day in turn. Start must have run first, because
/// SetupLabels searches under the data object it finds. When Action receives the mapped confirm
/// string, GrantRewards hands out every tier up to rewardStreak and saves before the page is
/// popped.
/// </summary>
public class WelcomeBackGUIController : Gameplay.AnimatedTextBase
{
    /// <summary>
    /// Root panel object, found by name in Start; RefreshRect toggles its active state.
    /// </summary>
    private UnityEngine.GameObject rect;
    /// <summary>
    /// Child of rect that holds the five slot groups and the locked marker; SetupLabels throws if
    /// Start has not assigned it yet.
    /// </summary>
    private UnityEngine.GameObject data;
    /// <summary>
    /// Raw login streak, read after UpdateDailyBonus, before it is capped into displayStreak.
    /// </summary>
    private int currentStreak;
    private tk2dTextMesh streakPopTextMesh;
    private tk2dTextMesh streakTitleTextMesh;
    private tk2dTextMesh streakTextMesh;
    private tk2dTextMesh xpTextMesh;
    private tk2dTextMesh goldTextMesh;
    private tk2dTextMesh itemTextMesh;
    private tk2dTextMesh awardsTextMesh;
    private UnityEngine.GameObject streakGroup;
    private UnityEngine.GameObject xpGroup;
    private UnityEngine.GameObject goldGroup;
    private UnityEngine.GameObject itemGroup;
    private UnityEngine.GameObject awardsGroup;
    private UnityEngine.GameObject locked;
    private tk2dSprite streakSprite;
    private tk2dSprite xpSprite;
    private tk2dSprite goldSprite;
    private tk2dSprite itemSprite;
    private tk2dSprite awardsSprite;
    /// <summary>
    /// showDelay and lineDelay gather elapsed seconds in Update each frame while the component is
    /// enabled.
    /// </summary>
    private float showDelay;
    private float lineDelay;
    /// <summary>
    /// Copy of the capped streak taken in Start; GrantRewards picks its reward tiers by this value,
    /// not by displayStreak.
    /// </summary>
    private int rewardStreak;
    /// <summary>
    /// Holds a table default until Start replaces it with the capped streak; RunSequence compares
    /// against it to decide how many days to animate.
    /// </summary>
    private int displayStreak = Gameplay.ValueTable.GetInt(3036);
    /// <summary>
    /// Static lookup from action string to case index, shared by all instances and built lazily on
    /// the first non-null Action call.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, int> actionMap;
    public WelcomeBackGUIController()
    {
    }
    private void Start()
    {
        {
            this.rect = UnityEngine.GameObject.Find(Gameplay.StringTable.Get(4669));
            this.data = this.rect.transform.FindChild(Gameplay.StringTable.Get(4704)).gameObject;
            // Called before LoginStreak is read, so the streak used below is the value after the
            // daily bonus update.
            Gameplay.PlayerController.Instance.UpdateDailyBonus();
            this.currentStreak = Gameplay.PlayerController.Instance.LoginStreak;
            // Streaks below the table threshold are shown as they are; any other streak is
            // replaced by a fixed table value, which caps what is shown and rewarded.
            if (this.currentStreak < Gameplay.ValueTable.GetInt(2880))
            {
                this.displayStreak = this.currentStreak;
            }
            else
            {
                this.displayStreak = Gameplay.ValueTable.GetInt(2884);
            }
            // Rewards follow the capped value, so they match the icons RunSequence lights up.
            this.rewardStreak = this.displayStreak;
        }
    }
    public override void ShowEffect()
    {
        {
            base.ShowEffect();
            // Must run before RunSequence starts, because AnimateDay tweens the sprites and pop
            // text mesh cached here.
            this.SetupLabels();
            Gameplay.PlayerController.Instance.DailyBonusReady = Gameplay.ValueTable.GetInt(2888) != 0;
            // This wait is started on its own and not awaited, so it runs alongside RunSequence
            // rather than delaying it.
            base.StartCoroutine(Gameplay.Tweener.WaitFor(Gameplay.ValueTable.GetFloat(2892), Gameplay.ValueTable.GetInt(2896) != 0));
            base.StartCoroutine(this.RunSequence());
        }
    }
    private void Update()
    {
        {
            {
                this.showDelay += UnityEngine.Time.deltaTime;
                this.lineDelay += UnityEngine.Time.deltaTime;
            }
        }
    }
    public override void Action(string action)
    {
        {
            // A null action is ignored. Other strings go through actionMap, and strings not in it
            // fall through with no effect.
            switch (action)
            {
            case null:
                {
                    break;
                }

            default:
                {
                    if (WelcomeBackGUIController.actionMap == null)
                    {
                        // Initial capacity comes from the table; only one entry is added.
                        System.Collections.Generic.Dictionary<string, int> map = new System.Collections.Generic.Dictionary<string, int>(Gameplay.ValueTable.GetInt(2900));
                        map.Add(Gameplay.StringTable.Get(3116), Gameplay.ValueTable.GetInt(2904));
                        WelcomeBackGUIController.actionMap = map;
                    }
                    int index;
                    if (WelcomeBackGUIController.actionMap.TryGetValue(action, out index))
                    {
                        switch (index)
                        {
                        // Only index 0 is handled. Rewards are granted and saved before the page
                        // is popped and the flag is set.
                        case 0:
                            {
                                this.GrantRewards();
                                Gameplay.PageNavigator.Instance.Pop();
                                this.SetFlagOn();
                                break;
                            }
                        }
                    }

                    break;
                }
            }
        }
    }
    private void SetupLabels()
    {
        {
            // The pop and title meshes are direct children of this object; the slot groups below
            // sit under data instead.
            this.streakPopTextMesh = base.transform.FindChild(Gameplay.StringTable.Get(4733)).GetComponent<tk2dTextMesh>();
            this.streakTitleTextMesh = base.transform.FindChild(Gameplay.StringTable.Get(4768)).GetComponent<tk2dTextMesh>();
            this.streakGroup = this.data.transform.FindChild(Gameplay.StringTable.Get(4791)).gameObject;
            this.xpGroup = this.data.transform.FindChild(Gameplay.StringTable.Get(4814)).gameObject;
            this.goldGroup = this.data.transform.FindChild(Gameplay.StringTable.Get(4837)).gameObject;
            this.itemGroup = this.data.transform.FindChild(Gameplay.StringTable.Get(4860)).gameObject;
            this.awardsGroup = this.data.transform.FindChild(Gameplay.StringTable.Get(4883)).gameObject;
            this.locked = this.data.transform.FindChild(Gameplay.StringTable.Get(4906)).gameObject;
            this.streakTextMesh = this.streakGroup.transform.FindChild(Gameplay.StringTable.Get(4927)).gameObject.GetComponent<tk2dTextMesh>();
            this.xpTextMesh = this.xpGroup.transform.FindChild(Gameplay.StringTable.Get(4960)).gameObject.GetComponent<tk2dTextMesh>();
            this.goldTextMesh = this.goldGroup.transform.FindChild(Gameplay.StringTable.Get(4993)).gameObject.GetComponent<tk2dTextMesh>();
            this.itemTextMesh = this.itemGroup.transform.FindChild(Gameplay.StringTable.Get(5026)).gameObject.GetComponent<tk2dTextMesh>();
            this.awardsTextMesh = this.awardsGroup.transform.FindChild(Gameplay.StringTable.Get(5059)).gameObject.GetComponent<tk2dTextMesh>();
            this.streakSprite = this.streakGroup.transform.FindChild(Gameplay.StringTable.Get(5092)).gameObject.GetComponent<tk2dSprite>();
            this.xpSprite = this.xpGroup.transform.FindChild(Gameplay.StringTable.Get(5127)).gameObject.GetComponent<tk2dSprite>();
            this.goldSprite = this.goldGroup.transform.FindChild(Gameplay.StringTable.Get(5162)).gameObject.GetComponent<tk2dSprite>();
            this.itemSprite = this.itemGroup.transform.FindChild(Gameplay.StringTable.Get(5197)).gameObject.GetComponent<tk2dSprite>();
            this.awardsSprite = this.awardsGroup.transform.FindChild(Gameplay.StringTable.Get(5232)).gameObject.GetComponent<tk2dSprite>();
            // One localized prefix is put in front of each slot's own suffix. SetText then sizes
            // maxChars to the full string so the text fits.
            string prefix = Gameplay.Localizer2.Instance.GetLocalizedString(Gameplay.StringTable.Get(1172));
            this.SetText(this.streakTextMesh, prefix + Gameplay.StringTable.Get(5267));
            this.SetText(this.xpTextMesh, prefix + Gameplay.StringTable.Get(5272));
            this.SetText(this.goldTextMesh, prefix + Gameplay.StringTable.Get(5277));
            this.SetText(this.itemTextMesh, prefix + Gameplay.StringTable.Get(5282));
            this.SetText(this.awardsTextMesh, prefix + Gameplay.StringTable.Get(5287));
            Gameplay.Localizer2.Instance.ApplyText(this.streakTitleTextMesh, Gameplay.StringTable.Get(5292));
            // Icons start at table scales. AnimateDay tweens each lit icon back to Vector3.one.
            this.streakSprite.scale = UnityEngine.Vector3.one * Gameplay.ValueTable.GetFloat(2908);
            this.xpSprite.scale = UnityEngine.Vector3.one * Gameplay.ValueTable.GetFloat(2912);
            this.goldSprite.scale = UnityEngine.Vector3.one * Gameplay.ValueTable.GetFloat(2916);
            this.itemSprite.scale = UnityEngine.Vector3.one * Gameplay.ValueTable.GetFloat(2920);
            this.awardsSprite.scale = UnityEngine.Vector3.one * Gameplay.ValueTable.GetFloat(2924);
            // All five icons share this dim colour until AnimateDay tweens a reached day's icon to
            // white.
            UnityEngine.Color dimColor = new UnityEngine.Color(Gameplay.ValueTable.GetFloat(2928), Gameplay.ValueTable.GetFloat(2932), Gameplay.ValueTable.GetFloat(2936), Gameplay.ValueTable.GetFloat(2940));
            this.streakSprite.color = dimColor;
            this.xpSprite.color = dimColor;
            this.goldSprite.color = dimColor;
            this.awardsSprite.color = dimColor;
            this.itemSprite.color = dimColor;
        }
    }
    private System.Collections.IEnumerator RunSequence()
    {
        // Each check compares displayStreak with its own table threshold. Yielding on
        // StartCoroutine waits for that day's AnimateDay to finish, so days reveal one after
        // another and never overlap.
        if (this.displayStreak > Gameplay.ValueTable.GetInt(74622))
        {
            yield return this.StartCoroutine(this.AnimateDay(Gameplay.ValueTable.GetInt(74626)));
        }
        if (this.displayStreak > Gameplay.ValueTable.GetInt(74634))
        {
            yield return this.StartCoroutine(this.AnimateDay(Gameplay.ValueTable.GetInt(74638)));
        }
        if (this.displayStreak > Gameplay.ValueTable.GetInt(74646))
        {
            yield return this.StartCoroutine(this.AnimateDay(Gameplay.ValueTable.GetInt(74650)));
        }
        if (this.displayStreak > Gameplay.ValueTable.GetInt(74658))
        {
            yield return this.StartCoroutine(this.AnimateDay(Gameplay.ValueTable.GetInt(74662)));
        }
        if (this.displayStreak > Gameplay.ValueTable.GetInt(74670))
        {
            yield return this.StartCoroutine(this.AnimateDay(Gameplay.ValueTable.GetInt(74674)));
        }
    }
    private System.Collections.IEnumerator AnimateDay(int day)
    {
        tk2dSprite icon = null;
        // The day minus a table base selects the icon, in the order streak, xp, gold, item,
        // awards; for example, a day two above the base picks goldSprite.
        switch (day - Gameplay.ValueTable.GetInt(74702))
        {
        case 0:
            {
                icon = this.streakSprite;
                break;
            }

        case 1:
            {
                icon = this.xpSprite;
                break;
            }

        case 2:
            {
                icon = this.goldSprite;
                break;
            }

        case 3:
            {
                icon = this.itemSprite;
                break;
            }

        case 4:
            {
                icon = this.awardsSprite;
                break;
            }
        }

        // This first fade of the pop text is not awaited, so it runs while the label is rewritten
        // and the icon tweens start.
        this.StartCoroutine(Gameplay.Tweener.FadeTo(this.streakPopTextMesh.gameObject, Gameplay.ValueTable.GetFloat(74706), Gameplay.ValueTable.GetFloat(74710), (Gameplay.EaseType)Gameplay.ValueTable.GetInt(74714), Gameplay.ValueTable.GetFloat(74718), Gameplay.ValueTable.GetInt(74722) != 0));
        // The label joins a localized prefix with the localized result of formatting a table key
        // with the day number.
        string label = Gameplay.Localizer2.Instance.GetLocalizedString(Gameplay.StringTable.Get(22337)) + Gameplay.Localizer2.Instance.GetLocalizedString(string.Format(Gameplay.StringTable.Get(22384), day));
        this.streakPopTextMesh.text = label;
        // maxChars is set to the label's exact length before Commit rebuilds the mesh, so the full
        // label is shown.
        this.streakPopTextMesh.maxChars = label.Length;
        this.streakPopTextMesh.Commit();
        // The scale back to Vector3.one and the colour tween to white both start here and run
        // together with the fade.
        this.StartCoroutine(Gameplay.Tweener.ScaleTo(icon.gameObject, UnityEngine.Vector3.one, Gameplay.ValueTable.GetFloat(74726), (Gameplay.EaseType)Gameplay.ValueTable.GetInt(74730), Gameplay.ValueTable.GetFloat(74734), Gameplay.ValueTable.GetInt(74738) != 0));
        this.StartCoroutine(Gameplay.Tweener.ColorTo(icon.gameObject, UnityEngine.Color.white, Gameplay.ValueTable.GetFloat(74742), (Gameplay.EaseType)Gameplay.ValueTable.GetInt(74746), Gameplay.ValueTable.GetFloat(74750), Gameplay.ValueTable.GetInt(74754) != 0));
        // Only this second fade and the wait after it are awaited, so the next day in RunSequence
        // starts after both have ended.
        yield return this.StartCoroutine(Gameplay.Tweener.FadeTo(this.streakPopTextMesh.gameObject, Gameplay.ValueTable.GetFloat(74758), Gameplay.ValueTable.GetFloat(74762), (Gameplay.EaseType)Gameplay.ValueTable.GetInt(74766), Gameplay.ValueTable.GetFloat(74770), Gameplay.ValueTable.GetInt(74774) != 0));
        yield return this.StartCoroutine(Gameplay.Tweener.WaitFor(Gameplay.ValueTable.GetFloat(74782), Gameplay.ValueTable.GetInt(74786) != 0));
    }
    public void ShowSlots()
    {
        {
            // Each group's visibility comes from its own table flag, so ShowSlots and ResetSlots
            // differ only in which table entries they read.
            this.streakGroup.SetActive(Gameplay.ValueTable.GetInt(2944) != 0);
            this.xpGroup.SetActive(Gameplay.ValueTable.GetInt(2948) != 0);
            this.goldGroup.SetActive(Gameplay.ValueTable.GetInt(2952) != 0);
            this.itemGroup.SetActive(Gameplay.ValueTable.GetInt(2956) != 0);
            this.awardsGroup.SetActive(Gameplay.ValueTable.GetInt(2960) != 0);
            this.locked.SetActive(Gameplay.ValueTable.GetInt(2964) != 0);
        }
    }
    private void ResetSlots()
    {
        {
            this.streakGroup.SetActive(Gameplay.ValueTable.GetInt(2968) != 0);
            this.xpGroup.SetActive(Gameplay.ValueTable.GetInt(2972) != 0);
            this.goldGroup.SetActive(Gameplay.ValueTable.GetInt(2976) != 0);
            this.itemGroup.SetActive(Gameplay.ValueTable.GetInt(2980) != 0);
            this.awardsGroup.SetActive(Gameplay.ValueTable.GetInt(2984) != 0);
            this.locked.SetActive(Gameplay.ValueTable.GetInt(2988) != 0);
        }
    }
    private void RefreshPanel()
    {
        {
            // The object's own active state is set from the table before the slots are updated.
            base.gameObject.SetActive(Gameplay.ValueTable.GetInt(2992) != 0);
            this.ShowSlots();
        }
    }
    private void RefreshRect()
    {
        {
            // Same as RefreshPanel, but it toggles the rect root found in Start instead of this
            // object.
            this.rect.SetActive(Gameplay.ValueTable.GetInt(2996) != 0);
            this.ShowSlots();
        }
    }
    private void GrantRewards()
    {
        {
            // Both settings are set from the table first. Tiers 4 and 5 run later and overwrite
            // them when reached.
            Gameplay.PlayerController.Instance.VibrationEnabled = Gameplay.ValueTable.GetInt(3008) != 0;
            Gameplay.PlayerController.Instance.NotificationsEnabled = Gameplay.ValueTable.GetInt(3012) != 0;
            int streak = this.rewardStreak;
            // Tiers are cumulative. An offset k from the table base grants tiers k+1 down to 1, so
            // an offset of 2 grants tiers 3, 2 and 1. An offset outside 0 to 4 grants nothing, but
            // the save below still runs.
            switch (streak - Gameplay.ValueTable.GetInt(3016))
            {
            case 4:
                {
                    this.GrantTier5Reward();
                    this.GrantTier4Reward();
                    this.GrantTier3Reward();
                    this.GrantTier2Reward();
                    this.GrantTier1Reward();
                    break;
                }

            case 3:
                {
                    this.GrantTier4Reward();
                    this.GrantTier3Reward();
                    this.GrantTier2Reward();
                    this.GrantTier1Reward();
                    break;
                }

            case 2:
                {
                    this.GrantTier3Reward();
                    this.GrantTier2Reward();
                    this.GrantTier1Reward();
                    break;
                }

            case 1:
                {
                    this.GrantTier2Reward();
                    this.GrantTier1Reward();
                    break;
                }

            case 0:
                {
                    this.GrantTier1Reward();
                    break;
                }
            }

            // The player snapshot is refreshed before the save so the saved state includes the rewards just
            // granted.
            Gameplay.SaveManager.Instance.Player.LoadFromWorld();
            Gameplay.SaveManager.Instance.SavePrimary();
        }
    }
    private void GrantTier1Reward()
    {
        // The amount added is the value of LayerIds.PlayerLayer, at a slot index taken from the
        // table.
        Gameplay.PlayerController.Instance.InventoryCounts[Gameplay.ValueTable.GetInt(3020)] += Gameplay.LayerIds.PlayerLayer;
    }
    private void GrantTier2Reward()
    {
        // Tier 2 passes LayerIds.EnemyLayer as the amount to AddExplosions.
        Gameplay.PlayerController.Instance.AddExplosions(Gameplay.LayerIds.EnemyLayer);
    }
    private void GrantTier3Reward()
    {
        // Same pattern as tier 1, but with its own table index and LayerIds.BulletLayer as the
        // amount.
        Gameplay.PlayerController.Instance.InventoryCounts[Gameplay.ValueTable.GetInt(3024)] += Gameplay.LayerIds.BulletLayer;
    }
    private void GrantTier4Reward()
    {
        // Runs after GrantRewards has set NotificationsEnabled, so its table value is the one that
        // is kept and saved.
        Gameplay.PlayerController.Instance.NotificationsEnabled = Gameplay.ValueTable.GetInt(3028) != 0;
    }
    private void GrantTier5Reward()
    {
        // Likewise replaces the VibrationEnabled value set at the start of GrantRewards.
        Gameplay.PlayerController.Instance.VibrationEnabled = Gameplay.ValueTable.GetInt(3032) != 0;
    }
    /// <summary>
    /// Sets the text, sizes maxChars to exactly its length and commits so the mesh rebuilds. A null
    /// text throws at Length.
    /// </summary>
    private void SetText(tk2dTextMesh mesh, string text)
    {
        {
            mesh.text = text;
            mesh.maxChars = text.Length;
            mesh.Commit();
        }
    }
}
