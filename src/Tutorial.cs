/*
 * Drives a tutorial through a RAIN AIRig on the same object, keeping the rig disabled until
 * StartAI and disabling it again in EndAI or on destroy. The string constants are the
 * working-memory keys this class reads and writes. On the first StartAI the rig's current values
 * are copied into the default fields. Every StartAI then writes the start step and the dialogue
 * defaults back into working memory before enabling the rig, so each run begins from the same
 * state.
 */
using UnityEngine;
using System.Collections.Generic;
using RAIN.Core;

public class Tutorial : MonoBehaviour
{
	public int tutorialMasterID = -1;

	/// <summary>
	/// Each value is a working-memory key used below; changing a value changes which memory item is
	/// read and written, while renaming the field does not.
	/// </summary>
	public const string step = "Step";
	public const string subStep = "SubStep";
	public const string curActionDataName = "CurActionDataName";
	public const string additionalActionDataNames = "AdditionalActionDataNames";
	public const string dialogueStepCount = "DialogueStepCount";
	public const string dialogueKeyName = "DialogueKey";
	public const string positionX = "PositionX";
	public const string positionY = "PositionY";
	public const string subPositionX = "SubPositionX";
	public const string subPositionY = "SubPositionY";
	public const string subRotation = "SubRotation";
	public const string dialogueFontSize = "FontSize";
	public const string dialogueFontColor = "FontColor";
	public const string subImage = "SubImage";
	public const string dialogueImage = "DialogueImage";
	public const string stroyName = "StoryName";
	public const string nextTutorial = "nextTutorial";
	public const string enableSubImage = "EnableSubImage";
	public const string condition = "Condition";
	public const string AIState = "AIState";
	public const string effect = "effect";
	public const string untilStep = "untilStep";
	public const string autoSkipTime = "autoSkipTime";

	/// <summary>
	/// Filled by SaveDefaultDialogueParam and written back by ResetDialogueParam; they hold
	/// meaningful values only after defaultsSaved becomes true.
	/// </summary>
	Color defaultFontColor;
	int defaultFontSize;
	string defaultSubImageName;
	string defaultDialogueImageName;
	float defaultPositionX;
	float defaultPositionY;
	float defaultSubRotation;
	float defaultSubPositionX;
	float defaultSubPositionY;
	string defaultStoryName;
	int defaultStartStep;
	string defaultNextTutorial;
	bool defaultEnableSubImage;
	string defaultEffect;
	int defaultUntilStep;
	float defaultAutoSkipTime;
	/// <summary>
	/// Never set back to false, so defaults are taken from the first run of this component only.
	/// </summary>
	bool defaultsSaved;

	private AIRig tutorialAI;
	public AIRig AIRigObject
	{
		get
		{
			return tutorialAI;
		}
	}


	public string tutorialName;

	Dictionary<string, UIButton> buttonMap = new Dictionary<string, UIButton>();

	void OnEnable()
	{

		// Needs an AIRig on this object; the rig's body is then pointed at this GameObject.
		tutorialAI = GetComponent<AIRig>();
		tutorialAI.AI.Body = gameObject;

		//타임라인 재생 시작시에 시작합니다. 
		tutorialAI.enabled = false;
	}

	/// <summary>
	/// Restores step to the saved start step and then resets the dialogue keys; it relies on the
	/// defaults having been saved first, which StartAI ensures.
	/// </summary>
	void ResetAI()
	{
		tutorialAI.AI.WorkingMemory.SetItem<int>(step, defaultStartStep);
		ResetDialogueParam();
	}

	///------------------Default Param----------------------
	void SaveDefaultDialogueParam()
	{
		// Captures the values found in working memory when StartAI first runs, as designed in the rig,
		// so later resets return to them.
		defaultStartStep = tutorialAI.AI.WorkingMemory.GetItem<int>(step);
		defaultFontColor = tutorialAI.AI.WorkingMemory.GetItem<Color>(dialogueFontColor);
		defaultFontSize = tutorialAI.AI.WorkingMemory.GetItem<int>(dialogueFontSize);
		defaultPositionX = tutorialAI.AI.WorkingMemory.GetItem<float>(positionX);
		defaultPositionY = tutorialAI.AI.WorkingMemory.GetItem<float>(positionY);
		defaultSubRotation = tutorialAI.AI.WorkingMemory.GetItem<float>(subRotation);
		defaultSubPositionX = tutorialAI.AI.WorkingMemory.GetItem<float>(subPositionX);
		defaultSubPositionY = tutorialAI.AI.WorkingMemory.GetItem<float>(subPositionY);
		defaultSubImageName = tutorialAI.AI.WorkingMemory.GetItem<string>(subImage);
		defaultDialogueImageName = tutorialAI.AI.WorkingMemory.GetItem<string>(dialogueImage);
		defaultStoryName = tutorialAI.AI.WorkingMemory.GetItem<string>(stroyName);
		defaultNextTutorial = tutorialAI.AI.WorkingMemory.GetItem<string>(nextTutorial);
		defaultEnableSubImage = tutorialAI.AI.WorkingMemory.GetItem<bool>(enableSubImage);
		defaultEffect = tutorialAI.AI.WorkingMemory.GetItem<string>(effect);
		defaultUntilStep = tutorialAI.AI.WorkingMemory.GetItem<int>(untilStep);
		defaultAutoSkipTime = tutorialAI.AI.WorkingMemory.GetItem<float>(autoSkipTime);
	}
	
	/// <summary>
	/// Clears the action and dialogue key names to empty, sets subStep to 0 and dialogueStepCount
	/// to 1, and restores the other dialogue keys from their defaults. It leaves step, Condition
	/// and AIState as they are, so it can also be called during a run without moving the tutorial's
	/// step.
	/// </summary>
	public void ResetDialogueParam()
	{
		tutorialAI.AI.WorkingMemory.SetItem<string>(curActionDataName, string.Empty);
		tutorialAI.AI.WorkingMemory.SetItem<string>(dialogueKeyName, string.Empty);
		tutorialAI.AI.WorkingMemory.SetItem<string>(additionalActionDataNames, string.Empty);
		tutorialAI.AI.WorkingMemory.SetItem<Color>(dialogueFontColor, defaultFontColor);
		tutorialAI.AI.WorkingMemory.SetItem<int>(dialogueFontSize, defaultFontSize);
		tutorialAI.AI.WorkingMemory.SetItem<float>(subRotation, defaultSubRotation);
		tutorialAI.AI.WorkingMemory.SetItem<float>(positionX, defaultPositionX);
		tutorialAI.AI.WorkingMemory.SetItem<float>(positionY, defaultPositionY);
		tutorialAI.AI.WorkingMemory.SetItem<float>(subPositionX, defaultSubPositionX);
		tutorialAI.AI.WorkingMemory.SetItem<float>(subPositionY, defaultSubPositionY);
		tutorialAI.AI.WorkingMemory.SetItem<string>(subImage, defaultSubImageName);
		tutorialAI.AI.WorkingMemory.SetItem<string>(dialogueImage, defaultDialogueImageName);
		tutorialAI.AI.WorkingMemory.SetItem<string>(stroyName, defaultStoryName);
		tutorialAI.AI.WorkingMemory.SetItem<string>(nextTutorial, defaultNextTutorial);
		tutorialAI.AI.WorkingMemory.SetItem<int>(subStep, 0);
		tutorialAI.AI.WorkingMemory.SetItem<int>(dialogueStepCount, 1);
		tutorialAI.AI.WorkingMemory.SetItem<bool>(enableSubImage, defaultEnableSubImage);
		tutorialAI.AI.WorkingMemory.SetItem<string>(effect, defaultEffect);
		tutorialAI.AI.WorkingMemory.SetItem<int>(untilStep, defaultUntilStep);
		tutorialAI.AI.WorkingMemory.SetItem<float>(autoSkipTime, defaultAutoSkipTime);
	}

	/// <summary>
	/// Defaults are saved on the first call only, before ResetAI writes them back, so a later run's
	/// reset restores the designed values, not those the previous run left.
	/// </summary>
	public void StartAI()
	{
		if (!defaultsSaved)
		{
			SaveDefaultDialogueParam();
			defaultsSaved = true;
		}
		ResetAI();
		// Enabled last so the rig starts from the memory that ResetAI has just written.
		tutorialAI.enabled = true;
	}

	/// <summary>
	/// Only disables the rig; working memory stays as it is until the next StartAI resets it.
	/// </summary>
	public void EndAI()
	{
		tutorialAI.enabled = false;
	}

	public void OnDestroy()
	{
		EndAI();
	}
}
