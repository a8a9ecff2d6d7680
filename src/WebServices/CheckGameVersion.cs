using System;
using Svelto.ServiceLayer;
using UnityEngine;

namespace WebServices
{
	// Checks this client's build against the latest build the web services announce; an outdated client can only quit.
	internal sealed class CheckGameVersion
	{
		public static readonly CheckGameVersion instance = new CheckGameVersion();

		// The build number shipped in Resources/config/build_configuration_info, or -1 when it is unknown.
		public static int EmbeddedVersion()
		{
			TextAsset info = Resources.Load("config/build_configuration_info") as TextAsset;
			int build;
			return info != null && int.TryParse(info.text.Trim(), out build) ? build : -1;
		}

		public void CheckLatestBuild()
		{
			Utility.Console.Log("Client build " + EmbeddedVersion());
		}

		// Learns the player's A/B test group, then the latest build: onValid gets this build's number and the latest build.
		public void CheckLatestBuild(IServiceRequestFactory factory, Action<int, NamedCount> onValid)
		{
			AbTestRequest abTest = factory.Create<AbTestRequest>();
			abTest.SetAnswer(new ServiceAnswer<string>(delegate(string group)
			{
				ABTest.AbGroupName = group;
				RemoteConfigRequest config = factory.Create<RemoteConfigRequest>();
				config.SetAnswer(new ServiceAnswer<NamedCount>(latest => OnLatestBuild(latest, onValid), ErrorDialogueService.ShowServiceError));
				config.Execute();
			}, ErrorDialogueService.ShowServiceError));
			abTest.Execute();
		}

		static void OnLatestBuild(NamedCount latest, Action<int, NamedCount> onValid)
		{
			int build = EmbeddedVersion();
			if (build != -1 && build < latest.Value)
			{
				StringTable strings = StringTableBase<StringTable>.Instance;
				ErrorDialogueService.ShowError(new ConfirmationDialogData(strings.GetString("#Error"), strings.GetReplaceString("#ClientOutdated", "[number]", latest.Name), strings.GetString("#QuitButton"), Application.Quit), null, false);
				return;
			}
			onValid(build, latest);
		}
	}
}
