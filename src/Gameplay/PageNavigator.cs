/*
 * Keeps a stack of animated pages and at most one current menu, and drives a zoom root's scale and
 * the global input lock level as they open and close. Push and Pop manage the page stack, and
 * ShowMenu and Dismiss manage the single menu; when a menu opens over pages, the top page's
 * transform is scaled too. All zoom changes go through ApplyZoom, which scales by a ratio against
 * m_currentZoom, so that field must keep matching the root's real scale. Awake registers the one
 * instance behind the static Instance property.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public sealed partial class PageNavigator : MonoBehaviour
    {
        private GameObject m_zoomRoot;
        /// <summary>
        /// Last zoom applied to the root, and the divisor for the next ratio in ApplyZoom.
        /// </summary>
        private float m_currentZoom;
        private float m_defaultZoom;
        private MenuItem m_currentMenu;
        /// <summary>
        /// Newest page on top; only the top page has its visuals enabled.
        /// </summary>
        private Stack<AnimatedTextBase> m_pages = new Stack<AnimatedTextBase>();

        private static PageNavigator s_instance = null;

        public bool HasCurrentPage
        {
            get
            {
                return m_currentMenu != null;
            }
        }

        public bool HasHistory
        {
            get
            {
                // The threshold comes from the value table, so this is not simply "any page open".
                return m_pages.Count > ValueTable.GetInt(57671);
            }
        }

        public float ZoomLevel
        {
            get
            {
                return m_defaultZoom;
            }
            set
            {
                // Stores the zoom that Pop and Dismiss return to, and applies it right away.
                m_defaultZoom = value;
                ApplyZoom(m_defaultZoom);
            }
        }

        public static PageNavigator Instance
        {
            get
            {
                return s_instance;
            }
        }

        private void Awake()
        {
            s_instance = this;
            m_defaultZoom = ValueTable.GetFloat(57675);
            // The zoom root starts at the reset zoom, so the first ApplyZoom scales from a real value.
            m_currentZoom = ValueTable.GetFloat(57727);
        }

        public void ClearHistory()
        {
            m_pages.Clear();
            m_currentMenu = null;
        }

        public void Push(AnimatedTextBase page)
        {
            // Pushing the page that is already on top does nothing, so repeated calls cannot stack
            // duplicates.
            if (IsTop(page.GetInstanceID()) == true)
            {
                return;
            }

            if (m_pages.Count > ValueTable.GetInt(57679))
            {
                // The page being covered turns its visuals off; Pop turns them back on when it is
                // uncovered again.
                m_pages.Peek().DisableVisuals();
            }

            m_pages.Push(page);

            ApplyZoom(ColorPalette.HighlightWidth);
            m_pages.Peek().ShowEffect();
            GameSettings.Instance.RaiseLockLevel((InputLockLevel)ValueTable.GetInt(57683));
        }

        public void Replace(AnimatedTextBase page)
        {
            if (IsTop(page.GetInstanceID()) == true)
            {
                return;
            }

            // Peek throws InvalidOperationException on an empty stack, so Replace needs at least
            // one page already open. It changes neither the zoom nor the lock level.
            m_pages.Peek().HideEffect();

            m_pages.Pop();
            m_pages.Push(page);

            m_pages.Peek().ShowEffect();
        }

        public void Pop()
        {
            if (m_pages.Count == 0)
            {
                return;
            }

            m_pages.Peek().HideEffect();
            m_pages.Pop();

            // If pages remain, the uncovered page is shown again. Otherwise the zoom goes back to
            // the default and the lock that Push raised is lowered.
            if (m_pages.Count > ValueTable.GetInt(57687))
            {
                m_pages.Peek().EnableVisuals();
            }
            else
            {
                ApplyZoom(m_defaultZoom);
                GameSettings.Instance.ReduceLockLevel((InputLockLevel)ValueTable.GetInt(57691));
            }
        }

        public bool IsTop(int instanceId)
        {
            // With an empty stack, the result is a table-driven flag rather than a comparison.
            return m_pages.Count > ValueTable.GetInt(57695) ? m_pages.Peek().GetInstanceID() == instanceId : ValueTable.GetInt(57699) != 0;
        }

        public void Show(MenuItem menu)
        {
            // Empty strings select the plain ShowEffect branch in ShowMenu instead of dialog
            // Setup.
            ShowMenu(menu, string.Empty, string.Empty, string.Empty, (DialogButtons)ValueTable.GetInt(57703));
        }

        public void Show(MenuItem menu, string title, string message, string confirmText, DialogButtons buttons)
        {
            ShowMenu(menu, title, message, confirmText, buttons);
        }

        public void Dismiss()
        {
            if (m_currentMenu == null)
            {
                return;
            }

            m_currentMenu.HideEffect();
            m_currentMenu = null;

            // With pages still open, the top page is scaled by a table value divided by
            // HighlightWidth, which works against the HighlightWidth scale that ShowMenu applied to it.
            if (HasHistory == true)
            {
                GameSettings.Instance.ReduceLockLevel((InputLockLevel)ValueTable.GetInt(57707));

                float scale = ValueTable.GetFloat(57711) / ColorPalette.HighlightWidth;
                ScaleTransform(m_pages.Peek().transform, scale);
            }
            else
            {
                ApplyZoom(m_defaultZoom);
                GameSettings.Instance.ReduceLockLevel((InputLockLevel)ValueTable.GetInt(57715));
            }
        }

        public bool IsCurrent(int instanceId)
        {
            return m_currentMenu != null ? m_currentMenu.GetInstanceID() == instanceId : ValueTable.GetInt(57719) != 0;
        }

        private void ShowMenu(MenuItem menu, string title, string message, string confirmText, DialogButtons buttons)
        {
            if (menu == null)
            {
                return;
            }

            // Only one menu is open at a time, so the previous one is hidden before it is
            // replaced; the top page keeps the one scale it got with the first menu.
            bool pageScaled = m_currentMenu != null;
            if (m_currentMenu != null)
            {
                m_currentMenu.HideEffect();
                m_currentMenu = null;
            }

            m_currentMenu = menu;

            ApplyZoom(ColorPalette.HighlightWidth);
            // title must not be null, because Equals is called on it; an empty title means a plain
            // menu, anything else fills it as a dialog.
            if (title.Equals(string.Empty) == true)
            {
                m_currentMenu.ShowEffect();
            }
            else
            {
                m_currentMenu.Setup(title, message, confirmText, buttons);
            }

            GameSettings.Instance.RaiseLockLevel((InputLockLevel)ValueTable.GetInt(57723));

            if (HasHistory == true && pageScaled == false)
            {
                ScaleTransform(m_pages.Peek().transform, ColorPalette.HighlightWidth);
            }
        }

        public void SetZoomRoot(GameObject root)
        {
            m_zoomRoot = root;
        }

        public void ResetZoom()
        {
            m_zoomRoot = null;
            // Only the tracked value is reset, not the old root's scale, so a root set later is
            // assumed to start at the reset zoom.
            m_currentZoom = ValueTable.GetFloat(57727);
        }

        private void ApplyZoom(float zoom)
        {
            if (m_zoomRoot == null)
            {
                return;
            }

            // The zoom is clamped from below by a table value. For example, with m_currentZoom at
            // 1, ApplyZoom(2) passes 2 and stores 2; a later ApplyZoom(1) passes 0.5 and stores 1.
            zoom = Mathf.Max(ValueTable.GetFloat(57731), zoom);

            ScaleTransform(m_zoomRoot.transform, zoom / m_currentZoom);

            m_currentZoom = zoom;
        }

        private Color ScaleColor(Color source, float factor)
        {
            Color result = source;
            // Multiplying a Color scales alpha as well, so alpha is restored below; red, green and
            // blue are then capped one by one. For example, factor 2 on (0.3, 0.3, 0.3, 0.5) gives
            // 0.6 per channel before the caps, and alpha stays 0.5.
            result *= factor;

            result.r = Mathf.Min(result.r, ValueTable.GetFloat(57735));
            result.g = Mathf.Min(result.g, ValueTable.GetFloat(57739));
            result.b = Mathf.Min(result.b, ValueTable.GetFloat(57743));

            result.a = source.a;

            return result;
        }
    }
}
