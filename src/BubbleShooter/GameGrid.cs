using System.Collections.Generic;
using UnityEngine;

namespace BubbleShooter
{
    /// <summary>
    /// Lays the level in a half-offset grid of unit balls between the two walls, its top row at this
    /// object's height; a ball in the last of RowCount rows ends the game.
    /// </summary>
    public class GameGrid : MonoBehaviour
    {
        private const float RowHeight = 0.87f;

        public static GameGrid instance;

        public Transform LeftCollider, RightCollider;
        public int Level = 1;
        public int RowCount = 10;
        /// <summary>
        /// The level's rows from the top, one digit a ball type.
        /// </summary>
        public string[] Rows = { "11223344", "22334411", "33441122", "44112233" };
        public List<GridBallCell> Cells = new List<GridBallCell>();

        void Awake() { instance = this; }

        void Start()
        {
            int columns = (int)(RightCollider.position.x - LeftCollider.position.x - 0.5f);
            for (int row = 0; row < RowCount; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    GridBallCell cell = new GridBallCell();
                    cell.Row = row;
                    cell.Position = new Vector3(LeftCollider.position.x + 0.5f + column + row % 2 * 0.5f, transform.position.y - row * RowHeight, 0);
                    foreach (GridBallCell other in Cells)
                    {
                        if (Vector3.Distance(cell.Position, other.Position) < 1.1f)
                        {
                            cell.BallSearchNode.Neighbours.Add(other);
                            other.BallSearchNode.Neighbours.Add(cell);
                        }
                    }
                    Cells.Add(cell);
                    if (row < Rows.Length && column < Rows[row].Length)
                    {
                        GameHandler.instance.PositionBallAfterShot(CreateBall(Rows[row][column] - '0'), cell);
                    }
                }
            }
            GridMovement.instance.BallsReady = true;
        }

        public Ball CreateBall(int type)
        {
            GameObject ballObject = new GameObject("Ball");
            ballObject.AddComponent<CircleCollider2D>();
            Ball ball = ballObject.AddComponent<Ball>();
            ball.type = type;
            return ball;
        }
    }
}
