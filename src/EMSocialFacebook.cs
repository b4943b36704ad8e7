/*
 * Drives a Facebook post through the Prime31 Android plugin, logging in first when needed. Post
 * shows a dialog with a cached parameter dictionary if the session is valid. Otherwise it sets
 * _pending and calls LogIn, and sessionOpenedEvent calls Post again while _pending is set.
 * RegisterEvents must run before Post for that retry to happen and for dialogCompletedEvent to
 * run. When the returned URL contains a marker string and a given scene is loaded,
 * dialogCompletedEvent stamps SocialTime, shows a message and saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using Gameplay;

public class EMSocialFacebook
{
    /// <summary>
    /// Read by sessionOpenedEvent to decide whether a newly opened session resumes the post; Post
    /// assigns it from a ValueTable entry on both of its branches.
    /// </summary>
    private bool _pending;
    /// <summary>
    /// Built on the first Post with a valid session and reused afterwards, so the access token and
    /// localized texts captured then go into every later dialog.
    /// </summary>
    private Dictionary<string, string> _parameters;

    public EMSocialFacebook()
    {
        FacebookAndroid.init(ValueTable.GetInt(63019) != 0);
    }

    /// <summary>
    /// Calling this twice subscribes each handler twice, so one opened session would run Post
    /// twice; pair each call with one UnregisterEvents call.
    /// </summary>
    public void RegisterEvents()
    {
        FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
        FacebookManager.loginFailedEvent += loginFailedEvent;
        FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedEvent;
        FacebookManager.dialogFailedEvent += dialogFailedEvent;
        FacebookManager.graphRequestCompletedEvent += graphRequestCompletedEvent;
        FacebookManager.graphRequestFailedEvent += facebookCustomRequestFailed;
        FacebookManager.facebookComposerCompletedEvent += facebookComposerCompletedEvent;
        FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
        FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
    }

    public void UnregisterEvents()
    {
        FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
        FacebookManager.loginFailedEvent -= loginFailedEvent;
        FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedEvent;
        FacebookManager.dialogFailedEvent -= dialogFailedEvent;
        FacebookManager.graphRequestCompletedEvent -= graphRequestCompletedEvent;
        FacebookManager.graphRequestFailedEvent -= facebookCustomRequestFailed;
        FacebookManager.facebookComposerCompletedEvent -= facebookComposerCompletedEvent;
        FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
        FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;
    }

    private void LogIn()
    {
        FacebookAndroid.login();
    }

    public void LogOut()
    {
        FacebookAndroid.logout();
    }

    public void Post()
    {
        if (FacebookAndroid.isSessionValid())
        {
            if(_parameters == null)
            {
                _parameters = new Dictionary<string, string>();
                // The token read here stays cached in _parameters, because the dictionary is never
                // rebuilt once it exists.
                _parameters.Add(StringTable.Get(18887), FacebookAndroid.getAccessToken());
                _parameters.Add(StringTable.Get(18912), SpriteNames.PlayerSprite);
                _parameters.Add(StringTable.Get(18927), SpriteNames.EnemySprite);
                _parameters.Add(StringTable.Get(18936), StringTable.Get(18945));
                _parameters.Add(StringTable.Get(18966), Localizer2.Instance.GetLocalizedString(StringTable.Get(18981)));
                _parameters.Add(StringTable.Get(19012), Localizer2.Instance.GetLocalizedString(StringTable.Get(19035)));
            }

            FacebookAndroid.showDialog(StringTable.Get(19074), _parameters);
            _pending = ValueTable.GetInt(63007) != 0;
        }
        else
        {
            _pending = ValueTable.GetInt(63011) != 0;
            // The post resumes only through sessionOpenedEvent, and only if the value just stored
            // in _pending is true.
            LogIn();
        }
    }

    private void sessionOpenedEvent()
    {
        if(_pending)
        {
            Post();
        }
    }

	private void loginFailedEvent(P31Error error)
	{
        // _pending is left as it was, so a later successful login still consults it.
        FacebookAndroid.logout();
	}

    private void dialogCompletedEvent(string url)
    {
        // URLs without the marker, and completions in any other scene, change nothing.
        if (url.Contains(StringTable.Get(19103)))
        {
            if (Application.loadedLevelName.Equals(StringTable.Get(2651)))
            {
                // SocialTime is local time and reaches storage only through the SavePrimary call
                // at the end of this block.
                SaveManager.Instance.Player.SocialTime = DateTime.Now;
                Data.Catalog.SetEMMessage(StringTable.Get(17477));
                Data.Catalog.ShowMessage(PurchaseMessageTypes.OK);
                Data.Catalog.SetHideCallback(StringTable.Get(17477));
                SaveManager.Instance.SavePrimary();
            }
        }
    }

    /// <summary>
    /// Failures are ignored: neither _pending nor _parameters is reset.
    /// </summary>
    private void dialogFailedEvent(P31Error error)
    {
    }

    private void facebokDialogCompleted()
    {
    }

    private void dialogDidNotCompleteEvent()
    {
    }

    private void graphRequestCompletedEvent(object obj)
    {
    }

    private void facebookCustomRequestFailed(P31Error error)
    {
    }

    private void facebookComposerCompletedEvent(bool didSucceed)
    {
    }

    private void reauthorizationSucceededEvent()
    {
    }

    private void reauthorizationFailedEvent(P31Error error)
    {
    }
}
