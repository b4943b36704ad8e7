/*
 * Posts status updates through the Prime31 Android Twitter plugin and holds one tweet across a
 * login. Update swaps newlines, then posts when logged in and within a length limit, or stores the
 * text in _tweet and opens the login dialog. loginSucceeded replays the stored text via
 * LoginSucess. Request results show catalog messages, and a finished request in one scene stamps
 * TwitterTime and saves.
 */
using System;
using UnityEngine;
using Prime31;
using Gameplay;

public class EMSocialTwitter
{
    /// <summary>
    /// Holds at most one queued tweet, with empty meaning none; a second Update before login
    /// overwrites the first.
    /// </summary>
    private string _tweet = string.Empty;

    public EMSocialTwitter()
    {
        TwitterAndroid.init(AssetNames.TwitterConsumerKey, AssetNames.TwitterConsumerSecret);
    }

    public void RegisterEvents()
    {
        TwitterManager.loginSucceededEvent += loginSucceeded;
        TwitterManager.loginFailedEvent += loginFailed;
        TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
        TwitterManager.requestDidFailEvent += requestDidFailEvent;
        TwitterManager.tweetSheetCompletedEvent += tweetSheetCompletedEvent;
    }

    public void UnregisterEvents()
    {
        TwitterManager.loginSucceededEvent -= loginSucceeded;
        TwitterManager.loginFailedEvent -= loginFailed;
        TwitterManager.requestDidFinishEvent -= requestDidFinishEvent;
        TwitterManager.requestDidFailEvent -= requestDidFailEvent;
        TwitterManager.tweetSheetCompletedEvent -= tweetSheetCompletedEvent;
    }

    public void LogIn()
    {
        TwitterAndroid.showLoginDialog();
    }

    public void LogOut()
    {
        TwitterAndroid.logout();
    }

    private void LoginSucess()
    {
        // The stored text is passed back through Update before _tweet is cleared.
        if (!_tweet.Equals(string.Empty))
        {
            Update(_tweet);
            _tweet = string.Empty;
        }
    }

    public void Update(string tweet)
    {
        // Replacement happens before the length check, so the limit applies to the substituted
        // text.
        tweet = tweet.Replace(Environment.NewLine, StringTable.Get(1394));
        if (TwitterAndroid.isLoggedIn())
        {
            // Longer tweets are dropped without being queued or reported.
            if (tweet.Length <= ValueTable.GetInt(63023))
            {
                TwitterAndroid.postStatusUpdate(tweet);
            }
        }
        else
        {
            _tweet = tweet;
            LogIn();
        }
    }

    private void loginSucceeded(string screenname)
    {
        LoginSucess();
    }

    /// <summary>
    /// Unlike requestDidFailEvent, this shows the failure message in any scene.
    /// </summary>
    private void loginFailed(string error)
    {
		Data.Catalog.ShowMessage( PurchaseMessageTypes.TWITTER_FAILURE );
    }

    private void requestDidFinishEvent(object result)
    {
        // Every finished request counts as success here; the result object is not inspected.
        if (Application.loadedLevelName.Equals(StringTable.Get(2651)))
        {
            SaveManager.Instance.Player.TwitterTime = DateTime.Now;
            Data.Catalog.SetEMMessage(StringTable.Get(17502));
            Data.Catalog.ShowMessage(PurchaseMessageTypes.OK);
            Data.Catalog.SetHideCallback(StringTable.Get(17502));

            SaveManager.Instance.SavePrimary();
        }
    }

    private void requestDidFailEvent(string error)
    {
        if (Application.loadedLevelName.Equals(StringTable.Get(2651)))
        {
            Data.Catalog.ShowMessage(PurchaseMessageTypes.TWITTER_FAILURE);
        }
    }

    private void tweetSheetCompletedEvent(bool didSucceed)
    {
    }
}
