/*
 * Declares a scores contract: savePlayerProgress takes a score, and the two request methods pair
 * with events whose handlers receive an int or a list of PlayerDescription.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.daltarix.madagascar.scores
{
    public interface IScoresManager
    {
        event RequestFriendsScoresEventHandler onGetFriendsScores;
        event RequestPlayerScoresEventHandler onGetPlayerScore;
        void savePlayerProgress(int score);
        void requestPlayerScore();
        void requestFriendsScores();
    }

    public delegate void RequestFriendsScoresEventHandler(List<PlayerDescription> scores);

    public delegate void RequestPlayerScoresEventHandler(int score);
}
