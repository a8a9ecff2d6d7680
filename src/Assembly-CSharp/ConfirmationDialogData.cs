/*
 * Holds the title, message, button labels and button callbacks for a confirmation dialog. The
 * values are set only through constructors and read through getters. Each constructor chains to
 * the one with fewer arguments and then sets what it adds, so the two-argument constructor always
 * lays down the defaults first.
 */
using System;

internal sealed class ConfirmationDialogData
{
	/// <summary>
	/// Leaves every field null, including the confirm label, since it skips the two-argument
	/// defaults.
	/// </summary>
	public ConfirmationDialogData()
	{
	}

	/// <summary>
	/// The chain runs the two-argument constructor first, which nulls the cancel label and action;
	/// these two calls then overwrite them.
	/// </summary>
	public ConfirmationDialogData(string titleStringKey, string mainTextString, string button1String, string button2String, Action button1Action, Action button2Action) : this(titleStringKey, mainTextString, button1String, button1Action)
	{
		this.SetCancelLabel(button2String);
		this.SetCancelAction(button2Action);
	}

	public ConfirmationDialogData(string titleStringKey, string mainTextString, string button1String, Action button1Action) : this(titleStringKey, mainTextString, button1String)
	{
		this.SetConfirmAction(button1Action);
	}

	public ConfirmationDialogData(string titleStringKey, string mainTextString, string button1String) : this(titleStringKey, mainTextString)
	{
		this.SetConfirmLabel(button1String);
	}

	public ConfirmationDialogData(string titleStringKey, string mainTextString)
	{
		this.SetTitle(titleStringKey);
		this.SetMessage(mainTextString);
		// The default confirm label comes from the string table; the three-argument constructor
		// replaces it afterwards.
		this.SetConfirmLabel(StringTableBase<StringTable>.Instance.GetString("String_OK"));
		// Without the six-argument constructor, the cancel label and action stay null.
		this.SetCancelLabel(null);
		this.SetCancelAction(null);
	}

	public string GetTitle()
	{
		return this.titleStringKey;
	}

	private void SetTitle(string titleStringKey)
	{
		this.titleStringKey = titleStringKey;
	}

	public string GetMessage()
	{
		return this.mainStringText;
	}

	private void SetMessage(string mainStringText)
	{
		this.mainStringText = mainStringText;
	}

	public string GetConfirmLabel()
	{
		return this.button1Text;
	}

	private void SetConfirmLabel(string button1Text)
	{
		this.button1Text = button1Text;
	}

	public string GetCancelLabel()
	{
		return this.button2Text;
	}

	private void SetCancelLabel(string button2String)
	{
		this.button2Text = button2String;
	}

	public Action GetConfirmAction()
	{
		return this.button1Action;
	}

	private void SetConfirmAction(Action button1Action)
	{
		this.button1Action = button1Action;
	}

	public Action GetCancelAction()
	{
		return this.button2Action;
	}

	private void SetCancelAction(Action button2Action)
	{
		this.button2Action = button2Action;
	}

	private string titleStringKey;

	private string mainStringText;

	private string button1Text;

	private string button2Text;

	private Action button1Action;

	private Action button2Action;
}
