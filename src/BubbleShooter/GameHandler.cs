/*
 * Keeps the grid's cells and balls in step during play. It finds the free cell a shot ends in,
 * puts the ball there and marks the cell active, then floods out the same-type group around that
 * ball. A group of three or more pops for 10 points a ball, and then every active ball no longer
 * linked to the top row drops for 20 points. In a bot test, the static flag is set before the game
 * scene loads, so Start asks BotHandler to begin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BubbleShooter
{
    public class GameHandler : MonoBehaviour
    {
        public static bool BotTest;

        public static GameHandler instance;

        void Awake() { instance = this; }

        void Start()
        {
            if (BotTest)
            {
                BotHandler.instance.Create();
            }
        }

        // The level builder's "test with bot" button.
        public static void StartBotTest()
        {
            BotTest = true;
            BotHandler.BotScores = new List<int>();
            BotHandler.BotMoves = new List<int>();
            UnityEngine.SceneManagement.SceneManager.LoadScene("GameBbl");
        }

        /// <summary>
        /// Picks the free cell nearest the shot's end point, in the top row or beside a ball; none when
        /// no cell is free.
        /// </summary>
        public void CalculateBallShootData(ShootBallData data, bool isBotShot)
        {
            data.closestCell = null;
            float closest = float.MaxValue;
            foreach (GridBallCell cell in GameGrid.instance.Cells)
            {
                float distance = Vector3.Distance(cell.Position, data.EndPoint);
                // Row 0 hangs from the ceiling, so it needs no active neighbour; any other free
                // cell must touch a ball.
                if (!cell.BallSearchNode.isActive && distance < closest && (cell.Row == 0 || cell.BallSearchNode.Neighbours.Any(next => next.BallSearchNode.isActive)))
                {
                    closest = distance;
                    data.closestCell = cell;
                }
            }
        }

        public void PositionBallAfterShot(Ball ball, GridBallCell cell)
        {
            // A null cell leaves the ball unplaced with GridCell null, so SearchMatchingBalls
            // skips it.
            if (cell == null)
            {
                return;
            }
            cell.ContainedBall = ball;
            cell.BallSearchNode.isActive = true;

            ball.transform.SetParent(GameGrid.instance.transform, false);
            ball.transform.position = cell.Position;
            ball.GridCell = cell;
            ball.GetComponent<CircleCollider2D>().enabled = true;
        }

        /// <summary>
        /// Fills matchedBalls with the ball's group of its type, the ball included; a group of 3 or more
        /// counts, and with pop it pops, then the balls cut off from the top drop, both scoring.
        /// </summary>
        public void SearchMatchingBalls(Ball ball, List<Ball> matchedBalls, ShootBallData data, bool pop, ref bool IsCounting)
        {
            if (ball.GridCell == null)
            {
                return;
            }
            List<GridBallCell> group = Connected(new List<GridBallCell> { ball.GridCell }, cell => cell.ContainedBall.type == ball.type);
            matchedBalls.AddRange(group.Select(cell => cell.ContainedBall));
            // Set even when pop is false, so a caller can test the size of a group without
            // removing it.
            IsCounting = group.Count >= 3;
            if (!pop || !IsCounting)
            {
                return;
            }
            RemoveBalls(group, 10);
            // Computed after the group is gone. For example, a ball hung only from the popped
            // group is not reached from row 0, so it drops in the next step.
            List<GridBallCell> held = Connected(GameGrid.instance.Cells.Where(cell => cell.Row == 0 && cell.BallSearchNode.isActive).ToList(), cell => true);
            RemoveBalls(GameGrid.instance.Cells.Where(cell => cell.BallSearchNode.isActive && !held.Contains(cell)).ToList(), 20);
        }

        private List<GridBallCell> Connected(List<GridBallCell> cells, Func<GridBallCell, bool> joins)
        {
            // Breadth-first: the list grows while it is walked by index, so new cells get expanded
            // too. The start cells are never checked against joins, and the passed list is changed
            // and returned.
            for (int i = 0; i < cells.Count; i++)
            {
                foreach (GridBallCell next in cells[i].BallSearchNode.Neighbours)
                {
                    if (next.BallSearchNode.isActive && !cells.Contains(next) && joins(next))
                    {
                        cells.Add(next);
                    }
                }
            }
            return cells;
        }

        private void RemoveBalls(List<GridBallCell> cells, int points)
        {
            foreach (GridBallCell cell in cells)
            {
                Destroy(cell.ContainedBall.gameObject);
                cell.ContainedBall = null;
                cell.BallSearchNode.isActive = false;
                GameEvents.instance.Score += points;
            }
        }
    }
}
