/*
 * Keeps the ball ready to shoot and the one waiting after it. Start makes a waiting ball, then
 * NextBall moves it to the shooter's position and makes a new waiting ball. Each new ball takes a
 * random type from those still on the grid, or type 1 once the grid is empty.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BubbleShooter
{
    public class PlayerHandler : MonoBehaviour
    {
        public static PlayerHandler instance;

        public Transform ShootingBallPos;
        public Ball ShootingBall, WaitingBall;

        void Awake() { instance = this; }

        void Start()
        {
            WaitingBall = NewBall();
            NextBall();
        }

        public IEnumerator SwitchBallC()
        {
            Ball ball = ShootingBall;
            ShootingBall = WaitingBall;
            WaitingBall = ball;
            ShootingBall.transform.position = ShootingBallPos.position;
            yield break;
        }

        public void NextBall()
        {
            ShootingBall = WaitingBall;
            ShootingBall.transform.position = ShootingBallPos.position;
            WaitingBall = NewBall();
        }

        // Of a type still on the grid.
        private Ball NewBall()
        {
            List<int> types = GameGrid.instance.Cells.Where(cell => cell.BallSearchNode.isActive).Select(cell => cell.ContainedBall.type).Distinct().ToList();
            // Random.Range with ints excludes the upper bound, so the index is always valid.
            return GameGrid.instance.CreateBall(types.Count > 0 ? types[Random.Range(0, types.Count)] : 1);
        }
    }
}
