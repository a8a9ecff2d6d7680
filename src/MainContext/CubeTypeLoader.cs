using System;
using System.Collections.Generic;
using System.Globalization;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using UnityEngine;

// The cube types the game ships, from Resources/CubeTypes ("id<TAB>prefab<TAB>sprite<TAB>name key<TAB>category<TAB>active"
// a line, the id in hexadecimal as the server keys its cube data, the prefab loaded from Resources), loaded into the
// repository at start-up. The server's cube data is asked for first: once it is cached, the repository's own request is
// answered within LoadCubeTypes, so the clones the server adds are among the repository's cube type ids. Then loaded is
// called. A refusal is not kept in the cache, so the error dialog's Retry asks the server again.
internal static class CubeTypeLoader
{
	public static void Load(IServiceRequestFactory requests, ICubeTypeRepository repository, Action loaded)
	{
		CubeDataRequest request = requests.Create<CubeDataRequest>();
		request.SetAnswer(new ServiceAnswer<ReadOnlyDictionary<CubeTypeID, CubeDefinition>>(delegate
		{
			Dictionary<uint, CubeTypeData> cubeTypes = new Dictionary<uint, CubeTypeData>();
			foreach (string line in ((TextAsset)Resources.Load("CubeTypes")).text.Split('\n'))
			{
				string[] cube = line.TrimEnd('\r').Split('\t');
				if (cube.Length != 6)
					continue;
				uint id = uint.Parse(cube[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				PersistentCubeData data = new PersistentCubeData { cubeType = new CubeTypeID(id), category = (CubeCategory)Enum.Parse(typeof(CubeCategory), cube[4]) };
				cubeTypes[id] = new CubeTypeData { prefab = (GameObject)Resources.Load(cube[1]), spriteName = cube[2], nameStrKey = cube[3], cubeData = data, active = bool.Parse(cube[5]) };
			}
			repository.LoadCubeTypes(cubeTypes);
			loaded();
		}, delegate(ServiceBehaviour behaviour)
		{
			request.ClearCache();
			ErrorDialogueService.ShowServiceError(behaviour);
		}));
		request.Execute();
	}
}
