/*
 * Hands work to Unity's main thread: executeOnMainThread queues an action, and each Update runs
 * queued actions in order until the queue is empty. The queue is static, so every AdHandler
 * instance shares it, and any instance's Update drains work queued through any other.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
    public class AdHandler : MonoBehaviour
    {
        private static readonly Queue<Action> executeOnMainThreadQueue = new Queue<Action>();

        public void executeOnMainThread(Action action)
        {
            executeOnMainThreadQueue.Enqueue(action);
        }

        private void Update()
        {
            while (executeOnMainThreadQueue.Count > 0)
            {
                executeOnMainThreadQueue.Dequeue().Invoke();
            }
        }

        public void removeFromParent()
        {
            Destroy(this);
        }
    }
}
