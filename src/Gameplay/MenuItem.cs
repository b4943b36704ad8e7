/*
 * Base for a popup dialog with a title, a smaller subtitle, an optional icon and up to two button
 * slots, sized and laid out at run time. Awake looks up the child objects by name. Setup or
 * ShowEffect then runs LayoutItem, which localizes the texts, sets the icon, sizes the background,
 * places the button slots and texts, and finally moves the whole item onto the screen. Action maps
 * the strings "o" and "t" to the two abstract handlers and then dismisses the page through
 * PageNavigator.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Всплывающее окно сообщения. Самое разное
    /// Может иметь одну кнопку, две кнопки, а также надпись мелким шрифтом под основным текстом
    /// </summary>
    public abstract class MenuItem : AnimatedTextBase
    {
        #region Параметры под инспектор
        public string TitleText;
        public string SubtitleText;
        public string IconName;
        /// <summary>
        /// Padding acts as a floor, because most gaps below take Mathf.Max of Padding and a
        /// specific spacing; with Padding 10 and TitleSpacing 4, the title gap is 10.
        /// </summary>
        public float Padding;
        public float TitleSpacing;
        public float SubtitleSpacing;
        public float IconSpacing;
        /// <summary>
        /// The default layout comes from a table entry.
        /// </summary>
        public DialogButtons Layout = (DialogButtons)ValueTable.GetInt(3300);
        #endregion
        protected tk2dTextMesh TitleMesh;
        protected tk2dTextMesh SubtitleMesh;
        protected tk2dSprite IconSprite;
        protected tk2dSlicedSprite Background;
        protected Transform LeftSlot;
        protected Transform RightSlot;
        /// <summary>
        /// Static, so one lookup table is built lazily and shared by every MenuItem instance.
        /// </summary>
        private static Dictionary<string, int> actionDictionary;

        protected abstract void OnFirstAction();

        protected abstract void OnSecondAction();

        /// <summary>
        /// Read for both width and height in ComputeSize. By default it is the icon's rendered
        /// size, so it depends on ApplyIcon having run first.
        /// </summary>
        protected virtual Vector3 BackgroundSize
        {
            get { return IconSprite.renderer.bounds.size; }
        }

        protected virtual void Awake()
        {
            // Children are found by fixed names; if a child is missing, FindChild returns null and
            // the GetComponent call on it throws.
            TitleMesh = transform.FindChild("Text").GetComponent<tk2dTextMesh>();
            SubtitleMesh = transform.FindChild("Description").GetComponent<tk2dTextMesh>();
            IconSprite = transform.FindChild("Icon").GetComponent<tk2dSprite>();
            Background = transform.FindChild("Back").GetComponent<tk2dSlicedSprite>();
            LeftSlot = transform.FindChild("o_holder");
            RightSlot = transform.FindChild("t_holder");
        }

        protected virtual void LayoutItem()
        {
            Localizer2.Instance.ApplyText(TitleMesh, TitleText);
            Localizer2.Instance.ApplyText(SubtitleMesh, SubtitleText);
            // The order matters: texts and icon must be set before ComputeSize reads their
            // renderer bounds, and ComputeSize must size the background before ApplyLayout and
            // PositionTexts measure it.
            ApplyIcon();
            ComputeSize();
            ApplyLayout();
            PositionTexts();
            PositionOnScreen();
        }

        protected void PositionOnScreen()
        {
            // Places the item at a fraction of the visible screen extents on each axis, with the
            // divisors and the depth taken from the table.
            var extents = tk2dCamera.inst.ScreenExtents;
            transform.position = new Vector3(
                extents.xMin + (extents.xMax - extents.xMin) / ValueTable.GetFloat(3116),
                extents.yMin + (extents.yMax - extents.yMin) / ValueTable.GetFloat(3120),
                ValueTable.GetFloat(3124));
        }

        protected virtual void ComputeSize()
        {
            // Moves the background back to the item's origin, so the later placement, which
            // measures from the background's extents around that origin, lines up.
            Background.transform.localPosition = Vector3.zero;

            // Uses the widest of the title, the subtitle and the icon, each padded by a table
            // multiple of its spacing floor.
            var textWidth = Mathf.Max(
                Mathf.Max(TitleMesh.renderer.bounds.size.x + ValueTable.GetFloat(3128) * Mathf.Max(Padding, TitleSpacing),
                          SubtitleMesh.renderer.bounds.size.x + ValueTable.GetFloat(3132) * Mathf.Max(Padding, SubtitleSpacing)),
                BackgroundSize.x + ValueTable.GetFloat(3136) * Mathf.Max(Padding, IconSpacing));

            // A slot adds its half-width only for layouts that use it; otherwise a table value is
            // used.
            var leftWidth = (int)Layout == ValueTable.GetInt(3140) || (int)Layout == ValueTable.GetInt(3144)
                                ? LeftSlot.renderer.bounds.extents.x
                                : ValueTable.GetFloat(3148);
            var rightWidth = (int)Layout == ValueTable.GetInt(3152) || (int)Layout == 0
                                 ? RightSlot.renderer.bounds.extents.x
                                 : ValueTable.GetFloat(3156);
            var buttonsWidth = leftWidth + rightWidth + Padding * ValueTable.GetFloat(3160);
            var buttonsExtra = (int)Layout == ValueTable.GetInt(3164)
                                   ? ValueTable.GetInt(3168)
                                   : ValueTable.GetInt(3172);
            // For example, with textWidth 200 and buttonsWidth plus buttonsExtra 150, the width is
            // 200.
            var width = Mathf.Max(textWidth, buttonsWidth + buttonsExtra);

            // Height is summed top-down in the same order that PositionTexts places things: top
            // gap, title, the title-to-subtitle gap, then the subtitle.
            var textsHeight = Mathf.Max(Padding, TitleSpacing)
                              + TitleMesh.renderer.bounds.size.y
                              + Mathf.Max(TitleSpacing, SubtitleSpacing)
                              + SubtitleMesh.renderer.bounds.size.y;
            // When the icon height equals a table value, the gap before it is Padding instead of
            // IconSpacing.
            var iconGap = BackgroundSize.y == ValueTable.GetFloat(3176) ? Padding : IconSpacing;
            var iconHeight = textsHeight + Mathf.Max(SubtitleSpacing, iconGap) + BackgroundSize.y;

            // Only one element is assigned, and the others keep the float default of zero.
            // Mathf.Max then takes the largest entry as the bottom gap.
            var bottomGaps = new float[ValueTable.GetInt(3180)];
            // The gap under the icon is plain Padding when the icon's x scale equals a table
            // value, and otherwise at least IconSpacing.
            bottomGaps[ValueTable.GetInt(3184)] = IconSprite.scale.x == ValueTable.GetFloat(3188)
                                                      ? Padding
                                                      : Mathf.Max(IconSpacing, Padding);
            var contentHeight = iconHeight + Mathf.Max(bottomGaps);

            // For one layout value the button row height is a table value; for the others it is
            // the left slot's height plus Padding.
            var buttonsHeight = (int)Layout == ValueTable.GetInt(3192)
                                    ? ValueTable.GetFloat(3196)
                                    : LeftSlot.renderer.bounds.size.y + Padding;

            // Later steps read this size back through the background's renderer bounds.
            Background.dimensions = new Vector2(width, contentHeight + buttonsHeight);
        }

        /// <summary>
        /// Выставление параметров спрайта
        /// </summary>
        protected virtual void ApplyIcon()
        {
            // An empty name hides the icon by scaling it to zero, which ComputeSize then sees
            // through the icon scale and BackgroundSize.
            if (IconName != string.Empty)
            {
                IconSprite.spriteId = IconSprite.GetSpriteIdByName(IconName);
                IconSprite.scale = Vector3.one;
            }
            else
            {
                IconSprite.scale = Vector3.zero;
            }
        }

        /// <summary>
        /// Выравнивание спрайта и его надписей(в соответствии с заданными по инспектору отступами)
        /// </summary>
        protected virtual void PositionTexts()
        {
            // Texts stack downward from the top edge. With a background half-height of 50, Padding
            // 10 and TitleSpacing 4, the title sits at y 40, and each later element is offset by
            // the height of the one above it plus the larger of the two spacings.
            TitleMesh.transform.localPosition =
                new Vector3(ValueTable.GetFloat(3200),
                            Background.renderer.bounds.extents.y - Mathf.Max(Padding, TitleSpacing),
                            ValueTable.GetFloat(3204));
            SubtitleMesh.transform.localPosition =
                new Vector3(ValueTable.GetFloat(3208),
                            TitleMesh.transform.localPosition.y - TitleMesh.renderer.bounds.size.y -
                            Mathf.Max(TitleSpacing, SubtitleSpacing),
                            ValueTable.GetFloat(3212));
            // The icon's own half-height is subtracted so its top edge, not its centre, sits at
            // the gap below the subtitle.
            IconSprite.transform.localPosition =
                new Vector3(ValueTable.GetFloat(3216),
                            SubtitleMesh.transform.localPosition.y -
                            SubtitleMesh.renderer.bounds.size.y - Mathf.Max(SubtitleSpacing, IconSpacing) -
                            IconSprite.renderer.bounds.extents.y,
                            ValueTable.GetFloat(3220));
        }

        protected virtual void ApplyLayout()
        {
            switch (Layout)
            {
                case DialogButtons.Right:
                    // Each slot's y puts its bottom edge Padding above the background's bottom
                    // edge. Layouts outside these three cases leave the slots where they are.
                    RightSlot.localPosition = new Vector3(ValueTable.GetFloat(3224), -Background.renderer.bounds.extents.y + RightSlot.renderer.bounds.extents.y + Padding, ValueTable.GetFloat(3228));
                    break;
                case DialogButtons.Left:
                    LeftSlot.localPosition = new Vector3(ValueTable.GetFloat(3232), -Background.renderer.bounds.extents.y + LeftSlot.renderer.bounds.extents.y + Padding, ValueTable.GetFloat(3236));
                    break;
                case DialogButtons.Both:
                    LeftSlot.localPosition = new Vector3(ValueTable.GetFloat(3240), -Background.renderer.bounds.extents.y + LeftSlot.renderer.bounds.extents.y + Padding, ValueTable.GetFloat(3244));
                    RightSlot.localPosition = new Vector3(ValueTable.GetFloat(3248), -Background.renderer.bounds.extents.y + RightSlot.renderer.bounds.extents.y + Padding, ValueTable.GetFloat(3252));
                    break;
            }

            // Visibility is decided apart from placement, by comparing Layout with table values.
            var leftActive = (int)Layout == ValueTable.GetInt(3256)
                                 ? ValueTable.GetInt(3264) != 0
                                 : (int)Layout == ValueTable.GetInt(3260);

            LeftSlot.gameObject.SetActive(leftActive);
            var rightActive = (int)Layout == ValueTable.GetInt(3268)
                                  ? ValueTable.GetInt(3276) != 0
                                  : (int)Layout == ValueTable.GetInt(3272);

            RightSlot.gameObject.SetActive(rightActive);
        }

        /// <summary>
        /// Every Setup call re-runs the full layout through ShowEffect, so the fields must be
        /// assigned before it.
        /// </summary>
        public void Setup(string title, string subtitle, string icon, DialogButtons layout)
        {
            TitleText = title;
            SubtitleText = subtitle;
            IconName = icon;
            Layout = layout;
            ShowEffect();
        }


        /// <summary>
        /// Runs the base effect first, then lays the item out with the current field values.
        /// </summary>
        public override void ShowEffect()
        {
            base.ShowEffect();
            LayoutItem();
        }

        public override void Action(string action)
        {
            #region Кнопки
            if (action != null)
            {
                // Built once on first use, with its capacity taken from the table.
                if (actionDictionary == null)
                {
                    actionDictionary = new Dictionary<string, int>(ValueTable.GetInt(3280))
                                           {
                                               {"o", ValueTable.GetInt(3284)},
                                               {"t", ValueTable.GetInt(3288)}
                                           };
                }

                int n;
                // Unknown strings match no handler. A value of 0 runs the first handler, and the
                // table-defined value runs the second.
                if (actionDictionary.TryGetValue(action, out n))
                {
                    if (n == 0)
                    {
                        OnFirstAction();
                    }
                    else if (n == ValueTable.GetInt(3292))
                    {
                        OnSecondAction();
                    }
                }
            }
            #endregion
            // Runs on every call, including null or unknown actions, so any button closes the page
            // after its handler.
            PageNavigator.Instance.Dismiss();
        }

        protected override bool IsUnderLimit()
        {
            // Overrides the base lock-level check with its own table threshold.
            return (int)GameSettings.Instance.LockLevel < ValueTable.GetInt(3296);
        }
    }
}
