// Stands in for the engine's scripting API (namespace Borealis): behaviour tree nodes, their
// blackboard, a selector and a component that ticks a tree on its object each frame. A plain stand-in; not the engine.
using System;
using System.Collections.Generic;

namespace Borealis
{
    public enum NodeType
    {
        Leaf,
        Decorator,
        Action,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BTNodeClassAttribute : Attribute
    {
        public BTNodeClassAttribute(NodeType type) { }
    }

    /// <summary>Values shared by the nodes of one tree; a missing key gives the type's default.</summary>
    public class Blackboard
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public T GetValue<T>(string key)
        {
            return values.TryGetValue(key, out object value) ? (T)value : default(T);
        }

        public void SetValue<T>(string key, T value)
        {
            values[key] = value;
        }

        internal void TakeFrom(Blackboard other)
        {
            foreach (var pair in other.values) values[pair.Key] = pair.Value;
        }
    }

    /// <summary>A node is entered on the tick after it ended (or its first), updated while running, and exited when it ends.</summary>
    public abstract class BehaviourNode
    {
        enum Status { Ready, Running, Exiting }
        enum Result { InProgress, Success, Failure }

        Status status = Status.Ready;
        Result result = Result.InProgress;
        Blackboard blackboard;
        public List<BehaviourNode> mChildren = new List<BehaviourNode>();

        /// <summary>Hangs a child under this node; the child's subtree shares this tree's blackboard.</summary>
        public BehaviourNode AddChild(BehaviourNode child)
        {
            mChildren.Add(child);
            child.Share(GetBlackboard());
            return this;
        }

        void Share(Blackboard board)
        {
            board.TakeFrom(GetBlackboard());
            blackboard = board;
            foreach (var child in mChildren) child.Share(board);
        }

        public void Tick(float dt, GameObject go)
        {
            if (status == Status.Ready) OnEnter();
            if (status == Status.Running) OnUpdate(dt, go);
            if (status == Status.Exiting) OnExit();
        }

        public bool HasSucceeded() => result == Result.Success;
        public bool HasFailed() => result == Result.Failure;

        protected virtual void OnEnter() { OnLeafEnter(); }
        protected virtual void OnUpdate(float dt, GameObject go) { }
        protected virtual void OnExit() { status = Status.Ready; }

        protected void OnLeafEnter()
        {
            status = Status.Running;
            result = Result.InProgress;
        }

        protected void OnSuccess()
        {
            status = Status.Exiting;
            result = Result.Success;
        }

        protected void OnFailure()
        {
            status = Status.Exiting;
            result = Result.Failure;
        }

        protected void OnRunning()
        {
            status = Status.Running;
            result = Result.InProgress;
        }

        protected Blackboard GetBlackboard()
        {
            return blackboard ??= new Blackboard();
        }
    }

    /// <summary>Runs its children in order, in one tick, until one does not fail.</summary>
    public class Selector : BehaviourNode
    {
        int current;

        protected override void OnEnter()
        {
            current = 0;
            base.OnEnter();
        }

        protected override void OnUpdate(float dt, GameObject go)
        {
            while (current < mChildren.Count)
            {
                BehaviourNode child = mChildren[current];
                child.Tick(dt, go);
                if (child.HasSucceeded()) { OnSuccess(); return; }
                if (!child.HasFailed()) { OnRunning(); return; }
                current++;
            }
            OnFailure();
        }
    }

    /// <summary>Ticks its tree's root on this object every frame.</summary>
    public class BehaviourTree : MonoBehaviour
    {
        public BehaviourNode root;

        public override void Update()
        {
            root?.Tick(Time.deltaTime, gameObject);
        }
    }
}
