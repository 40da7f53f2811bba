/*
 * Plays Bubble Shooter levels automatically for a bot test, reloading the game scene up to 20
 * times and recording each run's moves and score in static lists. Each turn it simulates 101 aims
 * across the playfield, places the shooting ball in the cell each aim would reach, counts matches,
 * and puts the ball back. When the two balls differ it also samples the other one and keeps
 * whichever scores more, then shoots. After the last run it returns to the level builder scene.
 */
using BubbleShooter;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BubbleShooter
{
    public class BotHandler : MonoBehaviour
    {
        private const int maxTrys = 20;

        public static BotHandler instance;

        /// <summary>
        /// Static so the results survive the scene reloads between runs. They must be assigned
        /// before Create runs.
        /// </summary>
        public static List<int> BotScores;
        public static List<int> BotMoves;

        public GameObject BackToEditorButton;
        public UnityEngine.UI.Text BotGames;
        /// <summary>
        /// Number of steps between the side colliders. It is reset to 100 in each CalculateShots
        /// call and also serves as the random upper bound in GetBestShootPosition.
        /// </summary>
        private int devisions = 100;

        public void BackToEditorOnClick()
        {
            // During a bot test the button does nothing until all 20 runs are recorded.
            if (GameHandler.BotTest && BotMoves.Count < maxTrys)
            {
                return;
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene("LevelBuilderBbl");
        }

        void Awake() { instance = this; }

        public void Create()
        {
            StartCoroutine(LogicRoutine());
        }
        IEnumerator LogicRoutine()
        {
            // Shows the current run number, e.g. 3 recorded scores gives "Trys 4/20".
            BotGames.text = "Trys " + (BotScores.Count + 1) + "/" + maxTrys;
            BotGames.gameObject.SetActive(true);
            while (!GameEvents.instance.IsGameOver)
            {
                Dictionary<Vector3, int> xPosAndHitCountBallA = new Dictionary<Vector3, int>();
                CalculateShots(xPosAndHitCountBallA);
                int maxHitsBallA;
                Vector3 bestShotBallA = GetBestShootPosition(xPosAndHitCountBallA, out maxHitsBallA);
                if (PlayerHandler.instance.ShootingBall.type != PlayerHandler.instance.WaitingBall.type)
                {
                    // Switches to the waiting ball so the same sampling runs for it.
                    PlayerHandler.instance.StartCoroutine(PlayerHandler.instance.SwitchBallC());
                    Dictionary<Vector3, int> xPosAndHitCountBallB = new Dictionary<Vector3, int>();
                    CalculateShots(xPosAndHitCountBallB);
                    int maxHitsBallB;
                    Vector3 bestShotBallB = GetBestShootPosition(xPosAndHitCountBallB, out maxHitsBallB);
                    // Ties go to the second ball. If the first ball was strictly better, the balls
                    // are switched back.
                    if (maxHitsBallA > maxHitsBallB)
                    {
                        PlayerHandler.instance.StartCoroutine(PlayerHandler.instance.SwitchBallC());
                    }
                    else
                    {
                        bestShotBallA = bestShotBallB;
                    }
                }

                InputHandler.instance.ShootBall(bestShotBallA);
                // Yields one physics step per turn before checking for game over again.
                yield return new WaitForFixedUpdate();
            }
            BotMoves.Add(GameEvents.instance.MovesPlayed);
            BotScores.Add(GameEvents.instance.Score);

            if (BotMoves.Count < maxTrys)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("GameBbl");
            }
            else
            {
                BackToEditorOnClick();
            }

        }

        public void CalculateShots(Dictionary<Vector3, int> xPosAndHitCount)
        {
            // Aims span from the left collider's x to the right collider's x at the lowest shoot
            // height.
            float stepLeft = GameGrid.instance.LeftCollider.position.x;
            float stepRight = GameGrid.instance.RightCollider.position.x;
            devisions = 100;
            float startY = InputHandler.instance.GetLowestShootY();
            float startZ = 0;

            //calculate a shoot shot at each division between the two points and analyze shoots
            for (int i = 0; i <= devisions; i++)
            {
                // Work out the x offset based on our stepped value
                float x = stepLeft + (stepRight - stepLeft) * ((float)i / devisions);

                //new position to calculate shot
                Vector3 end = new Vector3(x, startY, startZ);

                // Sample i runs from 0 to 100, so x crosses the full width in 1% steps, e.g. i =
                // 50 is the midpoint between the colliders.
                ShootBallData shootData = new ShootBallData();
                shootData.BallType = PlayerHandler.instance.ShootingBall.type;

                shootData.HitPoints.Add(PlayerHandler.instance.ShootingBallPos.position);
                // The hit path starts at the shooting ball's position, and RayStart adds the
                // points toward end.
                InputHandler.instance.RayStart(end, shootData);

                shootData.AnalyzeData();

                GameHandler.instance.CalculateBallShootData(shootData, true);
                bool IsCounting = false;
                Ball shootingBall = PlayerHandler.instance.ShootingBall;
                // The ball is actually placed in the predicted cell so that SearchMatchingBalls
                // can count the balls around it.
                GameHandler.instance.PositionBallAfterShot(shootingBall, shootData.closestCell);

                List<Ball> matchedBalls = new List<Ball>();
                GameHandler.instance.SearchMatchingBalls(shootingBall, matchedBalls, shootData, false, ref IsCounting);

                // Undoing the placement right away leaves the grid unchanged for the next sample.
                ResetBallToShooting(shootingBall, shootData.closestCell);

                // The key is the aim point and the value is the number of matched balls for that
                // aim.
                xPosAndHitCount.Add(end, matchedBalls.Count);
            }   //end of calculating shots (end of the division for loop)
        }

        private void ResetBallToShooting(Ball shootingBall, BubbleShooter.GridBallCell cellToClear)
        {
            //clear grid stuff
            if (cellToClear != null)
            {
                cellToClear.ContainedBall = null;
                // Clearing both the ball and the search node makes the cell count as empty again
                // in later searches.
                cellToClear.BallSearchNode.isActive = false;
            }

            //set it back to the player
            shootingBall.transform.SetParent(null, false);
            shootingBall.transform.position = PlayerHandler.instance.ShootingBallPos.position;
            shootingBall.GridCell = null;
            shootingBall.GetComponent<CircleCollider2D>().enabled = false;
        }

        /// <summary>
        /// Picks the aim with the most matches; if fewer than 2 it picks a random sample instead.
        /// The random countdown starts at 1, so it always lands on a sample.
        /// </summary>
        private Vector3 GetBestShootPosition(Dictionary<Vector3, int> xPosAndHitCount, out int maxHits)
        {
            int maxFound = 0;
            Vector3 bestPos = Vector3.zero;
            int roundCounter = Random.Range(1, devisions);
            Vector3 fallbackPos = Vector3.zero;
            foreach (Vector3 pos in xPosAndHitCount.Keys)
            {
                int currentHit = xPosAndHitCount[pos];
                // The strict > keeps the earliest aim among equal counts.
                if (currentHit > maxFound)
                {
                    maxFound = currentHit;
                    bestPos = pos;
                }

                roundCounter--;
                if (roundCounter == 0)
                {
                    fallbackPos = pos;
                }
            }

            // With fewer than two matches a random aim is used, though maxHits still reports the
            // real best count.
            if (maxFound < 2)
            {
                bestPos = fallbackPos;
            }

            maxHits = maxFound;

            return bestPos;
        }
    }

}
