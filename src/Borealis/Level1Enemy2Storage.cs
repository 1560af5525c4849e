using System.Collections.Generic;

namespace Borealis
{
    /// <summary>
    /// Holds the information for enemy 2 on level 1.
    /// This includes their patrol points and boundary box.
    /// </summary>
    public class Level1Enemy2Storage : MonoBehaviour
    {
        List<Vector3> PatrolPoints = new List<Vector3>
        {
            new Vector3(-37.0f, -5.64f, -270.0f),
            new Vector3(-22.0f,-5.64f, -240.0f)
        };
        Vector3 boundaryMin = new Vector3(-49.0f, 0.0f, -293.0f);
        Vector3 boundaryMax = new Vector3(30.0f, 0.0f, -230.0f);
        public List<Vector3> GetPatrolWaypoints()
        {
            return PatrolPoints;
        }
        public Vector3 GetBoundaryMin()
        {
            return boundaryMin;
        }
        public Vector3 GetBoundaryMax()
        {
            return boundaryMax;
        }
    }
}
