/*
 * Keeps one first-in, first-out queue of show actions per name, creating each queue on its first
 * enqueue. ShowNext runs and removes the oldest action, and does nothing for an unknown or empty
 * queue.
 */
using System;
using System.Collections.Generic;

// Notifications waiting their turn to show, by queue name.
internal sealed class NotificationQueues
{
	private readonly Dictionary<string, Queue<Action>> _queues = new Dictionary<string, Queue<Action>>();

	public void Enqueue(string queueName, Action show)
	{
		Queue<Action> queue;
		if (!_queues.TryGetValue(queueName, out queue))
			_queues[queueName] = queue = new Queue<Action>();
		queue.Enqueue(show);
	}

	public void ShowNext(string queueName)
	{
		Queue<Action> queue;
		if (_queues.TryGetValue(queueName, out queue) && queue.Count > 0)
			queue.Dequeue()();
	}
}
