/*
 * Behaviour-tree leaf that runs the shared leaf entry step on enter, reports success on every
 * update, and logs a message before handing off to the base exit logic.
 */
using BBTEditor;
using UnityEngine;

namespace Borealis
{
    [BTNodeClass(NodeType.Leaf)]
    public class L_IsEnemyWithinBoundary : BehaviourNode
    {
        private Vector3 boundaryMin; // Minimum boundary position
        private Vector3 boundaryMax; // Maximum boundary position
        
        /// <summary>
        /// Corners of a box set in the constructor; both corners have a Y of zero.
        /// </summary>
        public L_IsEnemyWithinBoundary()
        {
            boundaryMin = new Vector3(86, 0, -557);
            boundaryMax = new Vector3(127, 0, -482);
        }
        protected override void OnEnter()
        {
            OnLeafEnter();
        }

        protected override void OnUpdate(float dt, GameObject gameobject)
        {
            OnSuccess();
        }

        protected override void OnExit()
        {
            Debug.Log("Exiting L_IsEnemyWithinBoundary.");
            base.OnExit();
        }
    }
}
