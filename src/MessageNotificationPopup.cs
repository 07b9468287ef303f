/*
 * Shows a text message and closes itself durationTime seconds after opening or after new text
 * arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MessageNotificationPopup : PopupBase
{
	public UILabel messageLabel;
	public float durationTime;

	private Queue messageQueue = new Queue();

	public override void OnOpenEnter(object data, System.Action callback)
	{
		messageLabel.text = data as string;
		base.OnOpenEnter(data, callback);
	}

	public override void OnOpenEnd()
	{
		Invoke("ClosePopup", durationTime);
	}

	public override void OnUpdateData(object data)
	{
		messageLabel.text = data as string;
		// Invoke does not cancel a pending ClosePopup, so after an update the popup still closes
		// when the earliest scheduled call falls due.
		Invoke("ClosePopup", durationTime);
	}

	private void AddMessage(string message)
	{
		messageQueue.Enqueue(message);
		if(!IsInvoking("ShowMessage"))
		{
			// Shows one queued message every durationTime seconds, starting immediately;
			// ShowMessage closes the popup once the queue is empty.
			InvokeRepeating("ShowMessage", 0f, durationTime);
		}
	}

	private void ShowMessage()
	{
		if(messageQueue.Count > 0)
		{
			messageLabel.text = messageQueue.Dequeue() as string;
		}
		else
		{
			Close();
		}
	}

	private void ClosePopup()
	{
		Close();
	}
}
