using System.Collections.Generic;

namespace Borealis
{
    /// <summary>
    /// Fixed patrol and area data for the first level 1 enemy, in world coordinates.
    /// </summary>
    public class Level1Enemy1Storage : MonoBehaviour
    {
        // Define the patrol points in level 1
        private List<Vector3> PatrolPoints = new List<Vector3>
        {
            new Vector3(-44f, -5.64f, -240f), // start
            new Vector3(-22f, -5.64f, -240f), // right
            new Vector3(-12f, -5.64f, -280f), // mid
            new Vector3(-2f, -5.64f, -240f), // right
            new Vector3(18f, -5.64f, -240f), // right
            new Vector3(18f, -5.64f, -280f), // down
            new Vector3(-44f, -5.64f, -280f), // left
            new Vector3(-44f, -5.64f, -240f) // up
        };

        // Function to retrieve the patrol waypoints
        public List<Vector3> GetPatrolWaypoints()
        {
            // Returns the live list, so changes by a caller affect every later reader.
            return PatrolPoints;
        }

        //Define boundaries of this area
        private Vector3 boundaryMin = new Vector3(-49, 0, -293);
        private Vector3 boundaryMax = new Vector3(30, 0, -230);

        //Get the Boundaries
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
