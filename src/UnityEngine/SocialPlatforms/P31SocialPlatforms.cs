/*
 * Adapts two game-service SDKs to Unity's ISocialPlatform. EMSocialAmazon drives the AGS clients,
 * and EMSocialAndroid drives PlayGameServices through GPGManager events; each has a minimal
 * ILocalUser whose only changing state is an authenticated flag. A request method stores the
 * caller's Action<bool> in a single _callback slot and starts an SDK call. The answer arrives
 * later through an SDK event, whose handler passes a result to ExecuteCallback, which empties the
 * slot and invokes the callback once. RegisterEvents must run before any request; otherwise no
 * handler hears the result and the stored callback is never called.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// On Amazon, Authenticate goes through a chain of events (service ready, then player profile)
    /// before its callback fires. Score submissions and achievement updates answer in a single
    /// event.
    /// </summary>
    public class EMSocialAmazon : ISocialPlatform
    {
        /// <summary>
        /// This is the single pending-request slot shared by Authenticate, ReportProgress and
        /// ReportScore. A second request made before the first one's event arrives replaces it, so
        /// only one request should be outstanding at a time.
        /// </summary>
        private Action<bool> _callback;
        /// <summary>
        /// Holds the callback while it runs, so _callback can be cleared before the call; see
        /// ExecuteCallback.
        /// </summary>
        private Action<bool> _callbackAux;
        /// <summary>
        /// Created in the constructor and returned as localUser. It is marked authenticated only
        /// when the player alias event arrives.
        /// </summary>
        private EMLocalUserAmazon _localUser;

        public EMSocialAmazon()
        {
            _localUser = new EMLocalUserAmazon();
        }

        #region ISocialPlatform

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        /// <summary>
        /// Attaches twelve handlers to the static SDK events. Calling this twice subscribes each
        /// handler twice, so ExecuteCallback runs twice per event; the second run finds _callback
        /// already null.
        /// </summary>
        public void RegisterEvents()
        {
            AGSClient.ServiceReadyEvent += serviceReadyEvent;
            AGSClient.ServiceNotReadyEvent += serviceNotReadyEvent;

            AGSProfilesClient.PlayerAliasReceivedEvent += playerAliasReceivedEvent;
            AGSProfilesClient.PlayerAliasFailedEvent += playerAliasFailedEvent;

            AGSLeaderboardsClient.SubmitScoreSucceededEvent += submitScoreSucceededEvent;
            AGSLeaderboardsClient.SubmitScoreFailedEvent += submitScoreFailedEvent;
            AGSLeaderboardsClient.RequestLeaderboardsSucceededEvent += requestLeaderboardsSucceededEvent;
            AGSLeaderboardsClient.RequestLeaderboardsFailedEvent += requestLeaderboardsFailedEvent;

            AGSAchievementsClient.UpdateAchievementSucceededEvent += updateAchievementSuccededEvent;
            AGSAchievementsClient.UpdateAchievementFailedEvent += updateAchievementFailedEvent;
            AGSAchievementsClient.RequestAchievementsSucceededEvent += requestAchievementsSucceededEvent;
            AGSAchievementsClient.RequestAchievementsFailedEvent += requestAchievementsFailedEvent;
        }

        /// <summary>
        /// Removes the same twelve handlers. Because the events are static, an instance that is
        /// left registered stays reachable through them and keeps receiving results.
        /// </summary>
        public void UnregisterEvents()
        {
            AGSClient.ServiceReadyEvent -= serviceReadyEvent;
            AGSClient.ServiceNotReadyEvent -= serviceNotReadyEvent;

            AGSProfilesClient.PlayerAliasReceivedEvent -= playerAliasReceivedEvent;
            AGSProfilesClient.PlayerAliasFailedEvent -= playerAliasFailedEvent;

            AGSLeaderboardsClient.SubmitScoreSucceededEvent -= submitScoreSucceededEvent;
            AGSLeaderboardsClient.SubmitScoreFailedEvent -= submitScoreFailedEvent;
            AGSLeaderboardsClient.RequestLeaderboardsSucceededEvent -= requestLeaderboardsSucceededEvent;
            AGSLeaderboardsClient.RequestLeaderboardsFailedEvent -= requestLeaderboardsFailedEvent;

            AGSAchievementsClient.UpdateAchievementSucceededEvent -= updateAchievementSuccededEvent;
            AGSAchievementsClient.UpdateAchievementFailedEvent -= updateAchievementFailedEvent;
            AGSAchievementsClient.RequestAchievementsSucceededEvent -= requestAchievementsSucceededEvent;
            AGSAchievementsClient.RequestAchievementsFailedEvent -= requestAchievementsFailedEvent;
        }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
        }

        /// <summary>
        /// Reports no board as loading, for any argument.
        /// </summary>
        public bool GetLoading(ILeaderboard board)
        {
            return false;
        }
        #endregion

        #region Local User
        /// <summary>
        /// The user argument is ignored. The result reaches the callback only after
        /// serviceReadyEvent and then either playerAliasReceivedEvent (true) or
        /// playerAliasFailedEvent (false).
        /// </summary>
        public void Authenticate(ILocalUser user, Action<bool> callback)
        {
            _callback = callback;
            AGSClient.Init(false, false, false);
        }

        /// <summary>
        /// The callback is copied to _callbackAux and _callback is nulled before the call. This
        /// way, a callback that immediately starts another request keeps its newly stored callback
        /// instead of having it erased afterwards. When no callback is pending, the result is
        /// dropped.
        /// </summary>
        private void ExecuteCallback(bool result)
        {
            if (_callback != null)
            {
                _callbackAux = _callback;
                _callback = null;
                _callbackAux(result);
            }
        }
        #endregion

        #region Achievements
        public IAchievement CreateAchievement()
        {
            return null;
        }

        /// <summary>
        /// Opens the SDK overlay directly; no callback is stored or called.
        /// </summary>
        public void ShowAchievementsUI()
        {
            AGSAchievementsClient.ShowAchievementsOverlay();
        }

        /// <summary>
        /// Answers synchronously with a null array without contacting the SDK, so callers must
        /// accept null.
        /// </summary>
        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            if (callback != null)
            {
                callback(null);
            }
        }

        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
        {
        }

        /// <summary>
        /// progress is narrowed from double to float, so 50.0 becomes 50f. The outcome comes back
        /// through the update-achievement events.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            _callback = callback;

            AGSAchievementsClient.UpdateAchievementProgress(achievementID, (float)progress);
        }
        #endregion

        #region Leaderboard
        public ILeaderboard CreateLeaderboard()
        {
            return null;
        }

        public void ShowLeaderboardUI()
        {
            AGSLeaderboardsClient.ShowLeaderboardsOverlay();
        }

        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
        }

        public void LoadScores(ILeaderboard board, Action<bool> callback)
        {
        }

        /// <summary>
        /// The SDK call takes the board before the score, the reverse of this method's parameter
        /// order.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            _callback = callback;
            AGSLeaderboardsClient.SubmitScore(board, score);
        }
        #endregion

        #region Friends
        public void LoadFriends(ILocalUser user, Action<bool> callback)
        {
        }
        #endregion

        #region Events

        /// <summary>
        /// When the service is ready, the profile, leaderboard and achievement clients are
        /// initialised before the local profile is requested. That request is the next step of the
        /// Authenticate chain.
        /// </summary>
        private void serviceReadyEvent()
        {
            AGSProfilesClient.Initialize();
            AGSLeaderboardsClient.Initialize();
            AGSAchievementsClient.Initialize();

            AGSProfilesClient.RequestLocalPlayerProfile();
        }

        private void serviceNotReadyEvent(string param)
        {
        }

        private void playerAliasReceivedEvent(AGSProfile player)
        {
            // The local user is flagged before the callback runs, so the callback already sees
            // localUser.authenticated as true.
            _localUser.Authenticate(null);

            // As on the failure path, _callback is cleared before it is called.
            ExecuteCallback(true);
        }

        private void playerAliasFailedEvent(string error)
        {
            ExecuteCallback(false);
        }

        /// <summary>
        /// A score submission resolves the ReportScore callback with true here, or with false in
        /// submitScoreFailedEvent.
        /// </summary>
        private void submitScoreSucceededEvent(string leaderboardID)
        {
            ExecuteCallback(true);
        }

        private void submitScoreFailedEvent(string leaderboardID, string error)
        {
            ExecuteCallback(false);
        }

        private void requestLeaderboardsFailedEvent(string error)
        {
        }

        private void requestLeaderboardsSucceededEvent(List<AGSLeaderboard> leaderboards)
        {
        }

        /// <summary>
        /// Each achievement event handler from here passes true to whichever callback is pending.
        /// </summary>
        private void requestAchievementsSucceededEvent(List<AGSAchievement> Achievements)
        {
            ExecuteCallback(true);
        }

        private void requestAchievementsFailedEvent(string error)
        {
            ExecuteCallback(true);
        }

        private void updateAchievementFailedEvent(string achievementId, string error)
        {
            ExecuteCallback(true);
        }

        private void updateAchievementSuccededEvent(string AchievementId)
        {
            ExecuteCallback(true);
        }

        /// <summary>
        /// Reverse lookup in GameData.Instance.ObjectiveIds. It returns the key's name for the
        /// first entry, in enumeration order, whose value equals Id, or an empty string when no
        /// entry matches.
        /// </summary>
        private string GetObjectiveName(string Id)
        {
            foreach (KeyValuePair<Constants.ObjectiveType, string> kvp in Gameplay.GameData.Instance.ObjectiveIds)
            {
                if (kvp.Value == Id)
                {
                    return kvp.Key.ToString();
                }
            }
            return "";
        }

        #endregion
    }

    #region EMLocalUserAmazon

    /// <summary>
    /// A fixed profile: name and id are empty, state is Playing, and there is no image or friends
    /// list. Only authenticated changes.
    /// </summary>
    public class EMLocalUserAmazon : ILocalUser
    {
        /// <summary>
        /// Set to true by Authenticate and never set back to false within this class.
        /// </summary>
        private bool _authenticated;

        public EMLocalUserAmazon()
        {
        }

        #region ILocalUser

        public string userName
        {
            get { return string.Empty; }
        }

        public string id
        {
            get { return string.Empty; }
        }

        public bool isFriend
        {
            get { return false; }
        }

        public UserState state
        {
            get { return UserState.Playing; }
        }

        public Texture2D image
        {
            get { return null; }
        }

        public IUserProfile[] friends
        {
            get { return null; }
        }

        public bool authenticated
        {
            get { return _authenticated; }
        }
        public bool underage
        {
            get { return false; }
        }

        /// <summary>
        /// The callback is ignored and never invoked; the platform calls this with null once the
        /// alias arrives.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            _authenticated = true;
        }

        public void LoadFriends(Action<bool> callback)
        {
        }

        #endregion
    }

    #endregion
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// On Google Play, authentication, score submission and achievement unlock or reveal each
    /// answer through GPGManager events into the shared callback slot.
    /// </summary>
    public class EMSocialAndroid : ISocialPlatform
    {
        /// <summary>
        /// Shared by Authenticate, ReportScore, ReportProgress and RevealAchievement. A newer
        /// request overwrites any callback still waiting for its event.
        /// </summary>
        private Action<bool> _callback;
        private Action<bool> _callbackAux;
        private EMLocalUserAndroid _localUser;

        public EMSocialAndroid()
        {
            _localUser = new EMLocalUserAndroid();
        }

        #region ISocialPlatform

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        /// <summary>
        /// Attaches fourteen handlers to static GPGManager events. Registering twice doubles every
        /// subscription.
        /// </summary>
        public void RegisterEvents()
        {
            GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
            GPGManager.authenticationFailedEvent += authenticationFailedEvent;
            GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
            GPGManager.userSignedOutEvent += userSignedOutEvent;

            GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
            GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
            GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
            GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;
            GPGManager.revealAchievementFailedEvent += revealAchievementFailedEvent;
            GPGManager.revealAchievementSucceededEvent += revealAchievementSucceededEvent;

            GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
            GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
            GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
            GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
        }

        /// <summary>
        /// Detaches the same fourteen handlers, so this instance stops receiving results.
        /// </summary>
        public void UnregisterEvents()
        {
            GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
            GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
            GPGManager.licenseCheckFailedEvent -= licenseCheckFailedEvent;
            GPGManager.userSignedOutEvent -= userSignedOutEvent;

            GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
            GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
            GPGManager.incrementAchievementFailedEvent -= incrementAchievementFailedEvent;
            GPGManager.incrementAchievementSucceededEvent -= incrementAchievementSucceededEvent;
            GPGManager.revealAchievementFailedEvent -= revealAchievementFailedEvent;
            GPGManager.revealAchievementSucceededEvent -= revealAchievementSucceededEvent;

            GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
            GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
            GPGManager.loadScoresFailedEvent -= loadScoresFailedEvent;
            GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
        }

        /// <summary>
        /// Toast placement is set before init and authenticate. The user argument is ignored, and
        /// the result arrives through authenticationSucceededEvent or authenticationFailedEvent.
        /// </summary>
        public void Authenticate(ILocalUser user, Action<bool> callback)
        {
            _callback = callback;

            PlayGameServices.setToastSettings(GPGToastPlacement.TOP);
            PlayGameServices.init("642773748756.apps.googleusercontent.com", false);
            PlayGameServices.authenticate();
        }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
        }

        public bool GetLoading(ILeaderboard board)
        {
            return false;
        }

        /// <summary>
        /// Uses the same take-then-clear order as the Amazon version, so the slot is empty before
        /// the callback runs.
        /// </summary>
        private void ExecuteCallback(bool result)
        {
            if (_callback != null)
            {
                _callbackAux = _callback;
                _callback = null;
                _callbackAux(result);
            }
        }
        #endregion

        #region Leaderboards

        /// <summary>
        /// Takes no board argument; it always opens Gameplay.ObjectNames.LeaderboardId with the
        /// all-time scope.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            PlayGameServices.showLeaderboard(Gameplay.ObjectNames.LeaderboardId, GPGLeaderboardTimeScope.AllTime);
        }

        public ILeaderboard CreateLeaderboard()
        {
            return null;
        }

        /// <summary>
        /// PlayGameServices takes the board and then the score. The outcome resolves the callback
        /// through the submit-score events.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            _callback = callback;
            PlayGameServices.submitScore(board, score);
        }

        /// <summary>
        /// The callback is never stored or called. Loaded scores go only to
        /// loadScoresSucceededEvent, which logs them.
        /// </summary>
        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            PlayGameServices.loadScoresForLeaderboard(leaderboardID, GPGLeaderboardTimeScope.AllTime, true, true);
        }

        public void LoadScores(ILeaderboard board, Action<bool> callback)
        {
        }
        #endregion

        #region Friends
        public void LoadFriends(ILocalUser user, Action<bool> callback)
        {
        }
        #endregion

        #region Achievements
        public void ShowAchievementsUI()
        {
            PlayGameServices.showAchievements();
        }

        public IAchievement CreateAchievement()
        {
            return null;
        }

        /// <summary>
        /// progress is not forwarded, so any value, 10.0 or 100.0 alike, unlocks the achievement
        /// outright.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            _callback = callback;

            PlayGameServices.unlockAchievement(achievementID);
        }

        /// <summary>
        /// Not part of ISocialPlatform, so callers need an EMSocialAndroid reference. Its outcome
        /// arrives through the reveal-achievement events.
        /// </summary>
        public void RevealAchievement(string achievementID, Action<bool> callback)
        {
            _callback = callback;

            PlayGameServices.revealAchievement(achievementID);
        }

        /// <summary>
        /// Like the Amazon version, answers immediately with null and makes no SDK call.
        /// </summary>
        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            if (callback != null)
            {
                callback(null);
            }
        }

        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
        {
        }
        #endregion

        #region Events

        /// <summary>
        /// Like the Amazon alias handler, this marks the user signed in and hands _callback its
        /// success, clearing it as every other result event does.
        /// </summary>
        private void authenticationSucceededEvent(string param)
        {
            _localUser.Authenticate(null);
            ExecuteCallback(true);
        }

        private void authenticationFailedEvent(string error)
        {
            ExecuteCallback(false);
        }

        private void licenseCheckFailedEvent()
        {
        }

        private void userSignedOutEvent()
        {
        }

        /// <summary>
        /// Each achievement and score-submission result handler from here passes true to the
        /// pending callback.
        /// </summary>
        private void unlockAchievementFailedEvent(string achievementId, string error)
        {
            ExecuteCallback(true);
        }

        private void unlockAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
        {
            ExecuteCallback(true);
        }

        private void incrementAchievementFailedEvent(string achievementId, string error)
        {
            ExecuteCallback(true);
        }

        private void incrementAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
        {
            ExecuteCallback(true);
        }

        private void revealAchievementFailedEvent(string achievementId, string error)
        {
            ExecuteCallback(true);
        }

        private void revealAchievementSucceededEvent(string achievementId)
        {
            ExecuteCallback(true);
        }

        private void submitScoreFailedEvent(string leaderboardId, string error)
        {
            ExecuteCallback(true);
        }

        private void submitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> scoreReport)
        {
            ExecuteCallback(true);
        }

        private void loadScoresFailedEvent(string leaderboardId, string error)
        {
        }

        /// <summary>
        /// Scores are only logged through Prime31.Utils.logObject; nothing reaches a LoadScores
        /// caller.
        /// </summary>
        private void loadScoresSucceededEvent(List<GPGScore> scores)
        {
            Prime31.Utils.logObject(scores);
        }
        #endregion
    }

    #region EMLocalUserAndroid

    /// <summary>
    /// The same fixed profile as EMLocalUserAmazon; only the authenticated flag changes.
    /// </summary>
    public class EMLocalUserAndroid : ILocalUser
    {
        /// <summary>
        /// Set to true by Authenticate and never reset within this class, so a later sign-out
        /// leaves it true.
        /// </summary>
        private bool _authenticated;

        public EMLocalUserAndroid()
        {
        }

        #region ILocalUser

        public string userName
        {
            get { return string.Empty; }
        }

        public string id
        {
            get { return string.Empty; }
        }

        public bool isFriend
        {
            get { return false; }
        }

        public UserState state
        {
            get { return UserState.Playing; }
        }

        public Texture2D image
        {
            get { return null; }
        }

        public IUserProfile[] friends
        {
            get { return null; }
        }

        public bool authenticated
        {
            get { return _authenticated; }
        }
        public bool underage
        {
            get { return false; }
        }

        /// <summary>
        /// Ignores its callback; authenticationSucceededEvent calls this with null.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            _authenticated = true;
        }

        public void LoadFriends(Action<bool> callback)
        {
        }

        #endregion
    }
    #endregion
}
