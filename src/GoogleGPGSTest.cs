/*
 * Draws a three-column grid of immediate-mode buttons, each of which forwards one call to the
 * GoogleGPGS singleton. The singleton is fetched through Instance() on every click, so this
 * component keeps no state beyond its inspector fields and button size. OnGUI can run several
 * times per frame, but GUI.Button returns true only on the event where a click completes, so each
 * action fires once per click. Room and messaging buttons first ask the singleton for the current
 * room and do nothing when there is none. Update quits the application on the Escape key.
 */
using UnityEngine;

/// <summary>
///   This class shows how to use all the functionality provided
///   by the GoogleGPGS singleton.
/// </summary>
public class GoogleGPGSTest : MonoBehaviour {

   /// <summary>
   /// Shared by the metadata, scores, current-player score and submit-score buttons. Being public,
   /// it can be set per scene in the inspector.
   /// </summary>
   public string leaderboardId = "your_leaderboard_id";

   public string achievementIdToBeUnlocked = "achievement_id_to_be_unlocked";

   public string achievementIdToBeIncremented = "achievement_id_to_be_incremented";   
   
   /// <summary>
   /// Fits three columns plus four 10-pixel margins into the shorter screen side. For example, a
   /// 1080-pixel side gives (1080 - 40) / 3 ≈ 346.7. The initializer runs once when the component
   /// is created, so later screen size changes are not picked up.
   /// </summary>
   private float _buttonWidth = ((Mathf.Min(Screen.height, Screen.width) - 40f) / 3f);
   /// <summary>
   /// Rows start at y = 10 and step by 70, leaving a 10-pixel gap under each 60-pixel button. The
   /// eighth row ends at 560.
   /// </summary>
   private float _buttonHeight = 60.0f;

   void OnGUI() {
      /*
         Users can use buttons to call different methods of the GoogleGPGS
         singleton instance.
       */
      if (GUI.Button(new Rect(10, 10, _buttonWidth, _buttonHeight), "Login")) {
         GoogleGPGS.Instance().Login();
      }
      // Column x positions are 10, 20 + w and 30 + 2w, which gives a 10-pixel gap between buttons.
      if (GUI.Button(new Rect(20 + _buttonWidth, 10, _buttonWidth, _buttonHeight), "Logout")) {
         GoogleGPGS.Instance().Logout();
      }
      if (GUI.Button(new Rect(30 + 2*_buttonWidth, 10, _buttonWidth, _buttonHeight), "Load Leaderboard\nMetadata")) {
         GoogleGPGS.Instance().LoadLeaderboardMetadata(leaderboardId);
      }

      if (GUI.Button(new Rect(10, 80, _buttonWidth, _buttonHeight), "Load Leaderboard\nScores")) {
         GoogleGPGS.Instance().LoadLeaderboardScores(leaderboardId, GoogleLeaderboardTimeSpan.ALL_TIME, 20, GoogleLeaderboardCollection.PUBLIC, true);
      }
      if (GUI.Button(new Rect(20 + _buttonWidth, 80, _buttonWidth, _buttonHeight), "Load Current Player's\nScore Data")) {
         GoogleGPGS.Instance().LoadCurrentPlayerLeaderboardScore(leaderboardId, GoogleLeaderboardTimeSpan.ALL_TIME, GoogleLeaderboardCollection.PUBLIC);
      }
      if (GUI.Button(new Rect(30 + 2*_buttonWidth, 80, _buttonWidth, _buttonHeight), "Load Achievements")) {
         GoogleGPGS.Instance().LoadAchievements();
      }

      if (GUI.Button(new Rect(10, 150, _buttonWidth, _buttonHeight), "Show All\nLeaderboards")) {
         GoogleGPGS.Instance().ShowAllLeaderboards();
      }
      if (GUI.Button(new Rect(20 + _buttonWidth, 150, _buttonWidth, _buttonHeight), "Show Achievements")) {
         GoogleGPGS.Instance().ShowAchievements();
      }
      if (GUI.Button(new Rect(30 + 2*_buttonWidth, 150, _buttonWidth, _buttonHeight), "IsUserLoggedIn")) {
         // The result goes only to the Unity console, not to the screen.
         Debug.Log ("IsUserLoggedIn: " + GoogleGPGS.Instance().IsUserLoggedIn());
      }

      if (GUI.Button(new Rect(10, 220, _buttonWidth, _buttonHeight), "Submit Score")) {
         // Submits the same score of 100 on every click.
         GoogleGPGS.Instance().SubmitScore(leaderboardId, 100);
      }
      if (GUI.Button(new Rect(20 + _buttonWidth, 220, _buttonWidth, _buttonHeight), "Unlock\nAchievement")) {
         GoogleGPGS.Instance().UnlockAchievement(achievementIdToBeUnlocked);
      }
      if (GUI.Button(new Rect(30 + 2*_buttonWidth, 220, _buttonWidth, _buttonHeight), "Increment\nAchievement")) {
         // Each click adds a step of 1 to the achievement.
         GoogleGPGS.Instance().IncrementAchievement(achievementIdToBeIncremented, 1);
      }

      if (GUI.Button(new Rect(10, 290, _buttonWidth, _buttonHeight), "Show Invitation Inbox")) {
         GoogleGPGS.Instance().ShowInvitationInbox();
      }
      if (GUI.Button(new Rect(20 + _buttonWidth, 290, _buttonWidth, _buttonHeight), "Start QuickGame")) {
         GoogleGPGS.Instance().StartQuickGame(1, 1, 0);
      }
      if (GUI.Button(new Rect(30 + 2*_buttonWidth, 290, _buttonWidth, _buttonHeight), "Invite Players\nto Room")) {
         GoogleGPGS.Instance().InvitePlayersToRoom(1, 1);
      }

      if (GUI.Button(new Rect(10, 360, _buttonWidth, _buttonHeight), "Leave Room")) {
         // GetCurrentRoom returns null when no room is active, and the button then does nothing.
         GoogleRoom room = GoogleGPGS.Instance().GetCurrentRoom();
         if (room != null) {
            GoogleGPGS.Instance().LeaveRoom(room.roomId);
         }
      }
      if (GUI.Button(new Rect(20 + _buttonWidth, 360, _buttonWidth, _buttonHeight), "Broadcast\nReliable Message")) {
         GoogleRoom room = GoogleGPGS.Instance().GetCurrentRoom();
         if (room != null) {
            GoogleGPGS.Instance().BroadcastReliableMessage(room.roomId, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
         }
      }
      if (GUI.Button(new Rect(30 + 2*_buttonWidth, 360, _buttonWidth, _buttonHeight), "Send\nReliable Message")) {
         GoogleRoom room = GoogleGPGS.Instance().GetCurrentRoom();
         if (room != null) {
            // Used to skip the local player, so the message goes to someone else in the room.
            string selfParticipantId = GoogleGPGS.Instance().GetSelfParticipantId();
            if (selfParticipantId != null && room.participants != null && room.participants.Count > 0) {
               // Sends to the first participant whose id is non-null and differs from the local
               // id, then stops at the break. If the local id is null, or every participant is
               // null or is the local player, nothing is sent.
               for (int i = 0; i < room.participants.Count; i++) {
                  GoogleParticipant participant = room.participants[i];
                  if (participant != null) {
                     string participantId = participant.participantId;
                     if (participantId != null && !participantId.Equals(selfParticipantId)) {
                        // Payload is a fixed eight-byte array.
                        GoogleGPGS.Instance().SendReliableMessage(room.roomId, participantId, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
                        break;
                     }
                  }
               }
            }
         }
      }

      if (GUI.Button(new Rect(10, 430, _buttonWidth, _buttonHeight), "Broadcast\nUnreliable Message")) {
         GoogleRoom room = GoogleGPGS.Instance().GetCurrentRoom();
         if (room != null) {
            GoogleGPGS.Instance().BroadcastUnreliableMessage(room.roomId, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
         }
      }
      if (GUI.Button(new Rect(20 + _buttonWidth, 430, _buttonWidth, _buttonHeight), "Send\nUnreliable Message")) {
         GoogleRoom room = GoogleGPGS.Instance().GetCurrentRoom();
         if (room != null) {
            // Same participant selection as the reliable send above; only the delivery method
            // differs.
            string selfParticipantId = GoogleGPGS.Instance().GetSelfParticipantId();
            if (selfParticipantId != null && room.participants != null && room.participants.Count > 0) {
               for (int i = 0; i < room.participants.Count; i++) {
                  GoogleParticipant participant = room.participants[i];
                  if (participant != null) {
                     string participantId = participant.participantId;
                     if (participantId != null && !participantId.Equals(selfParticipantId)) {
                        GoogleGPGS.Instance().SendUnreliableMessage(room.roomId, participantId, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
                        break;
                     }
                  }
               }
            }
         }
      }
      if (GUI.Button(new Rect(30 + 2*_buttonWidth, 430, _buttonWidth, _buttonHeight), "Save Data\nto the Cloud")) {
         GoogleGPGS.Instance().SaveDataToCloud(0, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, true);
      }

      if (GUI.Button(new Rect(10, 500, _buttonWidth, _buttonHeight), "Load Data\nfrom the Cloud")) {
         GoogleGPGS.Instance().LoadDataFromCloud(0);
      }
      if (GUI.Button(new Rect(20 + _buttonWidth, 500, _buttonWidth, _buttonHeight), "Show Saved Games")) {
         GoogleGPGS.Instance().ShowSavedGames();
      }
      if (GUI.Button(new Rect(30 + 2*_buttonWidth, 500, _buttonWidth, _buttonHeight), "Save Game")) {
         // Passes null as the second argument and a fixed description string.
         GoogleGPGS.Instance().SaveGame(
            new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 },
            null,
            "Saved game"
         );
      }
   }

   void Update() {
      // Checked every frame, so a single press quits immediately.
      if (Input.GetKeyDown(KeyCode.Escape)) {
         Application.Quit();
      }
   }
}
