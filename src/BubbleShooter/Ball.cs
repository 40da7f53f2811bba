/*
 * Holds a ball's type and the grid cell that holds it, which stays null until the ball is placed.
 */
using UnityEngine;

namespace BubbleShooter
{
    public class Ball : MonoBehaviour
    {
        public int type;
        public GridBallCell GridCell;
    }
}
