using UnityEngine;

public static class AMConfigsParser {
	/// <summary>
	/// Build parameters, read once from Resources/build_params.txt, one "name=value" a line.
	/// </summary>
	public static class AMBuildParamsInside {
		public static bool unlock;
		public static string build_type;

		static AMBuildParamsInside(){
			foreach(string line in Resources.Load<TextAsset>("build_params").text.Split('\n')){
				string[] pair = line.Trim().Split('=');
				if(pair[0] == "unlock"){
					unlock = pair[1] == "true";
				}else if(pair[0] == "build_type"){
					build_type = pair[1];
				}
			}
		}
	}
}
