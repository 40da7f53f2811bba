using UnityEngine;

namespace BubbleShooter
{
    public class GridMovement : MonoBehaviour
    {
        public static GridMovement instance;

        /// <summary>
        /// Set by GameGrid once the grid is laid.
        /// </summary>
        public bool BallsReady;

        void Awake() { instance = this; }
    }
}
