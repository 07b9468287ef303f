// Stand-in for RAIN AI (RAIN.Action): behaviour tree actions and decisions.
using System;
using System.Collections.Generic;
using RAIN.Core;

namespace RAIN.Action
{
	public abstract class RAINAction
	{
		public enum ActionResult
		{
			SUCCESS,
			RUNNING,
			FAILURE
		}

		internal bool IsRunning;

		public virtual void Start(AI ai)
		{
		}

		public abstract ActionResult Execute(AI ai);

		public virtual void Stop(AI ai)
		{
		}

		// Starts the action if it is not running, executes it once, and stops it unless it is still RUNNING.
		public ActionResult Run(AI ai)
		{
			if (!IsRunning)
			{
				IsRunning = true;
				Start(ai);
			}

			ActionResult result = Execute(ai);
			if (result != ActionResult.RUNNING)
			{
				IsRunning = false;
				Stop(ai);
			}
			return result;
		}
	}

	public abstract class RAINDecision : RAINAction
	{
		protected List<RAINAction> _children = new List<RAINAction>();

		// Stopping a decision stops the children still running under it.
		public override void Stop(AI ai)
		{
			foreach (RAINAction child in _children)
			{
				if (child.IsRunning)
				{
					child.IsRunning = false;
					child.Stop(ai);
				}
			}
		}
	}

	public sealed class RAINActionAttribute : Attribute
	{
		readonly string actionName;

		public RAINActionAttribute(string actionName)
		{
			this.actionName = actionName;
		}
	}

	public sealed class RAINDecisionAttribute : Attribute
	{
	}
}
