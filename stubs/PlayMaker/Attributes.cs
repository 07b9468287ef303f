// Stand-in for PlayMaker (HutongGames.PlayMaker): the attributes that describe actions and their fields to the editor.
using System;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// The stub lists two categories and, below, two UI hints, while PlayMaker's ActionCategory and
	/// UIHint enums have many more members.
	/// </summary>
	public enum ActionCategory
	{
		Rendering,
		RenderSettings
	}

	public enum UIHint
	{
		FsmInt,
		Variable
	}

	public sealed class ActionCategoryAttribute : Attribute
	{
		readonly string category;

		public ActionCategoryAttribute(string category)
		{
			this.category = category;
		}

		public ActionCategoryAttribute(ActionCategory category)
		{
			this.category = category.ToString();
		}
	}

	public sealed class TooltipAttribute : Attribute
	{
		readonly string text;

		public TooltipAttribute(string text)
		{
			this.text = text;
		}
	}

	public sealed class UIHintAttribute : Attribute
	{
		readonly UIHint hint;

		public UIHintAttribute(UIHint hint)
		{
			this.hint = hint;
		}
	}

	public sealed class RequiredFieldAttribute : Attribute
	{
	}

	public sealed class CheckForComponentAttribute : Attribute
	{
		readonly Type type;

		public CheckForComponentAttribute(Type type)
		{
			this.type = type;
		}
	}
}
