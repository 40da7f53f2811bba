using UnityEngine;

namespace BubbleShooter
{
    public class GameEvents : MonoBehaviour
    {
        public static GameEvents instance;

        public bool IsGameOver;
        public int MovesPlayed;
        public int Score;

        void Awake() { instance = this; }

        /// <summary>
        /// Ends the level and reports it; every game over counts towards the game-over ad.
        /// </summary>
        public void GameOver(bool win)
        {
            IsGameOver = true;
            AnalyticsHandler.instance.SendLevelOver(GameGrid.instance.Level, win);
            AdsManager.CheckShowGameOverAd();
        }
    }
}
