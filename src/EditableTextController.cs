using Mothership.GUI.Clan;

// The controller of an editable clan text field.
internal sealed class EditableTextController
{
	public EditableTextFieldView view;

	/// <summary>
	/// Called by EditableTextFieldViewInitializer after the view has received this controller.
	/// </summary>
	public void SetView(EditableTextFieldView fieldView)
	{
		view = fieldView;
	}
}
