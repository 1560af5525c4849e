/*
 * A behaviour-tree leaf that reports failure on every update. A parent node therefore always
 * treats it as an unmet condition.
 */
namespace Borealis
{
    [BTNodeClass(NodeType.Leaf)]
	public class L_IsCheeseWithinRange : BehaviourNode
	{
		public Vector3 cheesePosition;
		public Vector3 closestCheesePosition;
		public float detectionRadius = 30f;
		public float speed = 5f;
		
		public L_IsCheeseWithinRange()
		{ }

		protected override void OnEnter()
		{
			base.OnLeafEnter();
		}

		protected override void OnUpdate(float dt, GameObject gameobject)
        {
            base.OnFailure();
        }
		protected override void OnExit()
		{
			base.OnExit();
		}
	}
}
