namespace Robocraft.GUI
{
	// A message between a GUI view, its components and its controller: what is asked or what happened, the component or
	// view that sent it, the one it is for (when empty, the one the originator names) and the data it carries.
	internal sealed class GenericComponentMessage
	{
		public MessageType Message;
		public readonly string Originator;
		public readonly string Target;
		public readonly DataContainer Data;

		public GenericComponentMessage(MessageType message, string originator, string target, DataContainer data = null)
		{
			Message = message;
			Originator = originator;
			Target = target;
			Data = data;
		}

		public bool IsFor(string name)
		{
			return name == (string.IsNullOrEmpty(Target) ? Originator : Target);
		}
	}

	internal enum MessageType
	{
		Show,
		Hide,
		Enable,
		Disable,
		SetData,
		RefreshData,
		UpdateView,
		SetFocus,
		SetUnfocus,
		ButtonClicked,
		ButtonWithinListClicked,
		TextEntryChanged,
		TextEntrySubmitted,
		FinishedLoading
	}

	// The data a GUI message carries, packed and unpacked as its type.
	internal class DataContainer
	{
		object data;

		public DataContainer(object data)
		{
			this.data = data;
		}

		public void PackData<T>(T value)
		{
			data = value;
		}

		public T UnpackData<T>()
		{
			return (T)data;
		}
	}

	internal sealed class StringDataContainer : DataContainer
	{
		public StringDataContainer(string text) : base(text)
		{
		}
	}
}
