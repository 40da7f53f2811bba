using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BubbleShooter
{
    public class InputHandler : MonoBehaviour
    {
        public static InputHandler instance;

        void Awake() { instance = this; }

        /// <summary>
        /// Aims are taken one ball above the shooter.
        /// </summary>
        public float GetLowestShootY()
        {
            return PlayerHandler.instance.ShootingBallPos.position.y + 1;
        }

        /// <summary>
        /// Traces a unit ball from the last hit point toward end, bouncing off the walls, until it
        /// touches a ball or reaches the top row; each bounce and the stop are added to the hit points.
        /// </summary>
        public void RayStart(Vector3 end, ShootBallData data)
        {
            GameGrid grid = GameGrid.instance;
            float left = grid.LeftCollider.position.x + 0.5f;
            float right = grid.RightCollider.position.x - 0.5f;
            Vector3 point = data.HitPoints[data.HitPoints.Count - 1];
            Vector3 direction = (end - point).normalized;
            float distance, toWall;
            do
            {
                float toTop = direction.y > 0 ? (grid.transform.position.y - point.y) / direction.y : float.MaxValue;
                toWall = direction.x < 0 ? (left - point.x) / direction.x : direction.x > 0 ? (right - point.x) / direction.x : float.MaxValue;
                float toBall = float.MaxValue;
                foreach (GridBallCell cell in grid.Cells.Where(cell => cell.BallSearchNode.isActive))
                {
                    // The path touches a ball where the two centres are one diameter apart.
                    Vector3 offset = point - cell.Position;
                    float along = Vector3.Dot(offset, direction);
                    float reach = along * along - Vector3.Dot(offset, offset) + 1;
                    if (along < 0 && reach >= 0)
                    {
                        toBall = Math.Min(toBall, -along - (float)Math.Sqrt(reach));
                    }
                }
                distance = Math.Min(toTop, Math.Min(toWall, toBall));
                point = point + direction * distance;
                data.HitPoints.Add(point);
                direction.x = -direction.x;
            }
            while (distance == toWall && direction.y > 0);
        }

        /// <summary>
        /// Plays a shot toward target: an empty grid wins, a ball in the last row or no free cell loses.
        /// </summary>
        public void ShootBall(Vector3 target)
        {
            PlayerHandler player = PlayerHandler.instance;
            GameGrid grid = GameGrid.instance;
            ShootBallData data = new ShootBallData();
            data.BallType = player.ShootingBall.type;
            data.HitPoints.Add(player.ShootingBallPos.position);
            RayStart(target, data);
            data.AnalyzeData();
            GameHandler.instance.CalculateBallShootData(data, false);
            GameHandler.instance.PositionBallAfterShot(player.ShootingBall, data.closestCell);
            bool isCounting = false;
            GameHandler.instance.SearchMatchingBalls(player.ShootingBall, new List<Ball>(), data, true, ref isCounting);
            GameEvents.instance.MovesPlayed++;
            player.NextBall();
            if (!grid.Cells.Any(cell => cell.BallSearchNode.isActive))
            {
                GameEvents.instance.GameOver(true);
            }
            else if (data.closestCell == null || grid.Cells.Any(cell => cell.BallSearchNode.isActive && cell.Row == grid.RowCount - 1))
            {
                GameEvents.instance.GameOver(false);
            }
        }
    }
}
