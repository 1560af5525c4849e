using System;
using System.Collections.Generic;
using static System.Math;

namespace Borealis
{
    /// <summary>
    /// A global scheduler that runs actions after a delay in seconds. It is polled in Update, so
    /// how precise the timing is depends on the frame rate.
    /// </summary>
    public class CoroutineManager : MonoBehaviour
    {
        public static CoroutineManager Instance { get; private set; }

        // Having a singleton might be unnecessary?
        public override void Awake()
        {
            // A second instance destroys its own GameObject, so only the first one schedules
            // tasks.
            if (Instance != null && Instance != this)
            {
                Destroy(this.gameObject);
            }
            else
            {
                Instance = this;
            }
        }

        /// <summary>
        /// tasks: A list of pending operations, each containing the delay and action to perform.
        /// </summary>
        private List<Task> tasks = new List<Task>();
        

        /// <summary>
        /// Updates the CoroutineManager each frame.
        /// Increments the elapsed time for each task and executes the action if the delay has elapsed.
        /// </summary>
        public override void Update()
        {
            // Walks the list backwards so that RemoveAt(i) does not shift tasks that have not been
            // visited yet this frame.
            for (int i = Instance.tasks.Count - 1; i >= 0; i--)
            {
                Instance.tasks[i].ElapsedTime += Time.deltaTime;

                // A delay of zero or less runs on the next Update, not right away.
                if (Instance.tasks[i].ElapsedTime >= Instance.tasks[i].Delay)
                {
                    // The action runs before the task is removed. If the action throws an
                    // exception, the task stays in the list and runs again on the next frame.
                    Instance.tasks[i].Action();
                    Instance.tasks.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Schedules an action to be executed after a specified delay.
        /// </summary>
        /// <param name="delay">The time delay in seconds to wait before executing the action.</param>
        /// <param name="action">The action to be executed after the delay.</param>

        public void Run(float delay, Action action)
        {
            // Tasks are stored on the singleton, so calling this on any instance schedules through
            // Instance.
            Instance.tasks.Add(new Task(delay,action));
        }

        /// <summary>
        /// Represents a coroutine task with a specified delay and action to execute.
        /// </summary>
        private class Task
        {
            /// <summary>
            /// Gets the total delay duration in seconds before the action is executed.
            /// </summary>
            public float Delay { get; private set; }

            /// <summary>
            /// Gets the action to execute after the delay has elapsed.
            /// </summary>
            public Action Action { get; private set; }

            /// <summary>
            /// Gets or sets the elapsed time since the task was initialized.
            /// </summary>
            public float ElapsedTime { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="Task"/> class.
            /// </summary>
            /// <param name="delay">The delay in seconds before the action runs.</param>
            /// <param name="action">The action to perform after the delay.</param>
            public Task(float delay, Action action)
            {
                this.Delay = delay;
                this.Action = action;
                this.ElapsedTime = 0;
            }
        }
    }   
}
