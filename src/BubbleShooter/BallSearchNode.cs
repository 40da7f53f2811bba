using System.Collections.Generic;

namespace BubbleShooter
{
    /// <summary>
    /// A cell's place in the searches: active while it holds a ball.
    /// </summary>
    public class BallSearchNode
    {
        public bool isActive;
        public List<GridBallCell> Neighbours = new List<GridBallCell>();
    }
}
