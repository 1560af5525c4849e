/*
 * A behaviour-tree leaf that reports failure on every update and moves nothing. Any parent sees
 * this action as never succeeding.
 */
namespace Borealis
{
    [BTNodeClass(NodeType.Leaf)]
	public class L_MoveTowardsCheeseAction : BehaviourNode
	{
		
		private Vector3 closestCheesePosition;
		private float moveSpeed = 5f;
		
		
		public L_MoveTowardsCheeseAction()
		{ }

		protected override void OnEnter()
		{
			base.OnLeafEnter();
		}

		protected override void OnUpdate(float dt, GameObject gameobject)
        {
            base.OnFailure();
            return;

        }

		protected override void OnExit()
		{
			base.OnExit();
		}

	}
}
