using System.Collections.Generic;
using UnityEngine;

namespace BubbleShooter
{
    /// <summary>
    /// One shot: the points where its path starts, bounces and stops, and the cell it ends in.
    /// </summary>
    public class ShootBallData
    {
        public int BallType;
        public List<Vector3> HitPoints = new List<Vector3>();
        public Vector3 EndPoint;
        public GridBallCell closestCell;

        public void AnalyzeData()
        {
            EndPoint = HitPoints[HitPoints.Count - 1];
        }
    }
}
