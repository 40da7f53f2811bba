/*
 * A grid slot: its centre, its row, the ball it holds, and the search node marking it filled.
 */
using UnityEngine;

namespace BubbleShooter
{
    public class GridBallCell
    {
        public Ball ContainedBall;
        public BallSearchNode BallSearchNode = new BallSearchNode();
        public Vector3 Position;
        public int Row;
    }
}
